using System.Globalization;

namespace DraneTro.Mobile.Converters;

/// <summary>
/// Returns true when the input value is not null and not empty (the opposite of that if the parameter is true) and false otherwise.
/// It can be used for IsEnabled, IsVisible and similar XAML properties logic.
/// </summary>
/// <remarks>
/// <para>Failure mode: none.</para>
/// <para>Stateless and thread-safe. Single instance can be referenced from every binding in the app via a static resource.</para>
/// </remarks>
public class IsNotNullOrEmptyConverter : IValueConverter
{
/// <inheritdoc />
    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        // Only a boxed bool true inverts; the string "True" from XAML does not.
        var invert = parameter is bool b && b;
        // Whitespace-only strings count as not empty here, unlike in IsNullOrEmptyConverter.
        var isNullOrEmpty = IsNullOrEmptyConverter.IsNullOrEmpty(value);
        return invert ? isNullOrEmpty : !isNullOrEmpty;
    }

    /// <inheritdoc />
    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
        => throw new NotSupportedException();
}
