using System.Globalization;
using DraneTro.Core;
using DraneTro.Core.Helpers;
using DraneTro.Core.Services.Modules;

namespace DraneTro.Mobile.Converters;

/// <summary>
/// Shows an amount with the organisation's currency (e.g. "12.50 zł"). A value that is not a
/// number shows as empty text.
/// </summary>
public class PriceConverter : IValueConverter
{
    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        => value is null or string ? value as string ?? string.Empty
            : PriceFormatter.FormatPrice(System.Convert.ToDecimal(value, CultureInfo.InvariantCulture),
                DependencyResolver.GetService<ModuleService>());

    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
        => throw new NotSupportedException();
}
