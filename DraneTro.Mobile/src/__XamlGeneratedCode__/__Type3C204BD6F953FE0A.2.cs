/*
 * Builds a MAUI style for Switch controls whose on and thumb colors follow the app's light or dark
 * theme. Each color is fetched by key through a local lookup that checks dbx before the
 * application's resources. Each theme-dependent value pairs two such keys in an AppThemeBinding.
 * The base setters give default colors, and a CommonStates visual state group overrides them for
 * the Disabled, On and Off states.
 */
using Microsoft.Maui.Controls;

namespace __XamlGeneratedCode__ {
    public partial class __Type3C204BD6F953FE0A : ResourceDictionary {
        private sealed partial class ai {
            internal Style dcu() {
                object Resource(string key) {
                    if (dbx.TryGetValue(key, out var value))
                        return value;
                    // Keys missing from dbx fall back to the application-wide resources, so
                    // Application.Current must be set when the style is built.
                    return Application.Current.Resources[key];
                }

                // Both keys are resolved when the binding is created; for example,
                // ThemeColor("Primary", "White") gives Primary in light mode and White in dark
                // mode.
                AppThemeBinding ThemeColor(string lightKey, string darkKey) {
                    return new AppThemeBinding {
                        Light = Resource(lightKey),
                        Dark = Resource(darkKey)
                    };
                }

                var style = new Style(typeof(Switch));
                style.Setters.Add(new Setter {
                    Property = Switch.OnColorProperty,
                    Value = ThemeColor("Primary", "White")
                });
                style.Setters.Add(new Setter {
                    Property = Switch.ThumbColorProperty,
                    Value = Resource("White")
                });

                // Normal has no setters, so the base setters above supply the colors in that
                // state.
                var normal = new VisualState { Name = "Normal" };

                var disabled = new VisualState { Name = "Disabled" };
                disabled.Setters.Add(new Setter {
                    Property = Switch.OnColorProperty,
                    Value = ThemeColor("Gray300", "Gray600")
                });
                disabled.Setters.Add(new Setter {
                    Property = Switch.ThumbColorProperty,
                    Value = ThemeColor("Gray300", "Gray600")
                });

                var on = new VisualState { Name = "On" };
                on.Setters.Add(new Setter {
                    Property = Switch.OnColorProperty,
                    Value = ThemeColor("Secondary", "Gray200")
                });
                on.Setters.Add(new Setter {
                    Property = Switch.ThumbColorProperty,
                    Value = ThemeColor("Primary", "White")
                });

                // Off overrides only the thumb color, so OnColor keeps whatever the base setter
                // supplies.
                var off = new VisualState { Name = "Off" };
                off.Setters.Add(new Setter {
                    Property = Switch.ThumbColorProperty,
                    Value = ThemeColor("Gray400", "Gray500")
                });

                var commonStates = new VisualStateGroup { Name = "CommonStates" };
                commonStates.States.Add(normal);
                commonStates.States.Add(disabled);
                commonStates.States.Add(on);
                commonStates.States.Add(off);

                var groups = new VisualStateGroupList();
                groups.Add(commonStates);

                // Without this setter the state overrides would never apply, and only the base
                // colors would be used.
                style.Setters.Add(new Setter {
                    Property = VisualStateManager.VisualStateGroupsProperty,
                    Value = groups
                });
                return style;
            }
        }
    }
}
