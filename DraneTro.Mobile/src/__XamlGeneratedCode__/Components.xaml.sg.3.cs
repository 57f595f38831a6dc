/*
 * Builds MAUI Style objects for Label and TintedImage, with one factory method per style, inside a
 * nested helper of a ResourceDictionary subclass. Each method fills a Style's Setters with fixed
 * sizes and layout options. For color, each uses an AppThemeBinding whose Light and Dark values
 * are read from __root by paired string keys such as LpTextLight and LpTextDark. Those lookups
 * happen when a method runs, so the keys must be resolvable through __root before any of these
 * methods is called. Each call builds and returns a new Style, typed as object.
 */
namespace __XamlGeneratedCode__
{
    using global::Microsoft.Maui;
    using global::Microsoft.Maui.Controls;

    public partial class __Type50D2D500E00ADA5C: global::Microsoft.Maui.Controls.ResourceDictionary
    {
        private sealed partial class ab
        {
            /// <summary>
            /// Label style with font size 13.5, 4 units of bottom margin and a muted text color
            /// that depends on the theme. It is returned as object, so callers must cast it to
            /// Style to use it as one.
            /// </summary>
            internal object CreateMutedLabelStyle()
            {
                // The Style's target type is Label, so it matches Label elements. The object
                // initializer below adds each Setter to its Setters collection.
                var style = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label))
                {
                    // Thickness(0,0,0,4) lists left, top, right and bottom, so only the bottom
                    // edge gets 4 units of spacing.
                    Setters =
                    {
                        new global::Microsoft.Maui.Controls.Setter {Property = global::Microsoft.Maui.Controls.Label.FontSizeProperty, Value = 13.5},
                        new global::Microsoft.Maui.Controls.Setter {Property = global::Microsoft.Maui.Controls.View.MarginProperty, Value = new global::Microsoft.Maui.Thickness(0,0,0,4)},
                        new global::Microsoft.Maui.Controls.Setter {Property = global::Microsoft.Maui.Controls.Label.TextColorProperty,
                            Value = new global::Microsoft.Maui.Controls.AppThemeBinding
                            {
                                // AppThemeBinding resolves to Light or Dark according to the app's
                                // current theme and follows theme changes. Both values here are
                                // read from __root once, when this method builds the style.
                                Light = __root["LpMutedLight"],
                                Dark = __root["LpMutedDark"]
                            }},
                    }
                };
                // The method does not keep the style anywhere, so storing or sharing the returned
                // object is up to the caller.
                return style;
            }

            /// <summary>
            /// Same shape as the muted style, but with font size 13, vertical centering instead of
            /// a margin, and the LpTextLight/LpTextDark color pair.
            /// </summary>
            internal object CreateTextLabelStyle()
            {
                var style = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label))
                {
                    // The d suffix makes the boxed Value a double, matching the double type of
                    // FontSize and of the size requests used in the image styles below.
                    Setters =
                    {
                        new global::Microsoft.Maui.Controls.Setter {Property = global::Microsoft.Maui.Controls.Label.FontSizeProperty, Value = 13d},
                        new global::Microsoft.Maui.Controls.Setter {Property = global::Microsoft.Maui.Controls.View.VerticalOptionsProperty, Value = global::Microsoft.Maui.Controls.LayoutOptions.Center},
                        new global::Microsoft.Maui.Controls.Setter {Property = global::Microsoft.Maui.Controls.Label.TextColorProperty,
                            Value = new global::Microsoft.Maui.Controls.AppThemeBinding
                            {
                                Light = __root["LpTextLight"],
                                Dark = __root["LpTextDark"]
                            }},
                    }
                };
                return style;
            }

            /// <summary>
            /// The smallest label size here, 12. It is centered vertically and colored from the
            /// accent key pair.
            /// </summary>
            internal object CreateAccentLabelStyle()
            {
                var style = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label))
                {
                    Setters =
                    {
                        new global::Microsoft.Maui.Controls.Setter {Property = global::Microsoft.Maui.Controls.Label.FontSizeProperty, Value = 12d},
                        new global::Microsoft.Maui.Controls.Setter {Property = global::Microsoft.Maui.Controls.View.VerticalOptionsProperty, Value = global::Microsoft.Maui.Controls.LayoutOptions.Center},
                        new global::Microsoft.Maui.Controls.Setter {Property = global::Microsoft.Maui.Controls.Label.TextColorProperty,
                            Value = new global::Microsoft.Maui.Controls.AppThemeBinding
                            {
                                Light = __root["LpAccentLight"],
                                Dark = __root["LpAccentDark"]
                            }},
                    }
                };
                return style;
            }

            /// <summary>
            /// TintedImage style that shows close_icon.png at 10 by 10, centered on both axes.
            /// </summary>
            internal object CreateCloseIconStyle()
            {
                var style = new global::Microsoft.Maui.Controls.Style(typeof(global::DraneTro.Mobile.Controls.TintedImage.TintedImage))
                {
                    // InputTransparent set to true keeps the icon from taking touches, so a tap on
                    // it goes to the element underneath rather than to the image.
                    Setters =
                    {
                        new global::Microsoft.Maui.Controls.Setter {Property = global::Microsoft.Maui.Controls.Image.SourceProperty, Value = global::Microsoft.Maui.Controls.ImageSource.FromFile("close_icon.png")},
                        new global::Microsoft.Maui.Controls.Setter {Property = global::Microsoft.Maui.Controls.VisualElement.WidthRequestProperty, Value = 10d},
                        new global::Microsoft.Maui.Controls.Setter {Property = global::Microsoft.Maui.Controls.VisualElement.HeightRequestProperty, Value = 10d},
                        new global::Microsoft.Maui.Controls.Setter {Property = global::Microsoft.Maui.Controls.View.HorizontalOptionsProperty, Value = global::Microsoft.Maui.Controls.LayoutOptions.Center},
                        new global::Microsoft.Maui.Controls.Setter {Property = global::Microsoft.Maui.Controls.View.VerticalOptionsProperty, Value = global::Microsoft.Maui.Controls.LayoutOptions.Center},
                        new global::Microsoft.Maui.Controls.Setter {Property = global::Microsoft.Maui.Controls.VisualElement.InputTransparentProperty, Value = true},
                        new global::Microsoft.Maui.Controls.Setter {Property = global::DraneTro.Mobile.Controls.TintedImage.TintedImage.TintColorProperty,
                            Value = new global::Microsoft.Maui.Controls.AppThemeBinding
                            {
                                // The tint uses the same muted key pair as CreateMutedLabelStyle,
                                // so this icon matches muted label text in both themes.
                                Light = __root["LpMutedLight"],
                                Dark = __root["LpMutedDark"]
                            }},
                    }
                };
                return style;
            }

            /// <summary>
            /// Like the close icon, but it shows chevron_right_icon.png at 16 by 16. No
            /// HorizontalOptions setter is included, so horizontal placement is left to the
            /// element's own value or the layout's default.
            /// </summary>
            internal object CreateChevronIconStyle()
            {
                var style = new global::Microsoft.Maui.Controls.Style(typeof(global::DraneTro.Mobile.Controls.TintedImage.TintedImage))
                {
                    Setters =
                    {
                        new global::Microsoft.Maui.Controls.Setter {Property = global::Microsoft.Maui.Controls.Image.SourceProperty, Value = global::Microsoft.Maui.Controls.ImageSource.FromFile("chevron_right_icon.png")},
                        new global::Microsoft.Maui.Controls.Setter {Property = global::Microsoft.Maui.Controls.VisualElement.WidthRequestProperty, Value = 16d},
                        new global::Microsoft.Maui.Controls.Setter {Property = global::Microsoft.Maui.Controls.VisualElement.HeightRequestProperty, Value = 16d},
                        new global::Microsoft.Maui.Controls.Setter {Property = global::Microsoft.Maui.Controls.View.VerticalOptionsProperty, Value = global::Microsoft.Maui.Controls.LayoutOptions.Center},
                        new global::Microsoft.Maui.Controls.Setter {Property = global::Microsoft.Maui.Controls.VisualElement.InputTransparentProperty, Value = true},
                        new global::Microsoft.Maui.Controls.Setter {Property = global::DraneTro.Mobile.Controls.TintedImage.TintedImage.TintColorProperty,
                            Value = new global::Microsoft.Maui.Controls.AppThemeBinding
                            {
                                Light = __root["LpMutedLight"],
                                Dark = __root["LpMutedDark"]
                            }},
                    }
                };
                return style;
            }

            /// <summary>
            /// Label style at font size 14 with TailTruncation, which ends text that does not fit
            /// with an ellipsis instead of wrapping it onto more lines.
            /// </summary>
            internal object CreateTruncatedTextLabelStyle()
            {
                var style = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label))
                {
                    Setters =
                    {
                        new global::Microsoft.Maui.Controls.Setter {Property = global::Microsoft.Maui.Controls.Label.FontSizeProperty, Value = 14d},
                        new global::Microsoft.Maui.Controls.Setter {Property = global::Microsoft.Maui.Controls.View.VerticalOptionsProperty, Value = global::Microsoft.Maui.Controls.LayoutOptions.Center},
                        new global::Microsoft.Maui.Controls.Setter {Property = global::Microsoft.Maui.Controls.Label.LineBreakModeProperty, Value = global::Microsoft.Maui.LineBreakMode.TailTruncation},
                        new global::Microsoft.Maui.Controls.Setter {Property = global::Microsoft.Maui.Controls.Label.TextColorProperty,
                            Value = new global::Microsoft.Maui.Controls.AppThemeBinding
                            {
                                // It shares the text key pair with CreateTextLabelStyle, so
                                // truncated and plain text get the same color. Only size and
                                // line-break behavior differ between the two.
                                Light = __root["LpTextLight"],
                                Dark = __root["LpTextDark"]
                            }},
                    }
                };
                return style;
            }
        }
    }
}
