using Avalonia.Controls.Primitives;

namespace Gml.Launcher.Views.Components;

/// <summary>
/// The window background; the Image and Gif classes pick its template from the background styles.
/// </summary>
public class BackgroundComponent : TemplatedControl
{
}
