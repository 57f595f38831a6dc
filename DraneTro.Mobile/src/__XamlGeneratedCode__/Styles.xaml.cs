/*
 * Builds four MAUI styles and returns each as an object: a danger-colored Button style layered on
 * "OutlineButton", a large centered Label style, and two small muted Label styles. Each method
 * creates a new Style with its own setters on every call. Resource keys are resolved through a
 * local FindResource that checks __root first, then the application's resources, and throws if
 * neither has the key. Every referenced key must therefore be registered before the method runs.
 * Color pairs are wrapped in AppThemeBinding, so the light or dark value is chosen from the active
 * theme and not fixed when the style is built.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace __XamlGeneratedCode__ {
    public partial class __Type50D2D500E00ADA5C : ResourceDictionary {

        private sealed partial class ab {

            /// <summary>
            /// The Background and Border setters use the same danger pair, so the outline look of
            /// the base style becomes a solid button with white text. Any setter here wins over a
            /// setter for the same property in "OutlineButton".
            /// </summary>
            internal object cut() {
                Style style = new Style(typeof(Button));
                // The resolved value must be a Style, or this cast throws InvalidCastException.
                style.BasedOn = (Style)FindResource("OutlineButton");
                style.Setters.Add(new Setter {
                    Property = VisualElement.BackgroundColorProperty,
                    Value = new AppThemeBinding {
                        Light = FindResource("LpDangerLight"),
                        Dark = FindResource("LpDangerDark")}});
                style.Setters.Add(new Setter {
                    Property = Button.TextColorProperty,
                    Value = new Color(1f, 1f, 1f, 1f)});
                style.Setters.Add(new Setter {
                    Property = Button.BorderColorProperty,
                    Value = new AppThemeBinding {
                        Light = FindResource("LpDangerLight"),
                        Dark = FindResource("LpDangerDark")}});

                // The empty Normal state gives the visual state manager a state to return to,
                // which drops the Pressed or Disabled opacity when the button goes back to its
                // resting state.
                VisualStateGroup commonStates = new VisualStateGroup { Name = "CommonStates" };
                commonStates.States.Add(new VisualState { Name = "Normal" });
                VisualState pressed = new VisualState { Name = "Pressed" };
                // Pressed draws the button at 80 percent opacity and Disabled at 40 percent, so a
                // disabled button stays visible but clearly fainter than a pressed one.
                pressed.Setters.Add(new Setter {
                    Property = VisualElement.OpacityProperty,
                    Value = 0.8D});
                commonStates.States.Add(pressed);
                VisualState disabled = new VisualState { Name = "Disabled" };
                disabled.Setters.Add(new Setter {
                    Property = VisualElement.OpacityProperty,
                    Value = 0.4D});
                commonStates.States.Add(disabled);
                VisualStateGroupList stateGroups = new VisualStateGroupList();
                stateGroups.Add(commonStates);
                // This setter replaces the whole group list for the property. If "OutlineButton"
                // also sets visual state groups, those groups are not merged with this list.
                style.Setters.Add(new Setter {
                    Property = VisualStateManager.VisualStateGroupsProperty,
                    Value = stateGroups});
                return style;

                // The lookup order is this dictionary first, then the application's resources, so
                // a key defined in both places uses the local value.
                object FindResource(string key) {
                    if (__root.TryGetValue(key, out object value))
                        return value;
                    // Before an application exists, only __root is checked, and a key missing from
                    // it goes straight to the exception.
                    if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                        return value;
                    throw new System.Collections.Generic.KeyNotFoundException("StaticResource not found for key " + key);
                }
            }

            /// <summary>
            /// Text color follows the accent-text pair, and both layout options are Center, so the
            /// label sits in the middle of its parent on both axes.
            /// </summary>
            internal object cuv() {
                Style style = new Style(typeof(Label));
                style.Setters.Add(new Setter {
                    Property = Label.TextColorProperty,
                    Value = new AppThemeBinding {
                        Light = FindResource("OnAccentTextLight"),
                        Dark = FindResource("OnAccentTextDark")}});
                style.Setters.Add(new Setter {
                    Property = Label.FontFamilyProperty,
                    Value = "InterSemiBold"});
                style.Setters.Add(new Setter {
                    Property = Label.FontSizeProperty,
                    Value = 24D});
                style.Setters.Add(new Setter {
                    Property = View.HorizontalOptionsProperty,
                    Value = LayoutOptions.Center});
                style.Setters.Add(new Setter {
                    Property = View.VerticalOptionsProperty,
                    Value = LayoutOptions.Center});
                return style;

                // The same lookup as in cut, repeated for this method's keys.
                object FindResource(string key) {
                    if (__root.TryGetValue(key, out object value))
                        return value;
                    if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                        return value;
                    throw new System.Collections.Generic.KeyNotFoundException("StaticResource not found for key " + key);
                }
            }

            /// <summary>
            /// HorizontalTextAlignment centers the text inside the label's own width, while the
            /// label's position in its parent is left to the layout.
            /// </summary>
            internal object cux() {
                Style style = new Style(typeof(Label));
                style.Setters.Add(new Setter {
                    Property = Label.TextColorProperty,
                    Value = new AppThemeBinding {
                        Light = FindResource("LpMutedLight"),
                        Dark = FindResource("LpMutedDark")}});
                style.Setters.Add(new Setter {
                    Property = Label.FontFamilyProperty,
                    Value = "InterRegular"});
                style.Setters.Add(new Setter {
                    Property = Label.FontSizeProperty,
                    Value = 13D});
                style.Setters.Add(new Setter {
                    Property = Label.HorizontalTextAlignmentProperty,
                    Value = Microsoft.Maui.TextAlignment.Center});
                return style;

                // The same lookup as in cut. An unknown key throws KeyNotFoundException with the
                // key in the message.
                object FindResource(string key) {
                    if (__root.TryGetValue(key, out object value))
                        return value;
                    if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                        return value;
                    throw new System.Collections.Generic.KeyNotFoundException("StaticResource not found for key " + key);
                }
            }

            /// <summary>
            /// This style centers the label itself through HorizontalOptions and sets no text
            /// alignment. Wrapped lines therefore keep the default start alignment inside the
            /// label, and 0.6 spacing widens the 11-point text.
            /// </summary>
            internal object cuy() {
                Style style = new Style(typeof(Label));
                style.Setters.Add(new Setter {
                    Property = Label.TextColorProperty,
                    Value = new AppThemeBinding {
                        Light = FindResource("LpMutedLight"),
                        Dark = FindResource("LpMutedDark")}});
                style.Setters.Add(new Setter {
                    Property = Label.FontFamilyProperty,
                    Value = "InterRegular"});
                style.Setters.Add(new Setter {
                    Property = Label.FontSizeProperty,
                    Value = 11D});
                style.Setters.Add(new Setter {
                    Property = Label.CharacterSpacingProperty,
                    Value = 0.6D});
                style.Setters.Add(new Setter {
                    Property = View.HorizontalOptionsProperty,
                    Value = LayoutOptions.Center});
                return style;

                // The same lookup as in cut, used for the muted color pair.
                object FindResource(string key) {
                    if (__root.TryGetValue(key, out object value))
                        return value;
                    if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                        return value;
                    throw new System.Collections.Generic.KeyNotFoundException("StaticResource not found for key " + key);
                }
            }
        }
    }
}
