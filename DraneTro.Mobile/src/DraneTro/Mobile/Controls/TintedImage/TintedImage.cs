/*
 * Extends the MAUI Image with a bindable TintColor, which defaults to Transparent; the class
 * itself only stores the value.
 */
namespace DraneTro.Mobile.Controls.TintedImage;

public class TintedImage : Microsoft.Maui.Controls.Image
{
    /// <summary>
    /// Registered as a bindable property so styles, bindings and XAML can set the tint color.
    /// </summary>
    public static readonly Microsoft.Maui.Controls.BindableProperty TintColorProperty =
        Microsoft.Maui.Controls.BindableProperty.Create(
            nameof(TintColor),
            typeof(Microsoft.Maui.Graphics.Color),
            typeof(TintedImage),
            Microsoft.Maui.Graphics.Colors.Transparent);

    public Microsoft.Maui.Graphics.Color TintColor
    {
        get => (Microsoft.Maui.Graphics.Color)GetValue(TintColorProperty);
        set => SetValue(TintColorProperty, value);
    }
}
