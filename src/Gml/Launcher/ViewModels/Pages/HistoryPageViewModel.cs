using System.Collections.Generic;
using Gml.Launcher.Core.Services;
using Gml.Launcher.Models;
using ReactiveUI;

namespace Gml.Launcher.ViewModels.Pages;

/// <summary>
/// The launches made from this launcher, newest first, read anew each time the page is shown.
/// </summary>
public class HistoryPageViewModel : ReactiveObject
{
    private readonly LocalDataService _localData;
    private IReadOnlyList<LaunchRecord> _launches = new List<LaunchRecord>();

    public HistoryPageViewModel(LocalDataService localData)
    {
        _localData = localData;
    }

    public IReadOnlyList<LaunchRecord> Launches
    {
        get => _launches;
        private set
        {
            this.RaiseAndSetIfChanged(ref _launches, value);
            this.RaisePropertyChanged(nameof(HasItems));
        }
    }

    public bool HasItems => Launches.Count > 0;

    public void Refresh() => Launches = _localData.ReadLaunches();
}
