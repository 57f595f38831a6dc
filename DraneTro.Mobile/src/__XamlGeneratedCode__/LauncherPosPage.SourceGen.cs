/*
 * Builds MAUI Style objects for labels, a thin BoxView line and a button; each method returns its
 * own new Style as object so the caller can store it as a resource value. Colors and brushes are
 * looked up by key when a method runs: first in the __root dictionary, then in the current
 * Application's resources, and an unknown key throws. Theme-aware colors pair a light key with a
 * dark key in an AppThemeBinding, so MAUI picks the value for the active theme. cvk derives from
 * whatever "SettingsRowHint" resolves to, so that key must already be findable when cvk is called.
 */
namespace __XamlGeneratedCode__
{
    public partial class __Type50D2D500E00ADA5C : global::Microsoft.Maui.Controls.ResourceDictionary
    {
        private sealed partial class ab
        {
            /// <summary>
            /// Resolves a key once, at the moment of the call. The __root dictionary is searched
            /// before Application.Current.Resources, so a key in __root shadows an app-wide key of
            /// the same name. The setter receives the stored object itself, so replacing that
            /// dictionary entry later does not change styles already built.
            /// </summary>
            private object StaticResource(string key)
            {
                if (__root.TryGetValue(key, out var value))
                    return value;
                // When no application is current, only __root is consulted, and a miss there falls
                // through to the exception.
                var application = global::Microsoft.Maui.Controls.Application.Current;
                if (application != null && application.Resources.TryGetValue(key, out value))
                    return value;
                // A missing key fails with a KeyNotFoundException naming the key rather than
                // yielding null, so a mistyped key surfaces as soon as the style is built.
                throw new global::System.Collections.Generic.KeyNotFoundException($"StaticResource not found for key {key}");
            }

            /// <summary>
            /// Both keys are resolved up front, so each must exist even if the app only ever shows
            /// one theme. For example, with LpMutedLight present but LpMutedDark missing, this
            /// throws even though light mode would never use the dark value. The AppThemeBinding
            /// holds both resolved values and lets MAUI choose one by theme.
            /// </summary>
            private global::Microsoft.Maui.Controls.AppThemeBinding ThemeResource(string lightKey, string darkKey)
            {
                var light = StaticResource(lightKey);
                var dark = StaticResource(darkKey);
                return new global::Microsoft.Maui.Controls.AppThemeBinding
                {
                    Light = light,
                    Dark = dark,
                };
            }

            /// <summary>
            /// Label style: muted theme color, InterRegular at size 13, text aligned to the start
            /// edge (left in left-to-right layouts).
            /// </summary>
            internal object cvj()
            {
                global::Microsoft.Maui.Controls.Style style = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label));
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter
                {
                    Property = global::Microsoft.Maui.Controls.Label.TextColorProperty,
                    Value = ThemeResource("LpMutedLight", "LpMutedDark"),
                });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter
                {
                    Property = global::Microsoft.Maui.Controls.Label.FontFamilyProperty,
                    Value = "InterRegular",
                });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter
                {
                    Property = global::Microsoft.Maui.Controls.Label.FontSizeProperty,
                    Value = 13D,
                });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter
                {
                    Property = global::Microsoft.Maui.Controls.Label.HorizontalTextAlignmentProperty,
                    Value = global::Microsoft.Maui.TextAlignment.Start,
                });
                return style;
            }

            /// <summary>
            /// Label style layered over the SettingsRowHint style. Setters here override matching
            /// inherited ones, so alignment becomes End, and whatever else the base sets is kept.
            /// </summary>
            internal object cvk()
            {
                global::Microsoft.Maui.Controls.Style style = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label));
                // The cast requires the SettingsRowHint entry to be a Style; any other type throws
                // InvalidCastException, and a missing key throws from StaticResource.
                style.BasedOn = (global::Microsoft.Maui.Controls.Style)StaticResource("SettingsRowHint");
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter
                {
                    Property = global::Microsoft.Maui.Controls.Label.HorizontalTextAlignmentProperty,
                    Value = global::Microsoft.Maui.TextAlignment.End,
                });
                // TailTruncation keeps the end-aligned text on one line and cuts overflow at its
                // end with an ellipsis.
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter
                {
                    Property = global::Microsoft.Maui.Controls.Label.LineBreakModeProperty,
                    Value = global::Microsoft.Maui.LineBreakMode.TailTruncation,
                });
                return style;
            }

            internal object cvl()
            {
                global::Microsoft.Maui.Controls.Style style = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.BoxView));
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter
                {
                    Property = global::Microsoft.Maui.Controls.VisualElement.HeightRequestProperty,
                    Value = 1D,
                });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter
                {
                    // Thickness(16, 0) means 16 on the left and right and 0 on the top and bottom,
                    // so the line stops 16 units short of each side.
                    Property = global::Microsoft.Maui.Controls.View.MarginProperty,
                    Value = new global::Microsoft.Maui.Thickness(16, 0),
                });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter
                {
                    Property = global::Microsoft.Maui.Controls.BoxView.ColorProperty,
                    Value = ThemeResource("LpBorderLight", "LpBorderDark"),
                });
                return style;
            }

            /// <summary>
            /// Button style: background brush, 1.5-unit themed border, corners rounded by 8,
            /// padding of 12 horizontally and 6 vertically, at least 36 high and at most 220 wide,
            /// InterMedium at 13, centered vertically in its slot.
            /// </summary>
            internal object cvm()
            {
                global::Microsoft.Maui.Controls.Style style = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Button));
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter
                {
                    // Unlike the colors, the background is a single resource rather than a light
                    // and dark pair, so this setter does not switch values with the theme.
                    Property = global::Microsoft.Maui.Controls.VisualElement.BackgroundProperty,
                    Value = StaticResource("LpHoverBgBrush"),
                });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter
                {
                    Property = global::Microsoft.Maui.Controls.Button.BorderColorProperty,
                    Value = ThemeResource("LpBorderLight", "LpBorderDark"),
                });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter
                {
                    Property = global::Microsoft.Maui.Controls.Button.BorderWidthProperty,
                    Value = 1.5D,
                });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter
                {
                    // Button's CornerRadius property is an int, so the value is written as the
                    // integer 8 rather than as a double.
                    Property = global::Microsoft.Maui.Controls.Button.CornerRadiusProperty,
                    Value = 8,
                });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter
                {
                    Property = global::Microsoft.Maui.Controls.Button.PaddingProperty,
                    Value = new global::Microsoft.Maui.Thickness(12, 6),
                });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter
                {
                    Property = global::Microsoft.Maui.Controls.VisualElement.MinimumHeightRequestProperty,
                    Value = 36D,
                });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter
                {
                    // With the width capped at 220, text that no longer fits is cut at the tail by
                    // the LineBreakMode setter below instead of widening the button.
                    Property = global::Microsoft.Maui.Controls.VisualElement.MaximumWidthRequestProperty,
                    Value = 220D,
                });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter
                {
                    Property = global::Microsoft.Maui.Controls.Button.FontFamilyProperty,
                    Value = "InterMedium",
                });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter
                {
                    Property = global::Microsoft.Maui.Controls.Button.FontSizeProperty,
                    Value = 13D,
                });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter
                {
                    Property = global::Microsoft.Maui.Controls.Button.LineBreakModeProperty,
                    Value = global::Microsoft.Maui.LineBreakMode.TailTruncation,
                });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter
                {
                    Property = global::Microsoft.Maui.Controls.Button.TextColorProperty,
                    Value = ThemeResource("LpTextLight", "LpTextDark"),
                });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter
                {
                    Property = global::Microsoft.Maui.Controls.View.VerticalOptionsProperty,
                    Value = global::Microsoft.Maui.Controls.LayoutOptions.Center,
                });
                return style;
            }

            /// <summary>
            /// Label style with the same muted color, font and size as cvj but centered text. The
            /// different setter order has no effect here, because each setter targets a different
            /// property.
            /// </summary>
            internal object cvo()
            {
                global::Microsoft.Maui.Controls.Style style = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label));
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter
                {
                    Property = global::Microsoft.Maui.Controls.Label.FontFamilyProperty,
                    Value = "InterRegular",
                });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter
                {
                    Property = global::Microsoft.Maui.Controls.Label.FontSizeProperty,
                    Value = 13D,
                });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter
                {
                    Property = global::Microsoft.Maui.Controls.Label.TextColorProperty,
                    Value = ThemeResource("LpMutedLight", "LpMutedDark"),
                });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter
                {
                    Property = global::Microsoft.Maui.Controls.Label.HorizontalTextAlignmentProperty,
                    Value = global::Microsoft.Maui.TextAlignment.Center,
                });
                return style;
            }
        }
    }
}
