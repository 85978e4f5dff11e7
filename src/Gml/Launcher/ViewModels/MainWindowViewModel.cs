/*
 * Builds the five page view models around shared services and switches between them. Services
 * passed as null come from Splat's Locator, so they must be registered before construction.
 * Sign-in flows from LoginPageViewModel through the SignIn callback, which sets CurrentUser, shows
 * Home and loads its servers. Page commands set CurrentPage, and each setter raises the derived
 * flags that depend on it.
 */
using System;
using System.Linq;
using System.Reactive;
using Gml.Launcher.Core.Services;
using Gml.Launcher.Models;
using Gml.Launcher.ViewModels.Pages;
using ReactiveUI;
using Splat;

namespace Gml.Launcher.ViewModels;

/// <summary>
/// The main window: the sign-in page until a user signs in, then the sidebar's sections.
/// </summary>
public class MainWindowViewModel : ReactiveObject
{
    public const string SiteUrl = "https://launcher-site.example/";

    private LauncherUser? _currentUser;
    private ReactiveObject _currentPage;

    public MainWindowViewModel(BackendClient? backend, LocalDataService? localData, SystemService? system)
    {
        backend ??= Locator.Current.GetService<BackendClient>()!;
        localData ??= Locator.Current.GetService<LocalDataService>()!;
        system ??= Locator.Current.GetService<SystemService>()!;

        Login = new LoginPageViewModel(backend, system, SignIn);
        Home = new HomePageViewModel(backend, localData, system);
        // Mods takes the Home instance itself, so Home has to be created before it.
        Mods = new ModsPageViewModel(backend, Home);
        History = new HistoryPageViewModel(localData);
        Settings = new SettingsPageViewModel(localData);
        // Home is the starting page, so CurrentPage is never null.
        _currentPage = Home;

        HomeCommand = ReactiveCommand.Create(() => Show(Home));
        ModsCommand = ReactiveCommand.Create(() => Show(Mods));
        HistoryCommand = ReactiveCommand.Create(() =>
        {
            // History reads the file each time it is opened, so launches recorded from Home appear
            // without a restart.
            History.Refresh();
            Show(History);
        });
        SettingsCommand = ReactiveCommand.Create(() => Show(Settings));
        ProfileCommand = ReactiveCommand.Create(() => system.OpenLink(SiteUrl));
        // Without a browser to hand the link to, the account button does nothing.
        ProfileCommand.ThrownExceptions.Subscribe(_ => { });
        // Logout clears only the user. CurrentPage and Home's loaded servers stay as they were
        // until the next SignIn reloads them.
        LogoutCommand = ReactiveCommand.Create(() => { CurrentUser = null; });

        // Home replaces Profiles as a whole list, so watching that property is enough to refresh
        // TotalOnline; the sum over an empty list is 0.
        Home.WhenAnyValue(x => x.Profiles).Subscribe(_ => this.RaisePropertyChanged(nameof(TotalOnline)));
    }

    public LoginPageViewModel Login { get; }
    public HomePageViewModel Home { get; }
    public ModsPageViewModel Mods { get; }
    public HistoryPageViewModel History { get; }
    public SettingsPageViewModel Settings { get; }

    public ReactiveCommand<Unit, Unit> HomeCommand { get; }
    public ReactiveCommand<Unit, Unit> ModsCommand { get; }
    public ReactiveCommand<Unit, Unit> HistoryCommand { get; }
    public ReactiveCommand<Unit, Unit> SettingsCommand { get; }
    public ReactiveCommand<Unit, Unit> ProfileCommand { get; }
    public ReactiveCommand<Unit, Unit> LogoutCommand { get; }

    public LauncherUser? CurrentUser
    {
        get => _currentUser;
        private set
        {
            // IsSignedIn is computed, so its change must be raised by hand after every CurrentUser
            // change.
            this.RaiseAndSetIfChanged(ref _currentUser, value);
            this.RaisePropertyChanged(nameof(IsSignedIn));
        }
    }

    public bool IsSignedIn => CurrentUser is not null;

    public ReactiveObject CurrentPage
    {
        get => _currentPage;
        private set
        {
            this.RaiseAndSetIfChanged(ref _currentPage, value);
            this.RaisePropertyChanged(nameof(IsHomeActive));
            this.RaisePropertyChanged(nameof(IsModsActive));
            this.RaisePropertyChanged(nameof(IsHistoryActive));
            this.RaisePropertyChanged(nameof(IsSettingsActive));
        }
    }

    /// <summary>
    /// These compare against the fixed page instances. Show only receives Home, Mods, History or
    /// Settings, so exactly one of these four flags is true at any time.
    /// </summary>
    public bool IsHomeActive => CurrentPage == Home;
    public bool IsModsActive => CurrentPage == Mods;
    public bool IsHistoryActive => CurrentPage == History;
    public bool IsSettingsActive => CurrentPage == Settings;

    /// <summary>
    /// Players online over all servers.
    /// </summary>
    public int TotalOnline => Home.Profiles.Sum(x => x.Online);

    private void Show(ReactiveObject page) => CurrentPage = page;

    private async void SignIn(LauncherUser user)
    {
        CurrentUser = user;
        // Home is shown before loading starts, so its IsNotLoaded state is visible while the
        // servers are fetched.
        Show(Home);
        await Home.LoadAsync(user);
    }
}
