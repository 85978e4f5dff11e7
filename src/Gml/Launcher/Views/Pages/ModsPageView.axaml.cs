using Avalonia.Controls;

namespace Gml.Launcher.Views.Pages;

public partial class ModsPageView : UserControl
{
    public ModsPageView()
    {
        // Loads the control's AXAML; named parts exist only after this call.
        InitializeComponent();
    }
}
