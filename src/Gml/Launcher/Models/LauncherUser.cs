namespace Gml.Launcher.Models;

/// <summary>
/// The signed-in user: the name the backend gives and the token that its other calls take.
/// </summary>
public record LauncherUser(string Name, string AccessToken);
