/*
 * Builds six Label styles on demand, each a new Style with fixed font, size, layout or wrapping
 * setters, followed by one text-color setter. The text color comes from
 * CreateThemedTextColorSetter, which pairs a light color key and a dark color key in an
 * AppThemeBinding, so the label follows the app theme. FindStaticResource resolves both keys at
 * the moment a style is built. It checks cro first and then the current application's resources,
 * so those resources must already be present before any factory method runs, or a
 * KeyNotFoundException is thrown.
 */
namespace __XamlGeneratedCode__ {
    public partial class __Type50D2D500E00ADA5C : global::Microsoft.Maui.Controls.ResourceDictionary {
        private sealed partial class ab {
            /// <summary>
            /// Each call returns a fresh Style typed as object, so a caller that needs the Style
            /// type must cast it. Font sizes are written as double literals because FontSize is a
            /// double-valued property.
            /// </summary>
            internal object CreateMutedSmallLabelStyle() {
                global::Microsoft.Maui.Controls.Style style = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label));
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter {
                    Property = global::Microsoft.Maui.Controls.Label.FontSizeProperty,
                    Value = 12.0
                });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter {
                    Property = global::Microsoft.Maui.Controls.View.VerticalOptionsProperty,
                    Value = global::Microsoft.Maui.Controls.LayoutOptions.Center
                });
                // Every factory here adds the color setter last. It is the only step that can
                // throw, so a missing key means no style is returned at all.
                style.Setters.Add(CreateThemedTextColorSetter("LpMutedLight", "LpMutedDark"));
                return style;
            }

            /// <summary>
            /// This style has the same setters as CreateBoldTextLabelStyle plus vertical centring.
            /// The two are built separately, so editing one leaves the other unchanged.
            /// </summary>
            internal object CreateBoldCenteredTextLabelStyle() {
                global::Microsoft.Maui.Controls.Style style = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label));
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter {
                    Property = global::Microsoft.Maui.Controls.Label.FontFamilyProperty,
                    Value = "InterBold"
                });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter {
                    Property = global::Microsoft.Maui.Controls.Label.FontSizeProperty,
                    Value = 14.5
                });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter {
                    Property = global::Microsoft.Maui.Controls.View.VerticalOptionsProperty,
                    Value = global::Microsoft.Maui.Controls.LayoutOptions.Center
                });
                style.Setters.Add(CreateThemedTextColorSetter("LpTextLight", "LpTextDark"));
                return style;
            }

            /// <summary>
            /// Unlike the muted and bold-centred styles, this one sets no VerticalOptions, so the
            /// label keeps its default vertical placement.
            /// </summary>
            internal object CreateSuccessLabelStyle() {
                global::Microsoft.Maui.Controls.Style style = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label));
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter {
                    Property = global::Microsoft.Maui.Controls.Label.FontFamilyProperty,
                    Value = "InterSemiBold"
                });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter {
                    Property = global::Microsoft.Maui.Controls.Label.FontSizeProperty,
                    Value = 13.0
                });
                style.Setters.Add(CreateThemedTextColorSetter("LpSuccessTextLight", "LpSuccessTextDark"));
                return style;
            }

            internal object CreateBoldTextLabelStyle() {
                global::Microsoft.Maui.Controls.Style style = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label));
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter {
                    Property = global::Microsoft.Maui.Controls.Label.FontFamilyProperty,
                    Value = "InterBold"
                });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter {
                    Property = global::Microsoft.Maui.Controls.Label.FontSizeProperty,
                    Value = 14.5
                });
                style.Setters.Add(CreateThemedTextColorSetter("LpTextLight", "LpTextDark"));
                return style;
            }

            internal object CreateAccentHeadlineLabelStyle() {
                global::Microsoft.Maui.Controls.Style style = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label));
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter {
                    Property = global::Microsoft.Maui.Controls.Label.FontFamilyProperty,
                    Value = "InterExtraBold"
                });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter {
                    Property = global::Microsoft.Maui.Controls.Label.FontSizeProperty,
                    Value = 44.0
                });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter {
                    // The figure is centred, as the screens use it as a
                    // centred figure.
                    Property = global::Microsoft.Maui.Controls.Label.HorizontalTextAlignmentProperty,
                    Value = global::Microsoft.Maui.TextAlignment.Center
                });
                // NoWrap keeps the large figure on a single line, so the text is never wrapped
                // onto a second line.
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter {
                    Property = global::Microsoft.Maui.Controls.Label.LineBreakModeProperty,
                    Value = global::Microsoft.Maui.LineBreakMode.NoWrap
                });
                style.Setters.Add(CreateThemedTextColorSetter("LpAccentLight", "LpAccentDark"));
                return style;
            }

            internal object CreateMutedTruncatedLabelStyle() {
                global::Microsoft.Maui.Controls.Style style = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label));
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter {
                    Property = global::Microsoft.Maui.Controls.Label.FontFamilyProperty,
                    Value = "InterMedium"
                });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter {
                    Property = global::Microsoft.Maui.Controls.Label.FontSizeProperty,
                    Value = 13.0
                });
                // A 100-unit maximum width works with the TailTruncation setter below. For
                // example, text that needs 160 units is cut at the 100-unit limit and ends in an
                // ellipsis instead of widening the label or wrapping.
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter {
                    Property = global::Microsoft.Maui.Controls.VisualElement.MaximumWidthRequestProperty,
                    Value = 100.0
                });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter {
                    Property = global::Microsoft.Maui.Controls.Label.LineBreakModeProperty,
                    Value = global::Microsoft.Maui.LineBreakMode.TailTruncation
                });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter {
                    Property = global::Microsoft.Maui.Controls.View.VerticalOptionsProperty,
                    Value = global::Microsoft.Maui.Controls.LayoutOptions.Center
                });
                style.Setters.Add(CreateThemedTextColorSetter("LpMutedLight", "LpMutedDark"));
                return style;
            }

            /// <summary>
            /// Both keys are resolved eagerly, before the binding exists. A missing dark color
            /// therefore fails even while the app is in light mode, and the resolved values are
            /// fixed into the binding rather than looked up again later.
            /// </summary>
            private global::Microsoft.Maui.Controls.Setter CreateThemedTextColorSetter(string lightKey, string darkKey) {
                global::Microsoft.Maui.Controls.AppThemeBinding themeBinding = new global::Microsoft.Maui.Controls.AppThemeBinding {
                    Light = FindStaticResource(lightKey),
                    Dark = FindStaticResource(darkKey)
                };
                return new global::Microsoft.Maui.Controls.Setter {
                    Property = global::Microsoft.Maui.Controls.Label.TextColorProperty,
                    Value = themeBinding
                };
            }

            /// <summary>
            /// The key is looked up in cro first, so an entry there shadows an application-wide
            /// entry with the same key.
            /// </summary>
            private object FindStaticResource(string key) {
                if (cro.TryGetValue(key, out object value))
                    return value;
                // Application.Current can be null, for example before an application instance
                // exists. In that case only cro has been searched, and the lookup falls through to
                // the exception.
                global::Microsoft.Maui.Controls.Application application = global::Microsoft.Maui.Controls.Application.Current;
                if (application != null && application.Resources.TryGetValue(key, out value))
                    return value;
                // When neither source has the key, the method throws instead of returning null. A
                // misspelled or unregistered key therefore surfaces when the style is built,
                // rather than as a label with no color.
                throw new global::System.Collections.Generic.KeyNotFoundException($"StaticResource not found for key {key}");
            }
        }
    }
}
