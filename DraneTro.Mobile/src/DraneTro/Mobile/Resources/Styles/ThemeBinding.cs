using System.Globalization;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;

namespace DraneTro.Mobile.Resources.Styles;

/// <summary>
/// A light/dark value as a binding, for views built in code (MAUI keeps its AppThemeBinding type
/// internal): it follows the application's theme, and any theme but Dark takes the light value.
/// </summary>
public static class ThemeBinding
{
    public static BindingBase For(object light, object dark) =>
        new Binding(nameof(Application.RequestedTheme), BindingMode.OneWay, new Pick(light, dark), source: Application.Current);

    private sealed class Pick(object light, object dark) : IValueConverter
    {
        public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture) =>
            value is AppTheme.Dark ? dark : light;

        public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) =>
            throw new NotSupportedException();
    }
}
