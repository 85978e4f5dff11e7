/*
 * Code-behind for an Avalonia UserControl that loads its XAML markup when constructed.
 */
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace Gml.Launcher.Views.Components;

public class ServerListComponent : UserControl
{
    public ServerListComponent()
    {
        InitializeComponent();
    }

    /// <summary>
    /// With loadXaml false, no markup is loaded and the control stays empty.
    /// </summary>
    public void InitializeComponent(bool loadXaml = true)
    {
        if (loadXaml)
        {
            AvaloniaXamlLoader.Load(this);
        }
    }
}
