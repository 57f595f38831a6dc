/*
 * Builds MAUI Style objects for BoxView, Label and TintedImage elements, each combining fixed
 * setters with one color setter that follows the app's light or dark theme. Every style method
 * resolves its two color keys through ThemeSetter, which in turn calls FindThemeResource. That
 * lookup tries __root first, then the current Application's Resources, and throws if neither has
 * the key. Lookups run when each style method is called, so both keys of a pair must be resolvable
 * at that moment. Each call returns a new Style instance.
 */
namespace __XamlGeneratedCode__
{
    public partial class __Type50D2D500E00ADA5C : global::Microsoft.Maui.Controls.ResourceDictionary
    {
        private sealed partial class ab
        {
            /// <summary>
            /// Local entries win over application-wide ones: a key present in both returns the
            /// __root value. Later sources are never consulted once a match is found.
            /// </summary>
            private object FindThemeResource(string key)
            {
                if (__root.TryGetValue(key, out object value))
                    return value;
                // Application.Current can be null, for example before an application exists; the
                // null check then limits the lookup to __root instead of failing on a null
                // reference.
                global::Microsoft.Maui.Controls.Application application = global::Microsoft.Maui.Controls.Application.Current;
                if (application != null && application.Resources.TryGetValue(key, out value))
                    return value;
                // Throwing rather than returning null makes a misspelled or missing key abort the
                // whole style build, instead of leaving a setter with no color.
                throw new global::System.Collections.Generic.KeyNotFoundException($"StaticResource not found for key {key}");
            }

            /// <summary>
            /// Both values are fetched once, here, and stored in the AppThemeBinding, which picks
            /// Light or Dark according to the active app theme. Replacing a dictionary entry
            /// afterwards does not change a setter that was already built.
            /// </summary>
            private global::Microsoft.Maui.Controls.Setter ThemeSetter(global::Microsoft.Maui.Controls.BindableProperty property, string lightKey, string darkKey)
            {
                object light = FindThemeResource(lightKey);
                // The light key is resolved first, so if it is missing the exception is thrown
                // before the dark key is ever looked up.
                object dark = FindThemeResource(darkKey);
                return new global::Microsoft.Maui.Controls.Setter
                {
                    Property = property,
                    Value = new global::Microsoft.Maui.Controls.AppThemeBinding { Light = light, Dark = dark }
                };
            }

            /// <summary>
            /// Rounds all four corners of a BoxView by 3 units and fills it from the LpBgLight /
            /// LpBgDark pair.
            /// </summary>
            internal object crt()
            {
                global::Microsoft.Maui.Controls.Style style = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.BoxView));
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.BoxView.CornerRadiusProperty, Value = new global::Microsoft.Maui.CornerRadius(3d) });
                style.Setters.Add(ThemeSetter(global::Microsoft.Maui.Controls.BoxView.ColorProperty, "LpBgLight", "LpBgDark"));
                return style;
            }

            /// <summary>
            /// Label style with a small 9-unit font and 1.6 character spacing, colored from the
            /// LpMuted keys.
            /// </summary>
            internal object cru()
            {
                global::Microsoft.Maui.Controls.Style style = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label));
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.Label.FontFamilyProperty, Value = "InterRegular" });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.Label.FontSizeProperty, Value = 9d });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.Label.CharacterSpacingProperty, Value = 1.6 });
                style.Setters.Add(ThemeSetter(global::Microsoft.Maui.Controls.Label.TextColorProperty, "LpMutedLight", "LpMutedDark"));
                return style;
            }

            /// <summary>
            /// Regular 14-unit label that is centered vertically only, so its horizontal placement
            /// is left to the containing layout.
            /// </summary>
            internal object crx()
            {
                global::Microsoft.Maui.Controls.Style style = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label));
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.Label.FontFamilyProperty, Value = "InterRegular" });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.Label.FontSizeProperty, Value = 14d });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.View.VerticalOptionsProperty, Value = global::Microsoft.Maui.Controls.LayoutOptions.Center });
                style.Setters.Add(ThemeSetter(global::Microsoft.Maui.Controls.Label.TextColorProperty, "LpTextLight", "LpTextDark"));
                return style;
            }

            /// <summary>
            /// Bold 14-unit label centered on both axes, colored from the LpAccent keys.
            /// </summary>
            internal object cry()
            {
                global::Microsoft.Maui.Controls.Style style = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label));
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.Label.FontFamilyProperty, Value = "InterBold" });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.Label.FontSizeProperty, Value = 14d });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.View.HorizontalOptionsProperty, Value = global::Microsoft.Maui.Controls.LayoutOptions.Center });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.View.VerticalOptionsProperty, Value = global::Microsoft.Maui.Controls.LayoutOptions.Center });
                style.Setters.Add(ThemeSetter(global::Microsoft.Maui.Controls.Label.TextColorProperty, "LpAccentLight", "LpAccentDark"));
                return style;
            }

            /// <summary>
            /// Single-line label: MaxLines 1 together with TailTruncation cuts overflowing text at
            /// the end. MaximumWidthRequest caps the width, so a long title is shortened instead of
            /// widening its row.
            /// </summary>
            internal object csa()
            {
                global::Microsoft.Maui.Controls.Style style = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label));
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.Label.FontFamilyProperty, Value = "InterSemiBold" });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.Label.FontSizeProperty, Value = 13d });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.Label.MaxLinesProperty, Value = 1 });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.Label.LineBreakModeProperty, Value = global::Microsoft.Maui.LineBreakMode.TailTruncation });
                // With the 224-unit cap, text needing about 300 units is truncated at 224 rather
                // than pushing the layout wider.
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.VisualElement.MaximumWidthRequestProperty, Value = 224d });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.View.VerticalOptionsProperty, Value = global::Microsoft.Maui.Controls.LayoutOptions.Center });
                style.Setters.Add(ThemeSetter(global::Microsoft.Maui.Controls.Label.TextColorProperty, "LpTextLight", "LpTextDark"));
                return style;
            }

            /// <summary>
            /// Styles TintedImage as a fixed 18×18 icon centered in its slot and tinted from the
            /// LpDanger keys through TintColorProperty.
            /// </summary>
            internal object csb()
            {
                global::Microsoft.Maui.Controls.Style style = new global::Microsoft.Maui.Controls.Style(typeof(global::DraneTro.Mobile.Controls.TintedImage.TintedImage));
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.VisualElement.WidthRequestProperty, Value = 18d });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.VisualElement.HeightRequestProperty, Value = 18d });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.View.HorizontalOptionsProperty, Value = global::Microsoft.Maui.Controls.LayoutOptions.Center });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.View.VerticalOptionsProperty, Value = global::Microsoft.Maui.Controls.LayoutOptions.Center });
                // InputTransparent lets touches pass through the icon to the element beneath it,
                // so the icon does not intercept taps meant for its container.
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.VisualElement.InputTransparentProperty, Value = true });
                style.Setters.Add(ThemeSetter(global::DraneTro.Mobile.Controls.TintedImage.TintedImage.TintColorProperty, "LpDangerLight", "LpDangerDark"));
                return style;
            }
        }
    }
}
