/*
 * Converter that turns any bound sequence into a bool. ProvideValue returns the instance itself,
 * so it can be written inline as a markup extension.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using Avalonia.Data.Converters;
using Avalonia.Markup.Xaml;

namespace Gml.Launcher.Core.Converters;

/// <summary>
/// True when the bound sequence holds at least one element.
/// </summary>
public class HasElementsConverter : MarkupExtension, IValueConverter
{
    public override object ProvideValue(IServiceProvider serviceProvider) => this;

    /// <summary>
    /// Any stops at the first element. A null or non-sequence value gives false, and a string
    /// counts as a sequence of characters.
    /// </summary>
    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture) =>
        value is IEnumerable items && items.Cast<object>().Any();

    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) =>
        throw new NotSupportedException();
}
