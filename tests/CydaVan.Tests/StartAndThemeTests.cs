using System.Linq;
using System.Threading.Tasks;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.Media;
using Avalonia.Threading;
using Avalonia.VisualTree;
using Gml.Launcher;
using Gml.Launcher.ViewModels;
using Gml.Launcher.Views;
using Gml.Launcher.Views.Components;
using Gml.Launcher.Views.SplashScreen;
using Xunit;

namespace CydaVan.Tests;

public class StartAndThemeTests
{
    [AvaloniaFact]
    public async Task Start_runs_the_splash_steps_then_hands_over_to_the_main_window()
    {
        var viewModel = new SplashScreenViewModel();
        var splash = new SplashScreen { DataContext = viewModel };
        splash.Show();

        var mainWindow = await App.ShowMainWindowAsync(splash);

        // The splash must reach 100 and the ready text before it hands over.
        Assert.Equal(100, viewModel.LoadingProgress);
        Assert.Equal(Gml.Launcher.Assets.Resources.Resources.LoadReady, viewModel.LoadText);
        Assert.True(mainWindow.IsVisible);
        Assert.False(splash.IsVisible);
        Assert.True(((MainWindowViewModel)mainWindow.DataContext!).Login.BackendIsActive);
    }

    [AvaloniaFact]
    public void Theme_colours_resolve_from_the_application_as_brushes()
    {
        var colours = Application.Current!.Resources.MergedDictionaries.OfType<ResourceDictionary>().Single();

        // The single merged colour dictionary holds 28 entries; adding or removing a theme colour
        // means changing this count.
        Assert.Equal(28, colours.Keys.Count);
        foreach (var key in colours.Keys)
            Assert.IsAssignableFrom<IBrush>(Application.Current.FindResource(key));
        Assert.Equal(Color.Parse("#1EE3A4"), ((ISolidColorBrush)Application.Current.FindResource("PrimaryColor")!).Color);
    }

    [AvaloniaFact]
    public void Sidebar_logo_and_background_templates_build_with_their_parts()
    {
        var sidebar = new SidebarComponent { TotalOnline = 42 };
        var logo = new LogoComponent { Classes = { "Icon" }, Size = 30 };
        var background = new BackgroundComponent { Classes = { "Image" } };
        var window = new Window { Content = new StackPanel { Children = { sidebar, logo, background } } };
        window.Show();
        // Templates are applied during layout; running dispatcher jobs makes the templated parts
        // exist before they are searched.
        Dispatcher.UIThread.RunJobs();

        var buttons = sidebar.GetVisualDescendants().OfType<Button>().ToList();
        Assert.Equal(4, buttons.Count(x => x.Classes.Contains("NavItem")));
        Assert.All(buttons.Where(x => x.Classes.Contains("NavItem")), x => Assert.Equal(new Thickness(12, 11, 12, 11), x.Padding));
        Assert.Single(buttons, x => x.Classes.Contains("AccountButton"));
        var texts = sidebar.GetVisualDescendants().OfType<TextBlock>().Select(x => x.Text).ToList();
        Assert.Contains(Gml.Launcher.Assets.Resources.Resources.ServersOnlineCaption, texts);
        Assert.Contains("42", texts);
        Assert.Contains(sidebar.GetVisualDescendants().OfType<LogoComponent>(), x => x.Classes.Contains("Icon"));
        Assert.Equal(30, logo.GetVisualDescendants().OfType<Avalonia.Svg.Skia.Svg>().Single().Width);
        Assert.Single(background.GetVisualDescendants().OfType<Avalonia.Svg.Skia.Svg>());
    }

    /// <summary>
    /// Row values: 30 shows the base layers but not the upper ones, 84 shows every listed piece,
    /// and 1 is below even the plate's threshold.
    /// </summary>
    [AvaloniaTheory]
    [InlineData(30, new[] { "PlateLayer", "BottomLayer", "BottomFrostingLayer" }, new[] { "BottomDrip1", "TopLayer", "HeartLayer" })]
    [InlineData(84, new[] { "BottomDrip5", "TopFrostingLayer", "TopDrip3", "HeartLayer" }, new string[0])]
    [InlineData(1, new string[0], new[] { "PlateLayer", "BottomLayer" })]
    public void Cake_pieces_show_from_their_thresholds_and_hide_again_below(double progress, string[] shown, string[] hidden)
    {
        // Starting at 100 shows every piece first, so lowering the value checks that pieces hide
        // again, not merely that they never appeared.
        var cake = new CakeLoadingComponent { LoadingProgress = 100 };

        cake.LoadingProgress = progress;

        Assert.All(shown, x => Assert.Equal(1, cake.FindControl<Control>(x)!.Opacity));
        Assert.All(hidden, x => Assert.Equal(0, cake.FindControl<Control>(x)!.Opacity));
    }
}
