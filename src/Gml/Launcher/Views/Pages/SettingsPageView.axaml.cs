using Avalonia.Controls;

namespace Gml.Launcher.Views.Pages;

public partial class SettingsPageView : UserControl
{
    public SettingsPageView()
    {
        // Loads the control's AXAML; named parts exist only after this call.
        InitializeComponent();
    }
}
