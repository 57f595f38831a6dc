using System.Globalization;
using DraneTro.Core;
using DraneTro.Core.Helpers;
using DraneTro.Core.Services.Modules;

namespace DraneTro.Mobile.Converters;

/// <summary>
/// Shows a modifier's value from its two bindings, Price then IsPercent: "+10%" for a percentage,
/// "+2.00 zł" for an amount, "—" for zero.
/// </summary>
public class ModifierValueConverter : IMultiValueConverter
{
    public object Convert(object[] values, Type targetType, object? parameter, CultureInfo culture)
    {
        if (values.Length < 2 || values[0] is null or string) return string.Empty;
        return PriceFormatter.FormatModifierValue(System.Convert.ToDecimal(values[0], CultureInfo.InvariantCulture),
            values[1] is true, DependencyResolver.GetService<ModuleService>());
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object? parameter, CultureInfo culture)
        => throw new NotSupportedException();
}
