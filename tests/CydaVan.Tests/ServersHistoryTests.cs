using System.IO;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Avalonia.Headless.XUnit;
using Avalonia.Media.Imaging;
using Gml.Launcher.Core.Converters;
using ReactiveUI;
using Xunit;

namespace CydaVan.Tests;

public class ServersHistoryTests
{
    [AvaloniaFact]
    public async Task Servers_load_with_their_icons_the_first_selected_and_the_online_sum()
    {
        var (main, _) = await TestApp.SignedInAsync();

        Assert.Equal(new[] { "Survival", "Creative", "Vanilla" }, main.Home.Profiles.Select(x => x.Name));
        Assert.True(main.Home.HasItems);
        Assert.Same(main.Home.Profiles[0], main.Home.SelectedProfile);
        // The sum of the Online values of the three servers.
        Assert.Equal(20, main.TotalOnline);
        var icon = (Bitmap)new Base64ToBitmapConverter().Convert(main.Home.Profiles[0].IconBase64, typeof(Bitmap), null, null!)!;
        // Decoding proves the base64 is a real image; the first server's icon is 16 pixels wide.
        Assert.Equal(16, icon.PixelSize.Width);
    }

    [AvaloniaFact]
    public async Task Play_starts_the_game_and_history_lists_the_launches_newest_first()
    {
        var (main, gameArgs) = await TestApp.SignedInAsync();

        await main.Home.PlayCommand.Execute();
        await TestApp.WaitFor(() => File.Exists(gameArgs));
        // The game script echoes its arguments, so the file holds the whole command line: server,
        // user display name and the default 2048 MB.
        Assert.Equal("--server Survival --user Alex --memory 2048", File.ReadAllText(gameArgs).Trim());
        main.Home.SelectedProfile = main.Home.Profiles[1];
        await main.Home.PlayCommand.Execute();
        await main.HistoryCommand.Execute();

        Assert.True(main.History.HasItems);
        // Creative was launched last, so newest-first puts it before Survival.
        Assert.Equal(new[] { "Creative", "Survival" }, main.History.Launches.Select(x => x.ProfileName));
    }

    [AvaloniaFact]
    public async Task History_is_empty_before_any_launch()
    {
        var (main, _) = await TestApp.SignedInAsync();

        await main.HistoryCommand.Execute();

        Assert.False(main.History.HasItems);
        Assert.Empty(main.History.Launches);
    }

    [AvaloniaFact]
    public async Task Exactly_the_shown_page_is_active()
    {
        var (main, _) = await TestApp.SignedInAsync();

        var pages = new (ReactiveCommand<Unit, Unit> Command, object Page)[]
        {
            (main.ModsCommand, main.Mods), (main.HistoryCommand, main.History), (main.SettingsCommand, main.Settings), (main.HomeCommand, main.Home)
        };
        foreach (var (command, page) in pages)
        {
            await command.Execute();
            Assert.Same(page, main.CurrentPage);
            // Exactly one flag may be true, the one for the page just shown. Home comes last, so
            // the loop ends back on the starting page.
            Assert.Equal(new[] { page == main.Home, page == main.Mods, page == main.History, page == main.Settings },
                new[] { main.IsHomeActive, main.IsModsActive, main.IsHistoryActive, main.IsSettingsActive });
        }
    }
}
