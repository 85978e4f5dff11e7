using System.IO;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Avalonia.Headless.XUnit;
using Xunit;

namespace CydaVan.Tests;

public class ModsSettingsTests
{
    [AvaloniaFact]
    public async Task Mods_follow_the_selected_server_and_a_server_without_mods_has_none()
    {
        var (main, _) = await TestApp.SignedInAsync();

        // Mods for the first selected server load asynchronously after sign-in, so the test polls
        // instead of asserting at once.
        await TestApp.WaitFor(() => main.Mods.Mods.Count == 3);
        Assert.Equal(new[] { "JourneyMap", "Iron Chests", "Waystones" }, main.Mods.Mods);
        main.Home.SelectedProfile = main.Home.Profiles[2];
        await TestApp.WaitFor(() => !main.Mods.HasItems);
        main.Home.SelectedProfile = main.Home.Profiles[1];
        await TestApp.WaitFor(() => main.Mods.HasItems);
        Assert.Equal(new[] { "WorldEdit" }, main.Mods.Mods);
    }

    [AvaloniaFact]
    public async Task Memory_setting_is_saved_read_back_after_a_restart_and_passed_to_the_game()
    {
        var dataFolder = TestApp.NewFolder();
        var (first, _) = await TestApp.StartAsync(dataFolder);
        Assert.Equal(2048, first.Settings.MemoryMb);

        first.Settings.MemoryMb = 4096;
        // Reusing the first data folder makes this a restart that must read back the saved 4096.
        var (restarted, gameArgs) = await TestApp.SignedInAsync(dataFolder);
        await restarted.Home.PlayCommand.Execute();

        Assert.Equal(4096, restarted.Settings.MemoryMb);
        await TestApp.WaitFor(() => File.Exists(gameArgs));
        Assert.EndsWith("--memory 4096", File.ReadAllText(gameArgs).Trim());
    }
}
