using System.Globalization;

namespace DraneTro.Mobile.Converters;

/// <summary>
/// Picks the status icon style of an order line: the application style "OiStatus" followed by the
/// status name (OiStatusPending, OiStatusCancelled ...), or the plain "OiStatus" style when a status
/// has none of its own.
/// </summary>
public class OrderItemStatusStyleConverter : IValueConverter
{
    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        var resources = Application.Current?.Resources;
        if (resources is null) return null;
        return resources.TryGetValue("OiStatus" + value, out var style) ? style
            : resources.TryGetValue("OiStatus", out style) ? style : null;
    }

    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
        => throw new NotSupportedException();
}
