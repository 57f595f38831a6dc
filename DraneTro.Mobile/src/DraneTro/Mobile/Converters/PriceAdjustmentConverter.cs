/*
 * Turns a bound numeric price change into display text through the shared price formatter, using
 * the organisation's currency settings from the module service.
 */
using System.Globalization;
using DraneTro.Core;
using DraneTro.Core.Helpers;
using DraneTro.Core.Services.Modules;

namespace DraneTro.Mobile.Converters;

/// <summary>Shows a price change with its sign and the organisation's currency (e.g. "+2.00 zł").</summary>
public class PriceAdjustmentConverter : IValueConverter
{
    /// <summary>
    /// A null value gives empty text. Any other value goes through Convert.ToDecimal with the
    /// invariant culture, so text that is not a number throws.
    /// </summary>
    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        => value is null ? string.Empty
            : PriceFormatter.FormatPriceAdjustment(System.Convert.ToDecimal(value, CultureInfo.InvariantCulture),
                DependencyResolver.GetService<ModuleService>());

    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
        => throw new NotSupportedException();
}
