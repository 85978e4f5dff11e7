using Avalonia.Controls;

namespace Gml.Launcher.Views.Pages;

public partial class HomePageView : UserControl
{
    public HomePageView()
    {
        InitializeComponent();
    }
}
