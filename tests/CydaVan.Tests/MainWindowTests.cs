using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.Threading;
using Avalonia.VisualTree;
using Gml.Launcher.Views;
using Gml.Launcher.Views.Components;
using Gml.Launcher.Views.Pages;
using Xunit;

namespace CydaVan.Tests;

public class MainWindowTests
{
    [AvaloniaFact]
    public async Task Window_shows_sign_in_errors_then_the_sidebar_servers_and_history()
    {
        var (main, _) = await TestApp.StartAsync();
        var window = new MainWindow { DataContext = main };
        window.Show();
        var login = window.GetVisualDescendants().OfType<LoginPageView>().Single();
        main.Login.Login = "alex";
        main.Login.Password = "wrong";
        await main.Login.LoginCommand.Execute();
        // Bindings update through the UI dispatcher, so running the queued jobs lets the error box
        // show the failed sign-in before it is read.
        Dispatcher.UIThread.RunJobs();

        var errorBox = login.GetVisualDescendants().OfType<Border>().Single(x => x.Classes.Contains("ErrorBox"));
        Assert.True(errorBox.IsVisible);
        Assert.Equal("Wrong login or password", ((TextBlock)errorBox.Child!).Text);

        main.Login.Password = "alex123";
        await main.Login.LoginCommand.Execute();
        await TestApp.WaitFor(() => !main.Home.IsNotLoaded);
        Dispatcher.UIThread.RunJobs();

        Assert.False(login.IsEffectivelyVisible);
        var sidebarTexts = window.GetVisualDescendants().OfType<SidebarComponent>().Single()
            .GetVisualDescendants().OfType<TextBlock>().Select(x => x.Text).ToList();
        Assert.Contains("Alex", sidebarTexts);
        // 20 is the sum of the online counts of the three servers, shown in the sidebar.
        Assert.Contains("20", sidebarTexts);
        var servers = window.GetVisualDescendants().OfType<ServerListComponent>().Single().GetVisualDescendants().OfType<ListBox>().Single();
        Assert.Equal(3, servers.ItemCount);
        Assert.Same(main.Home.Profiles[0], servers.SelectedItem);

        await main.Home.PlayCommand.Execute();
        await main.HistoryCommand.Execute();
        Dispatcher.UIThread.RunJobs();

        var history = window.GetVisualDescendants().OfType<HistoryPageView>().Single();
        // Launch dates are the only 16-character texts beginning with dd.MM.yyyy, so the single
        // Play gives exactly one.
        var dates = history.GetVisualDescendants().OfType<TextBlock>().Select(x => x.Text).Where(x => x?.Length == 16).ToList();
        Assert.Equal(System.DateTime.Now.ToString("dd.MM.yyyy"), Assert.Single(dates)![..10]);
    }
}
