using Avalonia;
using Avalonia.Controls;
using Avalonia.Markup.Xaml.MarkupExtensions;
using Avalonia.Metadata;

namespace Gml.Launcher.Views.Components;

/// <summary>
/// A framed card that stacks the children written inside it vertically.
/// </summary>
public class StackFrameBorder : Border
{
    private readonly StackPanel _stack = new();

    public StackFrameBorder()
    {
        Child = _stack;
        Padding = new Thickness(24);
        CornerRadius = new CornerRadius(16);
        BorderThickness = new Thickness(1);
        this[!BackgroundProperty] = new DynamicResourceExtension("FrameBackgroundColor");
        this[!BorderBrushProperty] = new DynamicResourceExtension("FrameBackgroundBorderColor");
    }

    [Content]
    public Avalonia.Controls.Controls Children => _stack.Children;

    public double Spacing { get => _stack.Spacing; set => _stack.Spacing = value; }
}
