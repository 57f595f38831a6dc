using System.Globalization;
using DraneTro.Core;
using DraneTro.Core.Services.Localization;

namespace DraneTro.Mobile.Converters;

/// <summary>
/// Fills the localized format named by the converter parameter with the bound value, e.g.
/// "orders.course.label" with 2 gives "Course 2".
/// </summary>
public class TrFormatConverter : IValueConverter
{
    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        => parameter is string key
            ? DependencyResolver.GetService<ILocalizationService>().Format(key, value ?? string.Empty)
            : value?.ToString() ?? string.Empty;

    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
        => throw new NotSupportedException();
}
