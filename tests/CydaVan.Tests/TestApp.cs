using System;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Avalonia;
using Avalonia.Headless;
using Avalonia.ReactiveUI;
using Gml.Launcher;
using Gml.Launcher.Core.Services;
using Gml.Launcher.ViewModels;
using Xunit;

[assembly: AvaloniaTestApplication(typeof(CydaVan.Tests.TestApp))]

namespace CydaVan.Tests;

/// <summary>
/// The real App, headless, pointed at the backend stand-in on a free loopback port and at a
/// temporary data folder.
/// </summary>
public static class TestApp
{
    public static readonly string BackendUrl = StartBackend();

    public static AppBuilder BuildAvaloniaApp()
    {
        Environment.SetEnvironmentVariable("CYDAVAN_BACKEND", BackendUrl);
        Environment.SetEnvironmentVariable("CYDAVAN_DATA", NewFolder());
        return AppBuilder.Configure<App>().UseReactiveUI().UseSkia().UseHeadless(new AvaloniaHeadlessPlatformOptions { UseHeadlessDrawing = false });
    }

    private static string StartBackend()
    {
        var app = BackendStub.Create(new[] { "--urls", "http://127.0.0.1:0", "--Logging:LogLevel:Default=Warning" });
        app.StartAsync().GetAwaiter().GetResult();
        return app.Urls.First();
    }

    public static string NewFolder() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "cydavan-tests", Guid.NewGuid().ToString("N"))).FullName;

    /// <summary>
    /// A main window view model after the splash's start-up steps, on its own data folder; the
    /// game is a script that writes the arguments it was given to the file given back.
    /// </summary>
    public static async Task<(MainWindowViewModel Main, string GameArgs)> StartAsync(string? dataFolder = null, string? backendUrl = null)
    {
        var gameFolder = NewFolder();
        var game = Path.Combine(gameFolder, "game.sh");
        File.WriteAllText(game, "#!/bin/sh\necho \"$@\" > \"$(dirname \"$0\")/args\"\n");
        File.SetUnixFileMode(game, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
        var backend = new BackendClient(backendUrl ?? BackendUrl);
        var localData = new LocalDataService(dataFolder ?? NewFolder());
        await new SplashScreenViewModel(backend, localData).LoadAsync();
        return (new MainWindowViewModel(backend, localData, new SystemService(game)), Path.Combine(gameFolder, "args"));
    }

    /// <summary>
    /// Started as above, then signed in as alex with the servers loaded.
    /// </summary>
    public static async Task<(MainWindowViewModel Main, string GameArgs)> SignedInAsync(string? dataFolder = null)
    {
        var (main, gameArgs) = await StartAsync(dataFolder);
        main.Login.Login = "alex";
        main.Login.Password = "alex123";
        await main.Login.LoginCommand.Execute();
        await WaitFor(() => !main.Home.IsNotLoaded);
        return (main, gameArgs);
    }

    public static async Task WaitFor(Func<bool> condition)
    {
        for (var i = 0; i < 100 && !condition(); i++)
            await Task.Delay(50);
        Assert.True(condition());
    }
}
