using Gml.Launcher.Core.Services;
using ReactiveUI;

namespace Gml.Launcher.ViewModels.Pages;

/// <summary>
/// The game's memory in MB, saved to the local data as soon as it changes.
/// </summary>
public class SettingsPageViewModel : ReactiveObject
{
    private readonly LocalDataService _localData;

    public SettingsPageViewModel(LocalDataService localData)
    {
        _localData = localData;
    }

    public int MemoryMb
    {
        get => _localData.Settings.MemoryMb;
        set
        {
            _localData.Settings.MemoryMb = value;
            _localData.SaveSettings();
            this.RaisePropertyChanged();
        }
    }
}
