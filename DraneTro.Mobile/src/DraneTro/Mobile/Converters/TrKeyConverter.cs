using System.Globalization;
using DraneTro.Core;
using DraneTro.Core.Services.Localization;

namespace DraneTro.Mobile.Converters;

/// <summary>Shows the text of a localization key held by the bound value; no key shows as empty text.</summary>
public class TrKeyConverter : IValueConverter
{
    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        => value is string { Length: > 0 } key ? DependencyResolver.GetService<ILocalizationService>()[key] : string.Empty;

    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
        => throw new NotSupportedException();
}
