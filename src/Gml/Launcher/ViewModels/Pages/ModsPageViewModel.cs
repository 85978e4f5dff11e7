using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Gml.Dto.Profile;
using Gml.Launcher.Core.Services;
using ReactiveUI;

namespace Gml.Launcher.ViewModels.Pages;

/// <summary>
/// The mods of the server selected on Home, from the backend.
/// </summary>
public class ModsPageViewModel : ReactiveObject
{
    private readonly BackendClient _backend;
    private readonly HomePageViewModel _home;
    private IReadOnlyList<string> _mods = new List<string>();

    public ModsPageViewModel(BackendClient backend, HomePageViewModel home)
    {
        _backend = backend;
        _home = home;
        home.WhenAnyValue(x => x.SelectedProfile).Subscribe(async profile =>
        {
            var mods = await LoadAsync(profile);
            if (profile == home.SelectedProfile)
                Mods = mods;
        });
    }

    public IReadOnlyList<string> Mods
    {
        get => _mods;
        private set
        {
            this.RaiseAndSetIfChanged(ref _mods, value);
            this.RaisePropertyChanged(nameof(HasItems));
        }
    }

    public bool HasItems => Mods.Count > 0;

    private async Task<IReadOnlyList<string>> LoadAsync(ProfileReadDto? profile)
    {
        if (profile is null || _home.User is null)
            return new List<string>();
        try
        {
            return await _backend.GetModsAsync(_home.User, profile.Name);
        }
        catch (HttpRequestException)
        {
            return new List<string>();
        }
    }
}
