using System.Globalization;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace DraneTro.Mobile.Converters;

// Replaces a colour's alpha with the converter parameter. When the target is a Brush (e.g. a
// <Setter> on Border.BackgroundProperty) the result is wrapped in a SolidColorBrush.
public class ColorAlphaConverter : IValueConverter
{
    // Returns the same Color with its alpha channel replaced by the supplied parameter value.
    // A Brush target gets a SolidColorBrush of that colour; any other target gets the Color itself.
    // Parameter is a string, a float or a double; anything else or an unparseable string falls
    // back to opaque (1.0f). A value that is not a Color is passed through unchanged.
    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        if (value is not Color source) return value;
        float alpha;
        // The parameter is not clamped, so a value outside 0 to 1 reaches WithAlpha as it is.
        alpha = parameter switch
        {
            float f => f,
            double d => (float)d,
            string s when float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var parsed) => parsed,
            _ => 1f,
        };
        var color = source.WithAlpha(alpha);
        // Only an exact Brush target type gets wrapped; a subclass target such as SolidColorBrush
        // receives the bare Color.
        return targetType == typeof(Brush) ? new SolidColorBrush(color) : color;
    }

    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
        => throw new NotSupportedException();
}
