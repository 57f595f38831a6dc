/*
 * Builds MAUI styles for labels and tinted images. Each style sets fixed font, size, alignment or
 * dimensions, plus a colour that follows the app's light or dark theme. Every style method passes
 * a light key and a dark key to ThemedResource, which resolves both through LookupResource and
 * wraps them in an AppThemeBinding. Lookup checks __root first and then the application's
 * resources, and throws when neither holds the key. The methods return object, so callers must
 * cast or register the Style themselves.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using TintedImage = DraneTro.Mobile.Controls.TintedImage.TintedImage;

namespace __XamlGeneratedCode__
{
    public partial class __Type50D2D500E00ADA5C
    {
        private sealed partial class ab
        {
            internal object CreateDangerLabelStyle ()
            {
                var style = new Style (typeof (Label));
                // Both colour keys are resolved now, while the style is built, so a missing key
                // throws here rather than when a label uses the style.
                style.Setters.Add (new Setter { Property = Label.TextColorProperty, Value = ThemedResource ("LpDangerTextLight", "LpDangerTextDark") });
                style.Setters.Add (new Setter { Property = Label.FontFamilyProperty, Value = "InterRegular" });
                style.Setters.Add (new Setter { Property = Label.FontSizeProperty, Value = 13d });
                style.Setters.Add (new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = global::Microsoft.Maui.TextAlignment.Center });
                return style;
            }

            internal object CreateMutedLargeIconStyle ()
            {
                var style = new Style (typeof (TintedImage));
                style.Setters.Add (new Setter { Property = VisualElement.WidthRequestProperty, Value = 48d });
                style.Setters.Add (new Setter { Property = VisualElement.HeightRequestProperty, Value = 48d });
                style.Setters.Add (new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Center });
                // The style targets TintedImage, which is what makes the TintColorProperty setter
                // valid here.
                style.Setters.Add (new Setter { Property = TintedImage.TintColorProperty, Value = ThemedResource ("LpMutedLight", "LpMutedDark") });
                return style;
            }

            internal object CreateAccentLabelStyle ()
            {
                var style = new Style (typeof (Label));
                style.Setters.Add (new Setter { Property = Label.TextColorProperty, Value = ThemedResource ("LpAccentLight", "LpAccentDark") });
                style.Setters.Add (new Setter { Property = Label.FontFamilyProperty, Value = "InterSemiBold" });
                style.Setters.Add (new Setter { Property = Label.FontSizeProperty, Value = 14d });
                return style;
            }

            internal object CreateMutedLabelStyle ()
            {
                var style = new Style (typeof (Label));
                style.Setters.Add (new Setter { Property = Label.TextColorProperty, Value = ThemedResource ("LpMutedLight", "LpMutedDark") });
                style.Setters.Add (new Setter { Property = Label.FontFamilyProperty, Value = "InterRegular" });
                style.Setters.Add (new Setter { Property = Label.FontSizeProperty, Value = 13d });
                return style;
            }

            internal object CreateAccentSmallIconStyle ()
            {
                var style = new Style (typeof (TintedImage));
                style.Setters.Add (new Setter { Property = VisualElement.WidthRequestProperty, Value = 18d });
                style.Setters.Add (new Setter { Property = VisualElement.HeightRequestProperty, Value = 18d });
                // Start pins the 18-unit icon to the top of its slot when the row is taller than
                // the icon, instead of centring it.
                style.Setters.Add (new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Start });
                style.Setters.Add (new Setter { Property = TintedImage.TintColorProperty, Value = ThemedResource ("LpAccentLight", "LpAccentDark") });
                return style;
            }

            internal object CreateTitleLabelStyle ()
            {
                var style = new Style (typeof (Label));
                style.Setters.Add (new Setter { Property = Label.TextColorProperty, Value = ThemedResource ("LpTextLight", "LpTextDark") });
                style.Setters.Add (new Setter { Property = Label.FontFamilyProperty, Value = "InterSemiBold" });
                style.Setters.Add (new Setter { Property = Label.FontSizeProperty, Value = 18d });
                style.Setters.Add (new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = global::Microsoft.Maui.TextAlignment.Center });
                return style;
            }

            /// <summary>
            /// The light key is resolved before the dark key, so a missing light key throws before
            /// the dark key is looked up. The binding stores the resolved values, not the keys, so
            /// later changes to either dictionary are not picked up.
            /// </summary>
            AppThemeBinding ThemedResource (string lightKey, string darkKey)
            {
                var light = LookupResource (lightKey);
                var dark = LookupResource (darkKey);
                return new AppThemeBinding {
                    Light = light,
                    Dark = dark
                };
            }

            object LookupResource (string key)
            {
                // Checking __root first means a key defined there overrides an application-wide
                // resource with the same name.
                if (__root.TryGetValue (key, out var value))
                    return value;
                // If Application.Current is null, the ?. makes the comparison null == true, which
                // is false, so control falls through to the throw.
                if (Application.Current?.Resources.TryGetValue (key, out value) == true)
                    return value;
                // The message includes the key, which shows which of the paired light or dark keys
                // failed.
                throw new XamlParseException ($"StaticResource not found for key {key}");
            }
        }
    }
}
