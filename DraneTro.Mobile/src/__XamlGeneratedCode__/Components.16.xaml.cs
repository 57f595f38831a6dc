/*
 * Builds the style objects for a resource dictionary. Three TintedImage status-icon styles share
 * one helper and differ only in icon file and color keys. Two Border styles extend OaIconBtn.
 * Every key is resolved through LookupResource, which checks __root first, then the current
 * application's resources, and throws KeyNotFoundException if neither has it. Theme colors are
 * wrapped in an AppThemeBinding, so both the light and dark values are resolved when the style is
 * built.
 */
using System.Collections.Generic;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using DraneTro.Mobile.Controls.TintedImage;

namespace __XamlGeneratedCode__ {
    public partial class __Type50D2D500E00ADA5C : ResourceDictionary {
        private sealed partial class ab {
            internal object cxw() {
                return CreateStatusIconStyle("circle_pause_icon.png", "LpVioletLight", "LpVioletDark");
            }

            internal object cxx() {
                return CreateStatusIconStyle("status_cancelled_icon.png", "LpDangerLight", "LpDangerDark");
            }

            internal object cxy() {
                return CreateStatusIconStyle("status_rejected_icon.png", "LpDangerLight", "LpDangerDark");
            }

            /// <summary>
            /// Outlined variant: a transparent fill with a one-unit stroke whose color follows the
            /// app theme.
            /// </summary>
            internal object cxz() {
                Style style = new Style(typeof(Border)) {
                    BasedOn = (Style)LookupResource("OaIconBtn")
                };
                style.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Colors.Transparent });
                style.Setters.Add(new Setter { Property = Border.StrokeThicknessProperty, Value = 1d });
                style.Setters.Add(new Setter { Property = Border.StrokeProperty, Value = CreateThemeValue("LpBorderLight", "LpBorderDark") });
                return style;
            }

            /// <summary>
            /// Filled variant: only the background changes, to the LpAccentBrush resource, and
            /// everything else comes from the base style.
            /// </summary>
            internal object cya() {
                Style style = new Style(typeof(Border)) {
                    BasedOn = (Style)LookupResource("OaIconBtn")
                };
                style.Setters.Add(new Setter { Property = VisualElement.BackgroundProperty, Value = LookupResource("LpAccentBrush") });
                return style;
            }

            /// <summary>
            /// BasedOn is resolved first, so a missing OiStatus key throws before any setter is
            /// added.
            /// </summary>
            private Style CreateStatusIconStyle(string iconFile, string lightColorKey, string darkColorKey) {
                Style style = new Style(typeof(TintedImage)) {
                    BasedOn = (Style)LookupResource("OiStatus")
                };
                style.Setters.Add(new Setter { Property = Image.SourceProperty, Value = ImageSource.FromFile(iconFile) });
                style.Setters.Add(new Setter { Property = TintedImage.TintColorProperty, Value = CreateThemeValue(lightColorKey, darkColorKey) });
                return style;
            }

            /// <summary>
            /// Both keys are looked up at once, so a missing key fails here rather than when the
            /// theme switches.
            /// </summary>
            private AppThemeBinding CreateThemeValue(string lightKey, string darkKey) {
                object light = LookupResource(lightKey);
                object dark = LookupResource(darkKey);
                return new AppThemeBinding { Light = light, Dark = dark };
            }

            private object LookupResource(string key) {
                if (__root.TryGetValue(key, out object value)) {
                    return value;
                }
                // The null-conditional with == true treats a missing Application.Current as a
                // miss, so the lookup falls through to the throw.
                if (Application.Current?.Resources.TryGetValue(key, out value) == true) {
                    return value;
                }
                throw new KeyNotFoundException($"StaticResource not found for key {key}");
            }
        }
    }
}
