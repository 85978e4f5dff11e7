/*
 * Drives the sign-in form: each attempt sends the login, password and optional two-factor code to
 * BackendClient and acts on the result. IsProcessing brackets the request, and the errors and
 * two-factor flag are reset from each answer. A successful answer hands the user to the callback
 * the owner supplied. BackendIsActive is copied once in the constructor, so it reflects whatever
 * status check ran before and never changes afterwards.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Threading.Tasks;
using Gml.Launcher.Core.Services;
using Gml.Launcher.Models;
using ReactiveUI;

namespace Gml.Launcher.ViewModels.Pages;

/// <summary>
/// Sign-in: login and password, then the two-factor code when the account needs one.
/// </summary>
public class LoginPageViewModel : ReactiveObject
{
    private readonly BackendClient _backend;
    private readonly Action<LauncherUser> _signedIn;
    private string _login = string.Empty;
    private string _password = string.Empty;
    private string _twoFactorCode = string.Empty;
    private IReadOnlyList<string> _errors = Array.Empty<string>();
    private bool _is2FaVisible;
    private bool _isProcessing;

    public LoginPageViewModel(BackendClient backend, SystemService system, Action<LauncherUser> signedIn)
    {
        _backend = backend;
        _signedIn = signedIn;
        BackendIsActive = backend.IsActive;
        // LoginCommand sends no code. Verify2FaCommand reads TwoFactorCode when the command runs,
        // not when it is created.
        LoginCommand = ReactiveCommand.CreateFromTask(() => SignInAsync(null));
        Verify2FaCommand = ReactiveCommand.CreateFromTask(() => SignInAsync(TwoFactorCode));
        OpenLinkCommand = ReactiveCommand.Create<string>(system.OpenLink);
        // A failure to open a link replaces the error list with its message, so it appears where
        // sign-in errors do.
        OpenLinkCommand.ThrownExceptions.Subscribe(e => Errors = new[] { e.Message });
    }

    public string Login { get => _login; set => this.RaiseAndSetIfChanged(ref _login, value); }
    public string Password { get => _password; set => this.RaiseAndSetIfChanged(ref _password, value); }
    public string TwoFactorCode { get => _twoFactorCode; set => this.RaiseAndSetIfChanged(ref _twoFactorCode, value); }

    /// <summary>
    /// The backend's refusal or the connection's fault; the page shows the first.
    /// </summary>
    public IReadOnlyList<string> Errors { get => _errors; private set => this.RaiseAndSetIfChanged(ref _errors, value); }

    public bool Is2FaVisible { get => _is2FaVisible; private set => this.RaiseAndSetIfChanged(ref _is2FaVisible, value); }

    public bool IsProcessing
    {
        get => _isProcessing;
        private set
        {
            this.RaiseAndSetIfChanged(ref _isProcessing, value);
            this.RaisePropertyChanged(nameof(IsNotProcessing));
        }
    }

    public bool IsNotProcessing => !IsProcessing;

    /// <summary>
    /// Whether the start-up check reached the backend.
    /// </summary>
    public bool BackendIsActive { get; }

    public ReactiveCommand<Unit, Unit> LoginCommand { get; }
    public ReactiveCommand<Unit, Unit> Verify2FaCommand { get; }
    public ReactiveCommand<string, Unit> OpenLinkCommand { get; }

    private async Task SignInAsync(string? twoFactorCode)
    {
        IsProcessing = true;
        // Errors are cleared before the request, so an old message doesn't stay up during a new
        // attempt.
        Errors = Array.Empty<string>();
        var result = await _backend.SignInAsync(Login, Password, twoFactorCode);
        // BackendClient.SignInAsync returns connection, timeout and JSON faults as an Error
        // instead of throwing, so this line is reached for those too.
        IsProcessing = false;
        // The code field shows only while the latest answer asks for it. A successful answer
        // carries TwoFactorRequired false, so it hides the field.
        Is2FaVisible = result.TwoFactorRequired;
        if (result.Error is not null)
            Errors = new[] { result.Error };
        if (result.User is not null)
        {
            // The code is cleared before the callback, so a later sign-in starts without the
            // previous code; the login and password are kept.
            TwoFactorCode = string.Empty;
            _signedIn(result.User);
        }
    }
}
