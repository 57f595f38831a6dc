/*
 * Builds MAUI Style objects for buttons, tinted images and labels, and returns each one as a plain
 * object. Every color setter uses CreateThemeBinding, which pairs a light value with a dark value
 * so the color follows the app theme. CreateThemeBinding and the BasedOn parents get their values
 * through FindResource, which looks in __root first, then in the application's resources, and
 * throws if neither has the key. Every key a method names must therefore be registered before that
 * method runs.
 */
using System.Collections.Generic;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using DraneTro.Mobile.Controls.TintedImage;

namespace __XamlGeneratedCode__
{
    public partial class __Type50D2D500E00ADA5C : ResourceDictionary
    {
        private sealed partial class ResourceFactory
        {
            /// <summary>
            /// Only the text color is set here; every other setter comes from the "NavHitButton"
            /// parent style.
            /// </summary>
            internal object CreateNavFeaturedButtonStyle()
            {
                Style style = new Style(typeof(Button))
                {
                    BasedOn = (Style)FindResource("NavHitButton")
                };
                style.Setters.Add(new Setter
                {
                    Property = Button.TextColorProperty,
                    Value = CreateThemeBinding("LpNavFeaturedLight", "LpNavFeaturedDark")
                });
                return style;
            }

            /// <summary>
            /// The icon is a centered 16 by 16 box. InputTransparent is true, so taps go to the
            /// element underneath instead of the icon.
            /// </summary>
            internal object CreateTintedIconStyle()
            {
                Style style = new Style(typeof(TintedImage));
                style.Setters.Add(new Setter { Property = VisualElement.WidthRequestProperty, Value = 16d });
                style.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = 16d });
                style.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Center });
                style.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center });
                style.Setters.Add(new Setter { Property = VisualElement.InputTransparentProperty, Value = true });
                style.Setters.Add(new Setter
                {
                    Property = TintedImage.TintColorProperty,
                    Value = CreateThemeBinding("LpTextLight", "LpTextDark")
                });
                return style;
            }

            /// <summary>
            /// A setter in a derived style wins over its parent, so the 18 by 18 size and the muted
            /// tint replace any size or tint set in "HeaderIcon".
            /// </summary>
            internal object CreateMutedHeaderIconStyle()
            {
                Style style = new Style(typeof(TintedImage))
                {
                    BasedOn = (Style)FindResource("HeaderIcon")
                };
                style.Setters.Add(new Setter { Property = VisualElement.WidthRequestProperty, Value = 18d });
                style.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = 18d });
                style.Setters.Add(new Setter
                {
                    Property = TintedImage.TintColorProperty,
                    Value = CreateThemeBinding("LpMutedLight", "LpMutedDark")
                });
                return style;
            }

            /// <summary>
            /// Size and layout come from "HeaderIcon"; only the tint changes, to the danger color
            /// pair.
            /// </summary>
            internal object CreateDangerHeaderIconStyle()
            {
                Style style = new Style(typeof(TintedImage))
                {
                    BasedOn = (Style)FindResource("HeaderIcon")
                };
                style.Setters.Add(new Setter
                {
                    Property = TintedImage.TintColorProperty,
                    Value = CreateThemeBinding("LpDangerTextLight", "LpDangerTextDark")
                });
                return style;
            }

            internal object CreateBoldTitleLabelStyle()
            {
                Style style = new Style(typeof(Label));
                style.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = "InterBold" });
                style.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 16d });
                // Thickness takes left, top, right, bottom, so this gives 8 units of space on the
                // left only.
                style.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(8d, 0d, 0d, 0d) });
                style.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center });
                style.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Start });
                style.Setters.Add(new Setter { Property = VisualElement.InputTransparentProperty, Value = true });
                style.Setters.Add(new Setter
                {
                    Property = Label.TextColorProperty,
                    Value = CreateThemeBinding("LpTextLight", "LpTextDark")
                });
                return style;
            }

            /// <summary>
            /// Both keys are looked up when this method is called, not when the theme changes. If
            /// either key is missing, the method throws and no binding is created.
            /// </summary>
            private AppThemeBinding CreateThemeBinding(string lightKey, string darkKey)
            {
                return new AppThemeBinding
                {
                    Light = FindResource(lightKey),
                    Dark = FindResource(darkKey)
                };
            }

            private object FindResource(string key)
            {
                // __root is searched first, so if it and the application both hold "LpTextLight",
                // the value in __root is used.
                if (__root != null && __root.TryGetValue(key, out object value))
                {
                    return value;
                }

                // This fallback is skipped when Application.Current is null; a key then has to be
                // found in __root.
                if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                {
                    return value;
                }

                // Lookups never return null for a missing key; the exception message names the key
                // that failed.
                throw new KeyNotFoundException($"StaticResource not found for key {key}");
            }
        }
    }
}
