using System.Collections;
using System.Globalization;
using Microsoft.Maui.Controls;

namespace DraneTro.Mobile.Converters;

/// <summary>
/// Returns true when the input value is null, empty or a blank string (the opposite of that if the parameter is true) and false otherwise.
/// It can be used for IsEnabled, IsVisible and similar XAML properties logic.
/// </summary>
/// <remarks>
/// <para>Failure mode: none.</para>
/// <para>Stateless and thread-safe. Single instance can be referenced from every binding in the app via a static resource.</para>
/// </remarks>
public class IsNullOrEmptyConverter : IValueConverter
{
    /// <inheritdoc />
    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        var invert = parameter is bool b && b;
        var isNullOrEmpty = IsNullOrEmpty(value);
        // Blank strings are treated as empty only in this converter, not in the shared helper.
        if (!isNullOrEmpty && value is string str && string.IsNullOrWhiteSpace(str))
            isNullOrEmpty = true;
        return invert ? !isNullOrEmpty : isNullOrEmpty;
    }

    /// <summary>
    /// Numbers count as empty when they are zero, and a bool counts as empty when it is false.
    /// </summary>
    public static bool IsNullOrEmpty(object? value) => value switch
    {
        null => true,
        string s => string.IsNullOrEmpty(s),
        FormattedString s => s.Spans.Count <= 0,
        ICollection c => c.Count <= 0,
        ulong li => li == 0,
        long li => li == 0,
        ushort i => i == 0,
        short i => i == 0,
        byte i => i == 0,
        char i => i == '\0',
        double i => i == 0,
        float i => i == 0,
        int i => i == 0,
        bool i => !i,
        _ => false
    };

    /// <inheritdoc />
    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
        => throw new NotSupportedException();
}
