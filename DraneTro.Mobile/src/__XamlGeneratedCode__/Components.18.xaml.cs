/*
 * Builds five Label styles for a MAUI resource dictionary, each setting text color, font family
 * and, in most, size or truncation. Text colors come from ThemeColors, which pairs a light and a
 * dark color resource in an AppThemeBinding. Colors and base styles are resolved by key through
 * LookupResource, which searches __root first and then the running Application's resources. Every
 * key a Create method uses must therefore be resolvable when that method runs, or it throws. The
 * two summary styles inherit from the "OhSummaryRow" style through BasedOn.
 */
namespace __XamlGeneratedCode__
{
    public partial class __Type50D2D500E00ADA5C : global::Microsoft.Maui.Controls.ResourceDictionary
    {
        private sealed partial class ab
        {
            /// <summary>
            /// Resolves a StaticResource-style key in two tiers, so a key present in both __root
            /// and the application resources returns the __root value.
            /// </summary>
            private object LookupResource(string key)
            {
                object value;
                // A null __root skips straight to the application lookup instead of failing.
                if (__root != null && __root.TryGetValue(key, out value))
                    return value;
                // When no Application is running, Current is null and the lookup falls through to
                // the exception.
                var application = global::Microsoft.Maui.Controls.Application.Current;
                if (application != null && application.Resources.TryGetValue(key, out value))
                    return value;
                // There is no fallback value, so a missing key stops style creation rather than
                // producing an unstyled label.
                throw new global::Microsoft.Maui.Controls.Xaml.XamlParseException($"StaticResource not found for key {key}");
            }

            /// <summary>
            /// Both keys are looked up immediately, so a missing dark color throws even if the app
            /// only ever shows the light theme. The binding then supplies Light or Dark according
            /// to the active app theme.
            /// </summary>
            private global::Microsoft.Maui.Controls.AppThemeBinding ThemeColors(string lightKey, string darkKey)
            {
                var light = LookupResource(lightKey);
                var dark = LookupResource(darkKey);
                return new global::Microsoft.Maui.Controls.AppThemeBinding() { Light = light, Dark = dark };
            }

            internal object CreateSmallLabelStyle()
            {
                // Each Create method builds a new Style instance per call, targeting Label, so the
                // styles do not share setter objects.
                var style = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label));
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter() { Property = global::Microsoft.Maui.Controls.Label.TextColorProperty, Value = ThemeColors("LpMutedLight", "LpMutedDark") });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter() { Property = global::Microsoft.Maui.Controls.Label.FontFamilyProperty, Value = "InterRegular" });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter() { Property = global::Microsoft.Maui.Controls.Label.FontSizeProperty, Value = 13D });
                return style;
            }

            internal object CreateSummarySuccessStyle()
            {
                var style = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label));
                // The cast throws InvalidCastException if "OhSummaryRow" resolves to something
                // other than a Style. Setters added here override the base style's setters for the
                // same property; properties not set here, such as font size, are inherited from
                // it.
                style.BasedOn = (global::Microsoft.Maui.Controls.Style)LookupResource("OhSummaryRow");
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter() { Property = global::Microsoft.Maui.Controls.Label.TextColorProperty, Value = ThemeColors("LpSuccessTextLight", "LpSuccessTextDark") });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter() { Property = global::Microsoft.Maui.Controls.Label.FontFamilyProperty, Value = "InterSemiBold" });
                return style;
            }

            internal object CreateSummaryTextStyle()
            {
                var style = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label));
                // Same base as the success style, but with normal text colors and an explicit 14
                // size that overrides any size from the base.
                style.BasedOn = (global::Microsoft.Maui.Controls.Style)LookupResource("OhSummaryRow");
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter() { Property = global::Microsoft.Maui.Controls.Label.TextColorProperty, Value = ThemeColors("LpTextLight", "LpTextDark") });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter() { Property = global::Microsoft.Maui.Controls.Label.FontFamilyProperty, Value = "InterSemiBold" });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter() { Property = global::Microsoft.Maui.Controls.Label.FontSizeProperty, Value = 14D });
                return style;
            }

            internal object CreateMetaLabelStyle()
            {
                var style = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label));
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter() { Property = global::Microsoft.Maui.Controls.Label.TextColorProperty, Value = ThemeColors("LpMutedLight", "LpMutedDark") });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter() { Property = global::Microsoft.Maui.Controls.Label.FontFamilyProperty, Value = "InterSemiBold" });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter() { Property = global::Microsoft.Maui.Controls.Label.FontSizeProperty, Value = 13D });
                // MaxLines 1 with TailTruncation keeps the label to one line and cuts overflowing
                // text at the end with an ellipsis.
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter() { Property = global::Microsoft.Maui.Controls.Label.MaxLinesProperty, Value = 1 });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter() { Property = global::Microsoft.Maui.Controls.Label.LineBreakModeProperty, Value = global::Microsoft.Maui.LineBreakMode.TailTruncation });
                return style;
            }

            internal object CreateHeroNumberStyle()
            {
                var style = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label));
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter() { Property = global::Microsoft.Maui.Controls.Label.TextColorProperty, Value = ThemeColors("LpTextLight", "LpTextDark") });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter() { Property = global::Microsoft.Maui.Controls.Label.FontFamilyProperty, Value = "InterSemiBold" });
                // At 28 the hero number is more than twice the 13 used by the small and meta
                // labels; it keeps the same one-line truncation, so an over-long number is
                // shortened rather than wrapped.
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter() { Property = global::Microsoft.Maui.Controls.Label.FontSizeProperty, Value = 28D });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter() { Property = global::Microsoft.Maui.Controls.Label.MaxLinesProperty, Value = 1 });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter() { Property = global::Microsoft.Maui.Controls.Label.LineBreakModeProperty, Value = global::Microsoft.Maui.LineBreakMode.TailTruncation });
                return style;
            }
        }
    }
}
