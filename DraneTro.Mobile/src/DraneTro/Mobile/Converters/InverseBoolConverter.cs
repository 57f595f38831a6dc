using System.Globalization;

namespace DraneTro.Mobile.Converters;

/// <summary>
/// Converts a boolean value into its logical opposite. Used for XAML bindings that need
/// to drive an <c>IsEnabled</c> property (button disabled states, etc.) from an
/// "is busy / is complete" style flag without writing a second computed property in
/// every view-model.
/// </summary>
/// <remarks>
/// <para>
/// Failure mode: a <c>null</c> input counts as <c>false</c> and returns <c>true</c>;
/// an input that is not a bool throws.
/// </para>
/// <para>
/// Stateless and thread-safe. Single instance can be referenced from every binding
/// in the app via a static resource.
/// </para>
/// </remarks>
public class InverseBoolConverter : IValueConverter
{
    /// <inheritdoc />
    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        => !(bool)(value ?? false);

    /// <inheritdoc />
    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
        => !(bool)(value ?? false);
}
