/*
 * Builds two MAUI styles in code: one for TimePicker controls and one for pages. Each builder
 * resolves named colors through its own local lookup, which checks the dictionary's __root first
 * and then the running Application's resources. Colors that depend on the theme are wrapped in
 * AppThemeBinding, so they switch between light and dark values. All lookups run when the method
 * is called, so the named resources must already be loaded by then.
 */
namespace __XamlGeneratedCode__ {
    public partial class __Type3C204BD6F953FE0A : global::Microsoft.Maui.Controls.ResourceDictionary {
        private sealed partial class ai {
            internal global::Microsoft.Maui.Controls.Style dcv()
            {
                // Keys in __root take precedence over the application's resources. A null __root,
                // or no current Application, skips that step. A missing key throws instead of
                // returning null, so the failure shows up while the style is being built.
                object FindStaticResource(string key)
                {
                    if (__root != null && __root.TryGetValue(key, out var value))
                        return value;
                    var app = global::Microsoft.Maui.Controls.Application.Current;
                    if (app != null && app.Resources.TryGetValue(key, out value))
                        return value;
                    throw new global::System.Collections.Generic.KeyNotFoundException($"StaticResource not found for key {key}");
                }

                var style = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.TimePicker));
                // In the light theme the text resolves to Gray900, and in the dark theme to White.
                var textColor = new global::Microsoft.Maui.Controls.AppThemeBinding() {Light = FindStaticResource("Gray900"), Dark = FindStaticResource("White")};
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.TimePicker.TextColorProperty, Value = textColor});
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.VisualElement.BackgroundColorProperty, Value = global::Microsoft.Maui.Graphics.Colors.Transparent});
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.TimePicker.FontFamilyProperty, Value = "InterRegular"});
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.TimePicker.FontSizeProperty, Value = 14d});
                // The 44 minimums on height and width set a floor on the control's size request,
                // so a short time string cannot shrink the touch area.
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.VisualElement.MinimumHeightRequestProperty, Value = 44d});
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.VisualElement.MinimumWidthRequestProperty, Value = 44d});

                // Normal is added with no setters. When a disabled picker returns to Normal, the
                // Disabled text color is removed and the base TextColor setter applies again.
                var commonStates = new global::Microsoft.Maui.Controls.VisualStateGroup() {Name = "CommonStates"};
                var normal = new global::Microsoft.Maui.Controls.VisualState() {Name = "Normal"};
                commonStates.States.Add(normal);
                var disabled = new global::Microsoft.Maui.Controls.VisualState() {Name = "Disabled"};
                var disabledTextColor = new global::Microsoft.Maui.Controls.AppThemeBinding() {Light = FindStaticResource("Gray300"), Dark = FindStaticResource("Gray600")};
                disabled.Setters.Add(new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.TimePicker.TextColorProperty, Value = disabledTextColor});
                commonStates.States.Add(disabled);
                var groups = new global::Microsoft.Maui.Controls.VisualStateGroupList();
                groups.Add(commonStates);
                // The state groups are attached through a setter, so every TimePicker this style
                // reaches gets the Normal and Disabled states.
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.VisualStateManager.VisualStateGroupsProperty, Value = groups});
                return style;
            }
            internal global::Microsoft.Maui.Controls.Style dcw()
            {
                // Uses the same lookup order and the same failure behavior as the TimePicker
                // builder.
                object FindStaticResource(string key)
                {
                    if (__root != null && __root.TryGetValue(key, out var value))
                        return value;
                    var app = global::Microsoft.Maui.Controls.Application.Current;
                    if (app != null && app.Resources.TryGetValue(key, out value))
                        return value;
                    throw new global::System.Collections.Generic.KeyNotFoundException($"StaticResource not found for key {key}");
                }

                var style = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Page));
                // Without this flag, the style would match only instances whose type is exactly
                // Page, and subclasses such as ContentPage would not get it.
                style.ApplyToDerivedTypes = true;
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.Page.PaddingProperty, Value = new global::Microsoft.Maui.Thickness(0d)});
                // The page background is White in the light theme and OffBlack in the dark theme.
                var background = new global::Microsoft.Maui.Controls.AppThemeBinding() {Light = FindStaticResource("White"), Dark = FindStaticResource("OffBlack")};
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.VisualElement.BackgroundColorProperty, Value = background});
                return style;
            }
        }
    }
}
