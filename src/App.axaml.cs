using System;
using System.IO;
using System.Threading.Tasks;
using Avalonia;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Markup.Xaml;
using Avalonia.Markup.Xaml.XamlIl.Runtime;
using CompiledAvaloniaXaml;
using Gml.Launcher.Core.Services;
using Gml.Launcher.ViewModels;
using Gml.Launcher.Views;
using Splat;

namespace Gml.Launcher;

public partial class App : Application
{
    /// <summary>
    /// Loads the theme, the colour resources and the background, logo and sidebar styles, and
    /// registers the services; their settings come from the environment.
    /// </summary>
    public override void Initialize()
    {
        AvaloniaXamlLoader.Load(this);
        var serviceProvider = XamlIlRuntimeHelpers.CreateRootServiceProviderV3(null);
        Resources.MergedDictionaries.Add(AppXamlLoaders.CreateColorResources(serviceProvider));
        Styles.Add(AppXamlLoaders.CreateBackgroundStyles(serviceProvider));
        Styles.Add(AppXamlLoaders.CreateLogoStyles(serviceProvider));
        Styles.Add(AppXamlLoaders.CreateSidebarStyles(serviceProvider));

        Locator.CurrentMutable.RegisterConstant(new BackendClient(
            Environment.GetEnvironmentVariable("CYDAVAN_BACKEND") ?? "http://127.0.0.1:5005"));
        Locator.CurrentMutable.RegisterConstant(new LocalDataService(
            Environment.GetEnvironmentVariable("CYDAVAN_DATA")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CydaVan")));
        Locator.CurrentMutable.RegisterConstant(new SystemService(
            Environment.GetEnvironmentVariable("CYDAVAN_GAME") ?? "cydavan-game"));
    }

    public override void OnFrameworkInitializationCompleted()
    {
        if (ApplicationLifetime is IClassicDesktopStyleApplicationLifetime desktop)
        {
            var splash = new Views.SplashScreen.SplashScreen { DataContext = new SplashScreenViewModel() };
            desktop.MainWindow = splash;
            splash.Opened += async (_, _) => desktop.MainWindow = await ShowMainWindowAsync(splash);
        }

        base.OnFrameworkInitializationCompleted();
    }

    /// <summary>
    /// Runs the splash's start-up steps, then opens the main window and closes the splash.
    /// </summary>
    public static async Task<MainWindow> ShowMainWindowAsync(Views.SplashScreen.SplashScreen splash)
    {
        await splash.ViewModel!.LoadAsync();
        // The finished splash stays a moment, so its last step (ready, or the server unavailable) can be read.
        await Task.Delay(TimeSpan.FromSeconds(0.8));
        var mainWindow = splash.GetMainWindow();
        mainWindow.Show();
        splash.Close();
        return mainWindow;
    }
}
