using System.Threading.Tasks;
using Gml.Launcher.Assets.Resources;
using Gml.Launcher.Core.Services;
using ReactiveUI;
using Splat;

namespace Gml.Launcher.ViewModels;

/// <summary>
/// The splash's progress (0 to 100) and the name of the start-up step that runs.
/// </summary>
public class SplashScreenViewModel : ReactiveObject
{
    private readonly BackendClient _backend;
    private readonly LocalDataService _localData;
    private double _loadingProgress;
    private string _loadText = string.Empty;

    public SplashScreenViewModel(BackendClient? backend = null, LocalDataService? localData = null)
    {
        _backend = backend ?? Locator.Current.GetService<BackendClient>()!;
        _localData = localData ?? Locator.Current.GetService<LocalDataService>()!;
    }

    public double LoadingProgress
    {
        get => _loadingProgress;
        set => this.RaiseAndSetIfChanged(ref _loadingProgress, value);
    }

    public string LoadText
    {
        get => _loadText;
        set => this.RaiseAndSetIfChanged(ref _loadText, value);
    }

    /// <summary>
    /// The start-up steps: reach the backend, then load the local data.
    /// </summary>
    public async Task LoadAsync()
    {
        LoadText = Resources.LoadCheckingBackend;
        LoadingProgress = 10;
        var isActive = await _backend.CheckStatusAsync();
        LoadingProgress = 60;
        LoadText = Resources.LoadLocalData;
        _localData.Load();
        LoadingProgress = 100;
        LoadText = isActive ? Resources.LoadReady : Resources.LoadBackendOffline;
    }
}
