/*
 * Builds Label styles for a MAUI resource dictionary, each method returning a new Style whose
 * setters fix font, size, alignment and a theme-aware text color. Colors are looked up by key,
 * first in the __root dictionary and then in the application's resources, and each is wrapped in
 * an AppThemeBinding so the label follows the light or dark theme. Lookups run when a style method
 * is called, so every referenced key, including the base style, must already be registered by then
 * or the call throws.
 */
#pragma warning disable

namespace __XamlGeneratedCode__ {

    public partial class __Type50D2D500E00ADA5C : global::Microsoft.Maui.Controls.ResourceDictionary {

    private sealed partial class @ab
    {
        /// <summary>
        /// Searches __root first and the application-level dictionary second, so a local key hides
        /// an application key with the same name. If __root is null, or there is no current
        /// application or resource dictionary, that source is skipped. When neither source has the
        /// key, a KeyNotFoundException names the missing key instead of returning null.
        /// </summary>
        private object ResolveResource(string key)
        {
            if (__root != null && __root.TryGetValue(key, out object value))
                return value;

            global::Microsoft.Maui.Controls.Application application = global::Microsoft.Maui.Controls.Application.Current;
            if (application != null && application.Resources != null && application.Resources.TryGetValue(key, out value))
                return value;

            throw new global::System.Collections.Generic.KeyNotFoundException($"StaticResource not found for key {key}");
        }

        /// <summary>
        /// Resolves both keys at once, before the binding exists. A missing light or dark key
        /// therefore throws right here, not later when the theme changes. The binding keeps the two
        /// resolved objects and gives whichever one matches the active theme.
        /// </summary>
        private global::Microsoft.Maui.Controls.AppThemeBinding ThemeValue(string lightKey, string darkKey)
        {
            object light = ResolveResource(lightKey);
            object dark = ResolveResource(darkKey);
            return new global::Microsoft.Maui.Controls.AppThemeBinding() { Light = light, Dark = dark };
        }

        /// <summary>
        /// A centered muted label in 14-point regular weight.
        /// </summary>
        internal object css() {
            global::Microsoft.Maui.Controls.Style style0 = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label));

            style0.Setters.Add(new global::Microsoft.Maui.Controls.Setter() { Property = global::Microsoft.Maui.Controls.Label.TextColorProperty, Value = ThemeValue("LpMutedLight", "LpMutedDark") });
            style0.Setters.Add(new global::Microsoft.Maui.Controls.Setter() { Property = global::Microsoft.Maui.Controls.Label.FontFamilyProperty, Value = "InterRegular" });
            style0.Setters.Add(new global::Microsoft.Maui.Controls.Setter() { Property = global::Microsoft.Maui.Controls.Label.FontSizeProperty, Value = 14d });
            style0.Setters.Add(new global::Microsoft.Maui.Controls.Setter() { Property = global::Microsoft.Maui.Controls.Label.HorizontalTextAlignmentProperty, Value = global::Microsoft.Maui.TextAlignment.Center });

            return style0;
        }

        /// <summary>
        /// A compact muted heading style that is uppercase and limited to one line.
        /// </summary>
        internal object cst() {
            global::Microsoft.Maui.Controls.Style style1 = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label));

            style1.Setters.Add(new global::Microsoft.Maui.Controls.Setter() { Property = global::Microsoft.Maui.Controls.Label.FontFamilyProperty, Value = "InterSemiBold" });
            style1.Setters.Add(new global::Microsoft.Maui.Controls.Setter() { Property = global::Microsoft.Maui.Controls.Label.FontSizeProperty, Value = 12.5 });
            // Changes only how the text is displayed, so the bound Text value keeps its original
            // case.
            style1.Setters.Add(new global::Microsoft.Maui.Controls.Setter() { Property = global::Microsoft.Maui.Controls.Label.TextTransformProperty, Value = global::Microsoft.Maui.TextTransform.Uppercase });
            style1.Setters.Add(new global::Microsoft.Maui.Controls.Setter() { Property = global::Microsoft.Maui.Controls.Label.MaxLinesProperty, Value = 1 });
            // Combined with MaxLines of 1, text that is too long is cut at the end of the single
            // line instead of wrapping.
            style1.Setters.Add(new global::Microsoft.Maui.Controls.Setter() { Property = global::Microsoft.Maui.Controls.Label.LineBreakModeProperty, Value = global::Microsoft.Maui.LineBreakMode.TailTruncation });
            style1.Setters.Add(new global::Microsoft.Maui.Controls.Setter() { Property = global::Microsoft.Maui.Controls.Label.TextColorProperty, Value = ThemeValue("LpMutedLight", "LpMutedDark") });

            return style1;
        }

        /// <summary>
        /// The plain body-text style, and the only one here with the main text color instead of the
        /// muted or accent pair. It sets no alignment, so labels keep their default.
        /// </summary>
        internal object csu() {
            global::Microsoft.Maui.Controls.Style style2 = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label));

            style2.Setters.Add(new global::Microsoft.Maui.Controls.Setter() { Property = global::Microsoft.Maui.Controls.Label.TextColorProperty, Value = ThemeValue("LpTextLight", "LpTextDark") });
            style2.Setters.Add(new global::Microsoft.Maui.Controls.Setter() { Property = global::Microsoft.Maui.Controls.Label.FontFamilyProperty, Value = "InterRegular" });
            style2.Setters.Add(new global::Microsoft.Maui.Controls.Setter() { Property = global::Microsoft.Maui.Controls.Label.FontSizeProperty, Value = 14d });

            return style2;
        }

        /// <summary>
        /// Same as the first muted style except the size is 13 instead of 14.
        /// </summary>
        internal object csv() {
            global::Microsoft.Maui.Controls.Style style3 = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label));

            style3.Setters.Add(new global::Microsoft.Maui.Controls.Setter() { Property = global::Microsoft.Maui.Controls.Label.TextColorProperty, Value = ThemeValue("LpMutedLight", "LpMutedDark") });
            style3.Setters.Add(new global::Microsoft.Maui.Controls.Setter() { Property = global::Microsoft.Maui.Controls.Label.FontFamilyProperty, Value = "InterRegular" });
            style3.Setters.Add(new global::Microsoft.Maui.Controls.Setter() { Property = global::Microsoft.Maui.Controls.Label.FontSizeProperty, Value = 13d });
            style3.Setters.Add(new global::Microsoft.Maui.Controls.Setter() { Property = global::Microsoft.Maui.Controls.Label.HorizontalTextAlignmentProperty, Value = global::Microsoft.Maui.TextAlignment.Center });

            return style3;
        }

        /// <summary>
        /// A centered 13-point semibold label colored with the accent pair.
        /// </summary>
        internal object csw() {
            global::Microsoft.Maui.Controls.Style style4 = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label));

            style4.Setters.Add(new global::Microsoft.Maui.Controls.Setter() { Property = global::Microsoft.Maui.Controls.Label.TextColorProperty, Value = ThemeValue("LpAccentLight", "LpAccentDark") });
            style4.Setters.Add(new global::Microsoft.Maui.Controls.Setter() { Property = global::Microsoft.Maui.Controls.Label.FontFamilyProperty, Value = "InterSemiBold" });
            style4.Setters.Add(new global::Microsoft.Maui.Controls.Setter() { Property = global::Microsoft.Maui.Controls.Label.FontSizeProperty, Value = 13d });
            style4.Setters.Add(new global::Microsoft.Maui.Controls.Setter() { Property = global::Microsoft.Maui.Controls.Label.HorizontalTextAlignmentProperty, Value = global::Microsoft.Maui.TextAlignment.Center });

            return style4;
        }

        internal object csx() {
            global::Microsoft.Maui.Controls.Style style5 = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label));

            // The base style is fetched at call time. If "AccentLink" is absent, the lookup throws
            // KeyNotFoundException. If the value is not a Style, the cast throws
            // InvalidCastException. The setters below apply on top of the base style's setters.
            style5.BasedOn = (global::Microsoft.Maui.Controls.Style)ResolveResource("AccentLink");

            // Two-value Thickness: 24 on the left and right, 14 on the top and bottom.
            style5.Setters.Add(new global::Microsoft.Maui.Controls.Setter() { Property = global::Microsoft.Maui.Controls.Label.PaddingProperty, Value = new global::Microsoft.Maui.Thickness(24d, 14d) });
            // Keeps the label at least 44 units tall even when text plus padding would be shorter.
            // For example, a 13-point line plus 28 of vertical padding may fall under that.
            style5.Setters.Add(new global::Microsoft.Maui.Controls.Setter() { Property = global::Microsoft.Maui.Controls.VisualElement.MinimumHeightRequestProperty, Value = 44d });
            // Centering the view in its parent makes it only as wide as its content plus padding,
            // not the full row.
            style5.Setters.Add(new global::Microsoft.Maui.Controls.Setter() { Property = global::Microsoft.Maui.Controls.View.HorizontalOptionsProperty, Value = global::Microsoft.Maui.Controls.LayoutOptions.Center });
            // Centers the text vertically within the height the minimum-height rule may have
            // added.
            style5.Setters.Add(new global::Microsoft.Maui.Controls.Setter() { Property = global::Microsoft.Maui.Controls.Label.VerticalTextAlignmentProperty, Value = global::Microsoft.Maui.TextAlignment.Center });

            return style5;
        }
    }
    }
}
