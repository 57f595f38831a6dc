/*
 * Builds two control styles, resolving named styles and colors first from __root and then from the
 * application's resources. ctx gives labels a 15-unit variant of the AccentLink style, and cty
 * gives buttons a transparent, outlined accent look with pressed and disabled states. Color
 * setters use light/dark resource pairs, so each value follows the app theme. Keys are looked up
 * when ctx or cty runs, not when a control later applies the style.
 */
namespace __XamlGeneratedCode__ {
    public partial class __Type50D2D500E00ADA5C : global::Microsoft.Maui.Controls.ResourceDictionary {
        private sealed partial class _XamlGenerationContext20 {
            /// <summary>
            /// Checks __root first, so a key defined there shadows an application-level resource
            /// with the same name; only on a miss does it read Application.Current.Resources.
            /// </summary>
            private object StaticResource(string key) {
                if (__root.TryGetValue(key, out var value))
                    return value;
                return global::Microsoft.Maui.Controls.Application.Current.Resources[key];
            }

            /// <summary>
            /// Resolves both keys immediately and pairs them in an AppThemeBinding, which supplies
            /// Light or Dark depending on the current app theme, e.g. LpAccentLight in light mode
            /// and LpAccentDark in dark mode.
            /// </summary>
            private global::Microsoft.Maui.Controls.AppThemeBinding ThemeResource(string lightKey, string darkKey) {
                return new global::Microsoft.Maui.Controls.AppThemeBinding {
                    Light = StaticResource(lightKey),
                    Dark = StaticResource(darkKey)
                };
            }

            internal object ctx() {
                var style = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label));
                // Setters from AccentLink apply first, and this style's own setters override them,
                // so the label keeps AccentLink's other settings but always gets FontSize 15.
                style.BasedOn = (global::Microsoft.Maui.Controls.Style)StaticResource("AccentLink");
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter {Property = global::Microsoft.Maui.Controls.Label.FontSizeProperty, Value = (object)15d});
                return style;
            }

            internal object cty() {
                var style = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Button));
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter {Property = global::Microsoft.Maui.Controls.VisualElement.BackgroundColorProperty, Value = (object)global::Microsoft.Maui.Graphics.Colors.Transparent});
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter {Property = global::Microsoft.Maui.Controls.Button.TextColorProperty, Value = (object)ThemeResource("LpAccentLight", "LpAccentDark")});
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter {Property = global::Microsoft.Maui.Controls.Button.BorderColorProperty, Value = (object)ThemeResource("LpAccentLight", "LpAccentDark")});
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter {Property = global::Microsoft.Maui.Controls.Button.BorderWidthProperty, Value = (object)1d});
                // CornerRadius is an int property, so the value is boxed as an int rather than a
                // double.
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter {Property = global::Microsoft.Maui.Controls.Button.CornerRadiusProperty, Value = (object)(int)10});
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter {Property = global::Microsoft.Maui.Controls.Button.FontFamilyProperty, Value = (object)"InterSemiBold"});
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter {Property = global::Microsoft.Maui.Controls.Button.FontSizeProperty, Value = (object)15d});
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter {Property = global::Microsoft.Maui.Controls.VisualElement.HeightRequestProperty, Value = (object)44d});
                // The two-value Thickness sets 20 on the left and right and 0 on the top and
                // bottom, so the button's height comes from HeightRequest 44 rather than from
                // padding.
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter {Property = global::Microsoft.Maui.Controls.Button.PaddingProperty, Value = (object)new global::Microsoft.Maui.Thickness(20d, 0d)});
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter {Property = global::Microsoft.Maui.Controls.View.HorizontalOptionsProperty, Value = (object)global::Microsoft.Maui.Controls.LayoutOptions.Center});

                var commonStates = new global::Microsoft.Maui.Controls.VisualStateGroup {Name = "CommonStates"};
                // Normal has no setters, so returning from Pressed restores the values set by the
                // style setters above instead of keeping the pressed colors.
                commonStates.States.Add(new global::Microsoft.Maui.Controls.VisualState {Name = "Normal"});

                var pressed = new global::Microsoft.Maui.Controls.VisualState {Name = "Pressed"};
                // While pressed, the background and border both take the dimmer accent, and the
                // text switches to the on-accent color so it stays readable on the filled
                // background.
                pressed.Setters.Add(new global::Microsoft.Maui.Controls.Setter {Property = global::Microsoft.Maui.Controls.VisualElement.BackgroundColorProperty, Value = (object)ThemeResource("LpAccentDimLight", "LpAccentDimDark")});
                pressed.Setters.Add(new global::Microsoft.Maui.Controls.Setter {Property = global::Microsoft.Maui.Controls.Button.BorderColorProperty, Value = (object)ThemeResource("LpAccentDimLight", "LpAccentDimDark")});
                pressed.Setters.Add(new global::Microsoft.Maui.Controls.Setter {Property = global::Microsoft.Maui.Controls.Button.TextColorProperty, Value = (object)ThemeResource("OnAccentTextLight", "OnAccentTextDark")});
                commonStates.States.Add(pressed);

                var disabled = new global::Microsoft.Maui.Controls.VisualState {Name = "Disabled"};
                // Disabled changes only opacity, so a disabled button keeps its accent colors at
                // 40 percent opacity.
                disabled.Setters.Add(new global::Microsoft.Maui.Controls.Setter {Property = global::Microsoft.Maui.Controls.VisualElement.OpacityProperty, Value = (object)0.4d});
                commonStates.States.Add(disabled);

                var groups = new global::Microsoft.Maui.Controls.VisualStateGroupList();
                groups.Add(commonStates);
                // The visual state groups are applied through a style setter, so every button
                // using this style gets the Normal, Pressed and Disabled states.
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter {Property = global::Microsoft.Maui.Controls.VisualStateManager.VisualStateGroupsProperty, Value = (object)groups});
                return style;
            }
        }
    }
}
