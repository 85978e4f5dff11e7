/*
 * Loads the server list for a signed-in user and starts the game for the selected server.
 * LoadAsync has to run before Play: it stores the User that Play reads and selects the first
 * server, which enables PlayCommand. Play starts the game process, records the launch in local
 * data and clears Error. Exceptions from Play are shown through Error instead of escaping.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Gml.Dto.Profile;
using Gml.Launcher.Core.Services;
using Gml.Launcher.Models;
using ReactiveUI;

namespace Gml.Launcher.ViewModels.Pages;

/// <summary>
/// Home: the backend's servers, the selected one, and Play.
/// </summary>
public class HomePageViewModel : ReactiveObject
{
    private readonly BackendClient _backend;
    private readonly LocalDataService _localData;
    private readonly SystemService _system;
    private IReadOnlyList<ProfileReadDto> _profiles = new List<ProfileReadDto>();
    private ProfileReadDto? _selectedProfile;
    private bool _isNotLoaded = true;
    private string? _error;

    public HomePageViewModel(BackendClient backend, LocalDataService localData, SystemService system)
    {
        _backend = backend;
        _localData = localData;
        _system = system;
        // PlayCommand can run only while SelectedProfile is not null, and the WhenAnyValue stream
        // re-evaluates on each selection change.
        PlayCommand = ReactiveCommand.Create(Play, this.WhenAnyValue(x => x.SelectedProfile).Select(x => x is not null));
        PlayCommand.ThrownExceptions.Subscribe(e => Error = e.Message);
    }

    public LauncherUser? User { get; private set; }

    public IReadOnlyList<ProfileReadDto> Profiles
    {
        get => _profiles;
        private set
        {
            this.RaiseAndSetIfChanged(ref _profiles, value);
            this.RaisePropertyChanged(nameof(HasItems));
        }
    }

    public ProfileReadDto? SelectedProfile { get => _selectedProfile; set => this.RaiseAndSetIfChanged(ref _selectedProfile, value); }

    public bool HasItems => Profiles.Count > 0;

    public bool IsNotLoaded { get => _isNotLoaded; private set => this.RaiseAndSetIfChanged(ref _isNotLoaded, value); }

    /// <summary>
    /// Why the last Play or server load failed.
    /// </summary>
    public string? Error { get => _error; private set => this.RaiseAndSetIfChanged(ref _error, value); }

    public ReactiveCommand<Unit, Unit> PlayCommand { get; }

    public async Task LoadAsync(LauncherUser user)
    {
        User = user;
        // The flag is set back to true on every call, including a reload after a later sign-in.
        IsNotLoaded = true;
        try
        {
            Profiles = await _backend.GetProfilesAsync(user);
            Error = null;
        }
        catch (HttpRequestException e)
        {
            // On an HTTP failure the list is emptied, so servers from an earlier load don't stay
            // on screen beside the error.
            Profiles = new List<ProfileReadDto>();
            Error = e.Message;
        }

        // Selection resets to the first server, or to null on an empty list, which disables Play.
        SelectedProfile = Profiles.FirstOrDefault();
        IsNotLoaded = false;
    }

    private void Play()
    {
        var profile = SelectedProfile!;
        // Disposing the Process releases only the handle; the game keeps running. If Process.Start
        // throws, AddLaunch is skipped and the message goes to Error.
        _system.StartGame(profile.Name, User!.Name, _localData.Settings.MemoryMb).Dispose();
        _localData.AddLaunch(new LaunchRecord(profile.Name, DateTime.Now));
        Error = null;
    }
}
