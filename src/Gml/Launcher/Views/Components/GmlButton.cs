using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Layout;

namespace Gml.Launcher.Views.Components;

/// <summary>
/// A button that shows an icon (an svg path) beside its text.
/// </summary>
public class GmlButton : Button
{
    public static readonly StyledProperty<string?> TextProperty = AvaloniaProperty.Register<GmlButton, string?>(nameof(Text));
    public static readonly StyledProperty<string?> IconPathProperty = AvaloniaProperty.Register<GmlButton, string?>(nameof(IconPath));
    public static readonly StyledProperty<double> IconSizeProperty = AvaloniaProperty.Register<GmlButton, double>(nameof(IconSize), 18);

    public GmlButton()
    {
        HorizontalContentAlignment = HorizontalAlignment.Center;
        VerticalContentAlignment = VerticalAlignment.Center;
        Content = new StackPanel
        {
            Orientation = Orientation.Horizontal,
            Spacing = 10,
            Children =
            {
                new Avalonia.Svg.Skia.Svg(new Uri("avares://CydaVan/"))
                {
                    [!Avalonia.Svg.Skia.Svg.PathProperty] = this[!IconPathProperty],
                    [!WidthProperty] = this[!IconSizeProperty],
                    [!HeightProperty] = this[!IconSizeProperty]
                },
                new TextBlock { VerticalAlignment = VerticalAlignment.Center, [!TextBlock.TextProperty] = this[!TextProperty] }
            }
        };
    }

    protected override Type StyleKeyOverride => typeof(Button);

    public string? Text { get => GetValue(TextProperty); set => SetValue(TextProperty, value); }
    public string? IconPath { get => GetValue(IconPathProperty); set => SetValue(IconPathProperty, value); }
    public double IconSize { get => GetValue(IconSizeProperty); set => SetValue(IconSizeProperty, value); }
}
