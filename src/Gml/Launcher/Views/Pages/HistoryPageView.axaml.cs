/*
 * Avalonia view for HistoryPageViewModel that loads its markup on construction.
 */
using Avalonia.ReactiveUI;
using Gml.Launcher.ViewModels.Pages;
using ReactiveUI;

namespace Gml.Launcher.Views.Pages;

public partial class HistoryPageView : ReactiveUserControl<HistoryPageViewModel>
{
    public HistoryPageView()
    {
        // The empty block still registers the view for ReactiveUI activation.
        this.WhenActivated((disposables) => { });
        InitializeComponent();
    }
}
