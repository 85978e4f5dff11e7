/*
 * Builds a cake drawing that fills in as a progress value rises. Setting LoadingProgress reaches
 * OnPropertyChanged, which calls UpdateCake to show or hide each named piece by its threshold.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Media;

namespace Gml.Launcher.Views.Components;

public partial class CakeLoadingComponent : UserControl
{
    public static readonly StyledProperty<double> LoadingProgressProperty =
        AvaloniaProperty.Register<CakeLoadingComponent, double>(nameof(LoadingProgress));

    public CakeLoadingComponent()
    {
        InitializeComponent();
    }

    public double LoadingProgress
    {
        get => GetValue(LoadingProgressProperty);
        set => SetValue(LoadingProgressProperty, value);
    }

    protected override void OnPropertyChanged(AvaloniaPropertyChangedEventArgs e)
    {
        base.OnPropertyChanged(e);

        // Only LoadingProgress changes redraw the cake; all other changes just go to the base
        // handler.
        if (e.Property == LoadingProgressProperty)
        {
            UpdateCake((double)e.NewValue!);
        }
    }

    /// <summary>
    /// Each piece is visible only while progress is at or above its threshold, so lowering progress
    /// hides pieces again; e.g. 40 shows the plate through the third bottom drip.
    /// </summary>
    private void UpdateCake(double progress)
    {
        Show(PlateLayer, progress >= 2, 12);
        Show(BottomLayer, progress >= 16, 14);
        Show(BottomFrostingLayer, progress >= 28, 8);

        Show(BottomDrip1, progress >= 32, -4);
        Show(BottomDrip2, progress >= 35, -4);
        Show(BottomDrip3, progress >= 38, -4);
        Show(BottomDrip4, progress >= 41, -4);
        Show(BottomDrip5, progress >= 44, -4);

        Show(TopLayer, progress >= 52, 14);
        Show(TopFrostingLayer, progress >= 62, 8);

        Show(TopDrip1, progress >= 66, -4);
        Show(TopDrip2, progress >= 69, -4);
        Show(TopDrip3, progress >= 72, -4);

        Show(HeartLayer, progress >= 84, -10);
    }

    /// <summary>
    /// While hidden, a piece is transparent and shifted by hiddenOffset on Y; pieces without a
    /// TranslateTransform only fade.
    /// </summary>
    private static void Show(Control control, bool visible, double hiddenOffset)
    {
        control.Opacity = visible ? 1 : 0;

        if (control.RenderTransform is TranslateTransform transform)
        {
            transform.Y = visible ? 0 : hiddenOffset;
        }
    }
}
