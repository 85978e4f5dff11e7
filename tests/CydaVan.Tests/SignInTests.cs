using System;
using System.IO;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Avalonia.Headless.XUnit;
using Gml.Launcher.Assets.Resources;
using Gml.Launcher.Core.Services;
using Gml.Launcher.ViewModels;
using Xunit;

namespace CydaVan.Tests;

public class SignInTests
{
    [AvaloniaFact]
    public async Task User_without_a_code_signs_in_and_logout_returns_to_the_sign_in_page()
    {
        var (main, _) = await TestApp.StartAsync();
        main.Login.Login = "alex";
        main.Login.Password = "alex123";

        await main.Login.LoginCommand.Execute();

        Assert.True(main.IsSignedIn);
        Assert.Equal("Alex", main.CurrentUser!.Name);
        Assert.Empty(main.Login.Errors);
        await main.LogoutCommand.Execute();
        Assert.False(main.IsSignedIn);
        Assert.Null(main.CurrentUser);
    }

    [AvaloniaFact]
    public async Task User_with_a_code_gets_the_overlay_a_wrong_code_is_an_error_the_right_one_signs_in()
    {
        var (main, _) = await TestApp.StartAsync();
        main.Login.Login = "maria";
        main.Login.Password = "maria123";

        // maria needs a code, so the first step opens the overlay and reports no error.
        await main.Login.LoginCommand.Execute();
        Assert.True(main.Login.Is2FaVisible);
        Assert.False(main.IsSignedIn);
        Assert.Empty(main.Login.Errors);

        main.Login.TwoFactorCode = "000000";
        await main.Login.Verify2FaCommand.Execute();
        Assert.Equal("Wrong two-factor code", main.Login.Errors[0]);
        Assert.True(main.Login.Is2FaVisible);
        Assert.False(main.IsSignedIn);

        main.Login.TwoFactorCode = "482913";
        await main.Login.Verify2FaCommand.Execute();
        Assert.False(main.Login.Is2FaVisible);
        Assert.Equal("Maria", main.CurrentUser!.Name);
    }

    [AvaloniaFact]
    public async Task Wrong_password_shows_the_backend_message_and_a_code_alone_does_not_pass_it()
    {
        var (main, _) = await TestApp.StartAsync();
        main.Login.Login = "maria";
        main.Login.Password = "wrong";
        // A correct code must not make up for a wrong password: the backend checks the code only
        // after login and password match.
        main.Login.TwoFactorCode = "482913";

        await main.Login.LoginCommand.Execute();
        Assert.Equal("Wrong login or password", main.Login.Errors[0]);
        // The code alone must not get past the wrong password; the message stays the password
        // error.
        await main.Login.Verify2FaCommand.Execute();
        Assert.Equal("Wrong login or password", main.Login.Errors[0]);
        Assert.False(main.IsSignedIn);
        // Failures must still clear the processing flag.
        Assert.False(main.Login.IsProcessing);
    }

    [AvaloniaFact]
    public async Task Stopped_backend_is_named_by_the_splash_disables_sign_in_and_its_fault_is_shown()
    {
        // Nothing is expected to listen on loopback port 9, so every request fails to connect.
        var backend = new BackendClient("http://127.0.0.1:9");
        var splash = new SplashScreenViewModel(backend, new LocalDataService(TestApp.NewFolder()));

        await splash.LoadAsync();
        var (main, _) = await TestApp.StartAsync(backendUrl: "http://127.0.0.1:9");
        main.Login.Login = "alex";
        main.Login.Password = "alex123";
        await main.Login.LoginCommand.Execute();

        Assert.Equal(Resources.LoadBackendOffline, splash.LoadText);
        Assert.False(main.Login.BackendIsActive);
        // An unreachable backend gives exactly one error and no sign-in.
        Assert.Single(main.Login.Errors);
        Assert.False(main.IsSignedIn);
    }

    [AvaloniaFact]
    public async Task Links_are_handed_to_the_desktop()
    {
        var folder = TestApp.NewFolder();
        var opener = Path.Combine(folder, "xdg-open");
        // A fake xdg-open placed first on PATH records the URL it receives, so no browser opens.
        // SetUnixFileMode throws on Windows, so this test runs only on Unix-like systems.
        File.WriteAllText(opener, "#!/bin/sh\necho \"$1\" > \"$(dirname \"$0\")/opened\"\n");
        File.SetUnixFileMode(opener, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
        Environment.SetEnvironmentVariable("PATH", folder + ":" + Environment.GetEnvironmentVariable("PATH"));
        var (main, _) = await TestApp.StartAsync();

        await main.Login.OpenLinkCommand.Execute(MainWindowViewModel.SiteUrl);

        var opened = Path.Combine(folder, "opened");
        // Also wait for content: the shell redirect creates the file before echo writes to it.
        await TestApp.WaitFor(() => File.Exists(opened) && File.ReadAllText(opened) != "");
        Assert.Equal(MainWindowViewModel.SiteUrl, File.ReadAllText(opened).Trim());
    }
}
