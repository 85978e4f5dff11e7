/*
 * Splash window, bound to SplashScreenViewModel, that loads its XAML when constructed and can
 * build a MainWindow with a new view model.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using Avalonia.Media;
using Avalonia.ReactiveUI;
using Gml.Launcher.ViewModels;
using Gml.Launcher.Views.Components;

namespace Gml.Launcher.Views.SplashScreen;

public class SplashScreen : ReactiveWindow<SplashScreenViewModel>
{
    public SplashScreen()
    {
        InitializeComponent();
    }

    public MainWindow GetMainWindow()
    {
        return new MainWindow
        {
            DataContext = new MainWindowViewModel(null, null, null)
        };
    }

    /// <summary>
    /// Passing false skips AvaloniaXamlLoader, so the window gets none of its markup-defined
    /// content.
    /// </summary>
    public void InitializeComponent(bool loadXaml = true)
    {
        if (loadXaml)
        {
            AvaloniaXamlLoader.Load(this);
        }
    }
}
