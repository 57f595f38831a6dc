using System.Globalization;

namespace DraneTro.Mobile.Converters;

/// <summary>
/// Converts a hex colour string (with or without the leading "#") into a
/// <see cref="Microsoft.Maui.Graphics.Color"/>. A null, blank, or unparseable value falls
/// back to the theme's muted colour from the application resources.
/// </summary>
public class HexColorConverter : IValueConverter
{
    /// <summary>
    /// Converter-parameter selector for a border: the colour at 53% opacity on both themes.
    /// </summary>
    private const string BorderParameter = "Border";

    /// <summary>
    /// Converter-parameter selector for the allergen badge text colour: the chip colour untouched on dark,
    /// the chip colour darkened by multiplying RGB by <c>0.7</c> on light (alpha preserved).
    /// </summary>
    private const string AllergenText = "AllergenText";

    /// <summary>
    /// Converter-parameter selector for the allergen badge border: the chip colour at 53% opacity on dark,
    /// darkened by multiplying RGB by <c>0.7</c> on light.
    /// </summary>
    private const string AllergenBorder = "AllergenBorder";

    /// <summary>
    /// Chip fill: the chip colour at 12% on light, 13% on dark, otherwise untouched — no darkening.
    /// </summary>
    private const string AllergenFill = "AllergenFill";

    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        // The theme is read on each call, so a theme switch is picked up the next time the binding
        // updates.
        var fallback = Microsoft.Maui.Controls.Application.Current?.RequestedTheme == Microsoft.Maui.ApplicationModel.AppTheme.Light
            ? Fallback("LpMutedLight")
            : Fallback("LpMutedDark");
        var light = Microsoft.Maui.Controls.Application.Current?.RequestedTheme == Microsoft.Maui.ApplicationModel.AppTheme.Light;

        // An empty value gets a neutral border for AllergenBorder, no fill for AllergenFill, and
        // the muted colour otherwise.
        if (value is not string hex || string.IsNullOrWhiteSpace(hex))
            return (parameter as string) switch
            {
                AllergenBorder => Fallback(light ? "LpBorderLight" : "LpBorderDark"),
                AllergenFill => Microsoft.Maui.Graphics.Colors.Transparent,
                _ => fallback,
            };

        Microsoft.Maui.Graphics.Color color;
        try
        {
            // The leading "#" is added when missing, so "FF0000" and "#FF0000" parse alike.
            color = Microsoft.Maui.Graphics.Color.FromArgb(hex.StartsWith('#') ? hex : "#" + hex);
        }
        catch (Exception)
        {
            // An unparseable string ignores the parameter and always returns the muted colour.
            return fallback;
        }

        return (parameter as string) switch
        {
            BorderParameter => color.WithAlpha(0.53f),
            AllergenText => light ? Darken(color) : color,                      // on-light → darkened ×0.7; on-dark → chip
            AllergenBorder => light ? Darken(color) : color.WithAlpha(0.53f),   // on-light → darkened ×0.7; on-dark → chip at 53%
            AllergenFill => color.WithAlpha(light ? 0.12f : 0.13f),
            string opacity when float.TryParse(
                opacity, NumberStyles.Float, CultureInfo.InvariantCulture, out var explicitAlpha) => color.WithAlpha(explicitAlpha),
            _ => color,
        };
    }

    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
        => throw new NotSupportedException();

    private static Microsoft.Maui.Graphics.Color Darken(Microsoft.Maui.Graphics.Color c)
        => new(c.Red * 0.7f, c.Green * 0.7f, c.Blue * 0.7f, c.Alpha);

    private static Microsoft.Maui.Graphics.Color Fallback(string key)
        => (Microsoft.Maui.Controls.Application.Current?.Resources.TryGetValue(key, out var value) == true
            && value is Microsoft.Maui.Graphics.Color theme)
                ? theme
                : Microsoft.Maui.Graphics.Colors.Gray;
}
