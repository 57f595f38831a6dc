/*
 * Builds .NET MAUI styles for ProgressBar, RadioButton and RefreshView whose colors follow the
 * app's light or dark theme. Each style method creates a Style for one control type and adds
 * property setters. For ProgressBar and RadioButton it also adds a CommonStates group with Normal
 * and Disabled states. Every color goes through ThemeColor, which resolves a light key and a dark
 * key through ResolveResource and wraps them in an AppThemeBinding. All color keys must therefore
 * exist in dbx or in the current Application's resources before a style method runs, or building
 * the style throws.
 */
namespace __XamlGeneratedCode__ {
    /// <summary>
    /// XAML-generated partial type for Styles
    /// </summary>
    public partial class __Type3C204BD6F953FE0A : global::Microsoft.Maui.Controls.ResourceDictionary {
        
        
        private sealed partial class ai {

            internal global::Microsoft.Maui.Controls.Style dcm() {
                global::Microsoft.Maui.Controls.Style style = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.ProgressBar));
                // The progress fill uses the "Primary" resource in light theme and "White" in dark
                // theme; both values are looked up now, when the style is built.
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.ProgressBar.ProgressColorProperty, Value = ThemeColor("Primary", "White")});

                // The Normal state has no setters, so when the control leaves Disabled,
                // ProgressColor returns to the value set on the style itself.
                global::Microsoft.Maui.Controls.VisualState normalState = new global::Microsoft.Maui.Controls.VisualState() {Name = "Normal"};
                global::Microsoft.Maui.Controls.VisualState disabledState = new global::Microsoft.Maui.Controls.VisualState() {Name = "Disabled"};
                disabledState.Setters.Add(new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.ProgressBar.ProgressColorProperty, Value = ThemeColor("Gray300", "Gray600")});
                // VisualStateManager moves controls between states by these exact names; a
                // different group or state name would keep the Disabled setter from ever applying.
                global::Microsoft.Maui.Controls.VisualStateGroup commonStates = new global::Microsoft.Maui.Controls.VisualStateGroup() {Name = "CommonStates"};
                commonStates.States.Add(normalState);
                commonStates.States.Add(disabledState);
                global::Microsoft.Maui.Controls.VisualStateGroupList groups = new global::Microsoft.Maui.Controls.VisualStateGroupList();
                groups.Add(commonStates);
                // Attaching the groups through a style setter makes the visual states part of the
                // style rather than of any single control.
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.VisualStateManager.VisualStateGroupsProperty, Value = groups});
                return style;
            }

            internal global::Microsoft.Maui.Controls.Style dcn() {
                global::Microsoft.Maui.Controls.Style style = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.RadioButton));
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.VisualElement.BackgroundColorProperty, Value = global::Microsoft.Maui.Graphics.Colors.Transparent});
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.RadioButton.TextColorProperty, Value = ThemeColor("Black", "White")});
                // The string must match a font alias registered with the app, or the platform
                // falls back to its default font.
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.RadioButton.FontFamilyProperty, Value = "InterRegular"});
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.RadioButton.FontSizeProperty, Value = 14.0});
                // The 44 minimum height and width keep the radio button's tap area at least 44 by
                // 44 units, even when its text is short.
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.VisualElement.MinimumHeightRequestProperty, Value = 44.0});
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.VisualElement.MinimumWidthRequestProperty, Value = 44.0});

                global::Microsoft.Maui.Controls.VisualState normalState = new global::Microsoft.Maui.Controls.VisualState() {Name = "Normal"};
                global::Microsoft.Maui.Controls.VisualState disabledState = new global::Microsoft.Maui.Controls.VisualState() {Name = "Disabled"};
                // Only the text color is dimmed when disabled; the background stays transparent
                // from the base setter.
                disabledState.Setters.Add(new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.RadioButton.TextColorProperty, Value = ThemeColor("Gray300", "Gray600")});
                global::Microsoft.Maui.Controls.VisualStateGroup commonStates = new global::Microsoft.Maui.Controls.VisualStateGroup() {Name = "CommonStates"};
                commonStates.States.Add(normalState);
                commonStates.States.Add(disabledState);
                global::Microsoft.Maui.Controls.VisualStateGroupList groups = new global::Microsoft.Maui.Controls.VisualStateGroupList();
                groups.Add(commonStates);
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.VisualStateManager.VisualStateGroupsProperty, Value = groups});
                return style;
            }

            internal global::Microsoft.Maui.Controls.Style dco() {
                global::Microsoft.Maui.Controls.Style style = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.RefreshView));
                // RefreshView gets no visual states here; only the refresh spinner color follows
                // the theme.
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.RefreshView.RefreshColorProperty, Value = ThemeColor("Gray900", "Gray200")});
                return style;
            }

            /// <summary>
            /// Both keys are resolved eagerly, so ThemeColor("Gray300", "Gray600") throws if
            /// "Gray600" is missing even while the app shows the light theme.
            /// </summary>
            private global::Microsoft.Maui.Controls.AppThemeBinding ThemeColor(string lightKey, string darkKey) {
                object light = ResolveResource(lightKey);
                object dark = ResolveResource(darkKey);
                return new global::Microsoft.Maui.Controls.AppThemeBinding() {Light = light, Dark = dark};
            }

            /// <summary>
            /// Keys are looked up in dbx first, so an entry there overrides an entry with the same
            /// key in the application's resources.
            /// </summary>
            private object ResolveResource(string key) {
                object value;
                if (dbx.TryGetValue(key, out value))
                    return value;
                // Application.Current can be null, for example before the app object exists, and
                // the check skips the application lookup in that case.
                global::Microsoft.Maui.Controls.Application application = global::Microsoft.Maui.Controls.Application.Current;
                if (application != null && application.Resources.TryGetValue(key, out value))
                    return value;
                // A missing key fails loudly while the style is built rather than leaving a null
                // color in a setter.
                throw new global::System.Collections.Generic.KeyNotFoundException("StaticResource not found for key " + key);
            }
        }
    }
}
