namespace Gml.Launcher.Models;

/// <summary>
/// The settings saved in the launcher's local data.
/// </summary>
public class LauncherSettings
{
    public int MemoryMb { get; set; } = 2048;
}
