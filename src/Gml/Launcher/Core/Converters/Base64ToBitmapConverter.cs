using System;
using System.Globalization;
using System.IO;
using Avalonia.Data.Converters;
using Avalonia.Markup.Xaml;
using Avalonia.Media.Imaging;

namespace Gml.Launcher.Core.Converters;

/// <summary>
/// Turns a base64 encoded image (a server's icon) into a bitmap; null when there is none.
/// </summary>
public class Base64ToBitmapConverter : MarkupExtension, IValueConverter
{
    public override object ProvideValue(IServiceProvider serviceProvider) => this;

    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture) =>
        value is string { Length: > 0 } base64 ? new Bitmap(new MemoryStream(System.Convert.FromBase64String(base64))) : null;

    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) =>
        throw new NotSupportedException();
}
