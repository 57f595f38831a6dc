/*
 * Builds two Button styles for a resource dictionary, resolving each color and the base style by
 * key through FindResource when a Create method runs, so every key it asks for must already be
 * defined by then. Color pairs are wrapped in AppThemeBinding so the button follows the light or
 * dark app theme. CreateDangerButtonStyle extends the UiBtn style, while CreateOutlineButtonStyle
 * sets every property itself and adds pressed and disabled visual states.
 */
namespace __XamlGeneratedCode__ {
    public partial class __Type50D2D500E00ADA5C: global::Microsoft.Maui.Controls.ResourceDictionary {
        private sealed partial class StyleFactory {
            /// <summary>
            /// Looks in __root first, then in the application resources, and returns the first
            /// match, so a key defined in __root hides the same key at app level.
            /// </summary>
            private object FindResource(string key) {
                if (__root != null && __root.TryGetValue(key, out var value))
                    return value;
                // When Application.Current is null, the ?. leaves appResources null and the lookup
                // falls through to the throw.
                var appResources = global::Microsoft.Maui.Controls.Application.Current?.Resources;
                if (appResources != null && appResources.TryGetValue(key, out value))
                    return value;
                // A missing key stops style creation with an exception instead of yielding null,
                // so a mistyped key shows up as soon as the style is built.
                throw new global::System.Collections.Generic.KeyNotFoundException("StaticResource not found for key " + key);
            }

            /// <summary>
            /// Setters added here override any setter for the same property inherited from UiBtn
            /// through BasedOn.
            /// </summary>
            internal object CreateDangerButtonStyle() {
                var style = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Button));
                // The cast throws InvalidCastException if the UiBtn key resolves to something that
                // is not a Style.
                style.BasedOn = (global::Microsoft.Maui.Controls.Style)FindResource("UiBtn");
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter {
                    Property = global::Microsoft.Maui.Controls.VisualElement.BackgroundProperty,
                    Value = FindResource("ResDangerBrush")
                });
                // Both border colors are resolved now; AppThemeBinding picks one of them for the
                // current theme and switches when the theme changes.
                var borderLight = FindResource("ResDangerLight");
                var borderDark = FindResource("ResDangerDark");
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter {
                    Property = global::Microsoft.Maui.Controls.Button.BorderColorProperty,
                    Value = new global::Microsoft.Maui.Controls.AppThemeBinding { Light = borderLight, Dark = borderDark }
                });
                // Text color is white in both themes, unlike the theme-bound border.
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter {
                    Property = global::Microsoft.Maui.Controls.Button.TextColorProperty,
                    Value = global::Microsoft.Maui.Graphics.Colors.White
                });
                return style;
            }

            /// <summary>
            /// Has no BasedOn, so the setters below are the button's whole look; the three color
            /// pairs each follow the app theme.
            /// </summary>
            internal object CreateOutlineButtonStyle() {
                var style = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Button));

                var hoverBgLight = FindResource("LpHoverBgLight");
                var hoverBgDark = FindResource("LpHoverBgDark");
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter {
                    Property = global::Microsoft.Maui.Controls.VisualElement.BackgroundColorProperty,
                    Value = new global::Microsoft.Maui.Controls.AppThemeBinding { Light = hoverBgLight, Dark = hoverBgDark }
                });

                var textLight = FindResource("LpTextLight");
                var textDark = FindResource("LpTextDark");
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter {
                    Property = global::Microsoft.Maui.Controls.Button.TextColorProperty,
                    Value = new global::Microsoft.Maui.Controls.AppThemeBinding { Light = textLight, Dark = textDark }
                });

                var borderLight = FindResource("LpBorderLight");
                var borderDark = FindResource("LpBorderDark");
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter {
                    Property = global::Microsoft.Maui.Controls.Button.BorderColorProperty,
                    Value = new global::Microsoft.Maui.Controls.AppThemeBinding { Light = borderLight, Dark = borderDark }
                });

                // Each literal matches its property's type: doubles for border width, font size
                // and height, an int for CornerRadius.
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.Button.BorderWidthProperty, Value = 1.5 });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.Button.FontFamilyProperty, Value = "InterSemiBold" });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.Button.FontSizeProperty, Value = 14d });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.Button.CornerRadiusProperty, Value = 8 });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.VisualElement.HeightRequestProperty, Value = 40d });
                // Zero padding on every side leaves the full 40 of requested height for the text.
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.Button.PaddingProperty, Value = new global::Microsoft.Maui.Thickness(0d) });

                // Normal carries no setters, so returning to it drops the Pressed or Disabled
                // changes and the style's own setters show again.
                var commonStates = new global::Microsoft.Maui.Controls.VisualStateGroup { Name = "CommonStates" };
                commonStates.States.Add(new global::Microsoft.Maui.Controls.VisualState { Name = "Normal" });

                var pressed = new global::Microsoft.Maui.Controls.VisualState { Name = "Pressed" };
                // Pressed shrinks the button slightly: at scale 0.98 a 100-wide button is drawn 98
                // wide.
                pressed.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.VisualElement.ScaleProperty, Value = 0.98 });
                commonStates.States.Add(pressed);

                var disabled = new global::Microsoft.Maui.Controls.VisualState { Name = "Disabled" };
                // Disabled fades the button to 40 percent opacity while leaving its colors as set
                // above.
                disabled.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.VisualElement.OpacityProperty, Value = 0.4 });
                commonStates.States.Add(disabled);

                var groups = new global::Microsoft.Maui.Controls.VisualStateGroupList();
                groups.Add(commonStates);
                // Setting the group list through a setter gives every button using this style the
                // Pressed and Disabled states.
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter {
                    Property = global::Microsoft.Maui.Controls.VisualStateManager.VisualStateGroupsProperty,
                    Value = groups
                });
                return style;
            }
        }
    }
}
