/*
 * Wraps one HttpClient fixed to the backend's base address with a 10-second timeout.
 * CheckStatusAsync and SignInAsync turn network faults into results instead of throwing.
 * GetProfilesAsync and GetModsAsync go through GetAsync, which attaches the user's bearer token
 * and lets failures throw to the caller. Paths are relative and are resolved against the base
 * address, so a base address with a path needs a trailing slash, or its last segment is replaced.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Gml.Dto.Profile;
using Gml.Launcher.Models;

namespace Gml.Launcher.Core.Services;

/// <summary>
/// The launcher's HTTP client of its backend: status, sign-in, servers and their mods.
/// </summary>
public class BackendClient
{
    private readonly HttpClient _http;

    public BackendClient(string address)
    {
        _http = new HttpClient { BaseAddress = new Uri(address), Timeout = TimeSpan.FromSeconds(10) };
    }

    /// <summary>
    /// What the last status check found; the sign-in button waits on it.
    /// </summary>
    public bool IsActive { get; private set; }

    public async Task<bool> CheckStatusAsync()
    {
        try
        {
            // Any status outside 2xx counts as inactive. A refused connection or the timeout
            // (TaskCanceledException) also sets false instead of throwing.
            IsActive = (await _http.GetAsync("api/status")).IsSuccessStatusCode;
        }
        catch (Exception e) when (e is HttpRequestException or TaskCanceledException)
        {
            IsActive = false;
        }

        return IsActive;
    }

    /// <summary>
    /// Signs in; the answer holds the user, or that a two-factor code is needed, or the error.
    /// A connection fault is given back as the error.
    /// </summary>
    public async Task<SignInResult> SignInAsync(string login, string password, string? twoFactorCode = null)
    {
        try
        {
            var response = await _http.PostAsJsonAsync("api/auth/signin", new { login, password, twoFactorCode });
            // A JSON null body falls back to an empty answer, while a body that is not JSON raises
            // JsonException, which the catch below turns into the error.
            var answer = await response.Content.ReadFromJsonAsync<SignInAnswer>() ?? new SignInAnswer();
            // Success needs both a 2xx status and a token; a 2xx answer without a token takes the
            // failure path. The name falls back to the login typed.
            if (response.IsSuccessStatusCode && answer.Token is not null)
                return new SignInResult(new LauncherUser(answer.Name ?? login, answer.Token), false, null);
            // User is null here, and Error may be null too, as when the backend asks for a
            // two-factor code without a message.
            return new SignInResult(null, answer.TwoFactorRequired, answer.Message);
        }
        catch (Exception e) when (e is HttpRequestException or TaskCanceledException or System.Text.Json.JsonException)
        {
            return new SignInResult(null, false, e.Message);
        }
    }

    public Task<List<ProfileReadDto>> GetProfilesAsync(LauncherUser user) =>
        GetAsync<List<ProfileReadDto>>(user, "api/profiles");

    /// <summary>
    /// The name is escaped so spaces or slashes stay in one path segment: "My Server" becomes
    /// api/profiles/My%20Server/mods.
    /// </summary>
    public Task<List<string>> GetModsAsync(LauncherUser user, string profileName) =>
        GetAsync<List<string>>(user, $"api/profiles/{Uri.EscapeDataString(profileName)}/mods");

    private async Task<T> GetAsync<T>(LauncherUser user, string path)
    {
        using var request = new HttpRequestMessage(HttpMethod.Get, path);
        request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", user.AccessToken);
        var response = await _http.SendAsync(request);
        // A non-2xx status throws HttpRequestException here, which is the type
        // HomePageViewModel.LoadAsync catches.
        response.EnsureSuccessStatusCode();
        return (await response.Content.ReadFromJsonAsync<T>())!;
    }

    private class SignInAnswer
    {
        public string? Name { get; set; }
        public string? Token { get; set; }
        public bool TwoFactorRequired { get; set; }
        public string? Message { get; set; }
    }
}

public record SignInResult(LauncherUser? User, bool TwoFactorRequired, string? Error);
