/*
 * Builds Label and Button styles whose colors follow the app's light or dark theme. Each factory
 * adds setters whose colors come from ThemeResource, which pairs two keyed resources in an
 * AppThemeBinding. FindResource resolves every key, and the button styles also need "UiBtn" to
 * resolve.
 */
using System.Collections.Generic;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace __XamlGeneratedCode__ {
    public partial class __Type50D2D500E00ADA5C : global::Microsoft.Maui.Controls.ResourceDictionary
    {
        private sealed partial class ab
        {
            internal object cvw()
            {
                var style = new Style(typeof(Label));
                style.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 14.0 });
                style.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = ThemeResource("LpTextLight", "LpTextDark") });
                return style;
            }

            internal object cvx()
            {
                var style = new Style(typeof(Label));
                style.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 13.0 });
                style.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = ThemeResource("LpMutedLight", "LpMutedDark") });
                return style;
            }

            internal object cvy()
            {
                var style = new Style(typeof(Button));
                // BasedOn inherits UiBtn's setters; setters added here override any matching
                // property.
                style.BasedOn = (Style)FindResource("UiBtn");
                style.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Colors.Transparent });
                style.Setters.Add(new Setter { Property = Button.BorderColorProperty, Value = ThemeResource("LpBorderLight", "LpBorderDark") });
                style.Setters.Add(new Setter { Property = Button.TextColorProperty, Value = ThemeResource("LpTextLight", "LpTextDark") });
                return style;
            }

            internal object cvz()
            {
                var style = new Style(typeof(Button));
                style.BasedOn = (Style)FindResource("UiBtn");
                // Background takes the brush resource as found once, so unlike the colors it does
                // not switch with the theme.
                style.Setters.Add(new Setter { Property = VisualElement.BackgroundProperty, Value = FindResource("LpAccentBrush") });
                style.Setters.Add(new Setter { Property = Button.BorderColorProperty, Value = ThemeResource("LpAccentLight", "LpAccentDark") });
                style.Setters.Add(new Setter { Property = Button.TextColorProperty, Value = ThemeResource("LpOnAccentLight", "LpOnAccentDark") });
                return style;
            }

            /// <summary>
            /// Both keys are resolved when the binding is built, so a missing light or dark key
            /// throws even if that theme never shows.
            /// </summary>
            private AppThemeBinding ThemeResource(string lightKey, string darkKey)
            {
                var light = FindResource(lightKey);
                var dark = FindResource(darkKey);
                return new AppThemeBinding { Light = light, Dark = dark };
            }

            private object FindResource(string key)
            {
                // __root is searched first, so a key defined there wins over the same key in the
                // application's resources.
                if (__root != null && __root.TryGetValue(key, out var value))
                    return value;
                if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                    return value;
                // Reached when neither source holds the key or both are null; the exception aborts
                // building the requesting style.
                throw new KeyNotFoundException($"StaticResource not found for key {key}");
            }
        }
    }
}
