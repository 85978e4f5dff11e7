using System.Diagnostics;

namespace Gml.Launcher.Core.Services;

/// <summary>
/// What the launcher asks of the desktop: opening a link in the browser and starting the game.
/// </summary>
public class SystemService
{
    private readonly string _gameCommand;

    public SystemService(string gameCommand)
    {
        _gameCommand = gameCommand;
    }

    public void OpenLink(string url) => Process.Start(new ProcessStartInfo(url) { UseShellExecute = true })?.Dispose();

    /// <summary>
    /// Starts the game command for a server, a user and the memory it may take.
    /// </summary>
    public Process StartGame(string server, string user, int memoryMb) =>
        Process.Start(new ProcessStartInfo(_gameCommand)
        {
            ArgumentList = { "--server", server, "--user", user, "--memory", memoryMb.ToString() }
        })!;
}
