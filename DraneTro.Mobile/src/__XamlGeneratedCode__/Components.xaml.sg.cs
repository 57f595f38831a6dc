/*
 * Builds four .NET MAUI styles, one for Button and three for Label, as fresh Style objects filled
 * with fixed setters. Each style also gets a text color from an AppThemeBinding. The binding's
 * light and dark values are resolved once, when the style is built, through LookupThemeResource.
 * That lookup reads __root first, then the current application's resources. So every color key
 * must already be present in one of those dictionaries before any Create method runs, or that
 * method throws and no style is returned.
 */
namespace __XamlGeneratedCode__
{
    public partial class __Type50D2D500E00ADA5C : global::Microsoft.Maui.Controls.ResourceDictionary
    {
        private sealed partial class ab
        {
            private object LookupThemeResource(string key)
            {
                // __root is checked first, so an entry there wins over an application-level entry
                // with the same key.
                if (__root.TryGetValue(key, out object value))
                    return value;
                global::Microsoft.Maui.Controls.Application application = global::Microsoft.Maui.Controls.Application.Current;
                // The null check lets the lookup run when no application is current. In that case
                // it skips straight to the exception instead of failing on a null reference.
                if (application != null && application.Resources.TryGetValue(key, out value))
                    return value;
                // Reaching here means neither dictionary has the key. The thrown exception's
                // message is the key itself, which names the missing resource.
                throw new global::System.Collections.Generic.KeyNotFoundException(key);
            }

            /// <summary>
            /// Each call returns a new Style for Button, typed as object. The result is a
            /// transparent, square-cornered button with no padding and a 32 by 32 size request.
            /// Setter values are boxed objects, so the literals carry their exact types. For
            /// example, 32d is a double, and the padding is a Thickness of 0 on all four sides.
            /// </summary>
            internal object CreateIconButtonStyle()
            {
                global::Microsoft.Maui.Controls.Style style = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Button));
                global::Microsoft.Maui.Controls.Setter background = new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.VisualElement.BackgroundColorProperty, Value = global::Microsoft.Maui.Graphics.Colors.Transparent };
                style.Setters.Add(background);
                global::Microsoft.Maui.Controls.Setter cornerRadius = new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.Button.CornerRadiusProperty, Value = 0 };
                style.Setters.Add(cornerRadius);
                global::Microsoft.Maui.Controls.Setter padding = new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.Button.PaddingProperty, Value = new global::Microsoft.Maui.Thickness(0d) };
                style.Setters.Add(padding);
                global::Microsoft.Maui.Controls.Setter width = new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.VisualElement.WidthRequestProperty, Value = 32d };
                style.Setters.Add(width);
                global::Microsoft.Maui.Controls.Setter height = new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.VisualElement.HeightRequestProperty, Value = 32d };
                style.Setters.Add(height);
                // Both keys are looked up right away, not when the theme changes. So the light and
                // dark entries must both resolve even if the app only ever shows one theme.
                global::Microsoft.Maui.Controls.AppThemeBinding textColor = new global::Microsoft.Maui.Controls.AppThemeBinding { Light = LookupThemeResource("LpMutedLight"), Dark = LookupThemeResource("LpMutedDark") };
                global::Microsoft.Maui.Controls.Setter text = new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.Button.TextColorProperty, Value = textColor };
                style.Setters.Add(text);
                return style;
            }

            /// <summary>
            /// Label style with a named font family at size 12.5, 0.6 extra character spacing, and
            /// muted theme colors.
            /// </summary>
            internal object CreateSectionHeaderLabelStyle()
            {
                global::Microsoft.Maui.Controls.Style style = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label));
                global::Microsoft.Maui.Controls.Setter fontFamily = new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.Label.FontFamilyProperty, Value = "InterSemiBold" };
                style.Setters.Add(fontFamily);
                global::Microsoft.Maui.Controls.Setter fontSize = new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.Label.FontSizeProperty, Value = 12.5d };
                style.Setters.Add(fontSize);
                global::Microsoft.Maui.Controls.Setter characterSpacing = new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.Label.CharacterSpacingProperty, Value = 0.6d };
                style.Setters.Add(characterSpacing);
                // Uppercase changes only how the text is rendered. The Label's Text value stays as
                // it was set.
                global::Microsoft.Maui.Controls.Setter textTransform = new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.Label.TextTransformProperty, Value = global::Microsoft.Maui.TextTransform.Uppercase };
                style.Setters.Add(textTransform);
                global::Microsoft.Maui.Controls.AppThemeBinding textColor = new global::Microsoft.Maui.Controls.AppThemeBinding { Light = LookupThemeResource("LpMutedLight"), Dark = LookupThemeResource("LpMutedDark") };
                global::Microsoft.Maui.Controls.Setter text = new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.Label.TextColorProperty, Value = textColor };
                style.Setters.Add(text);
                return style;
            }

            /// <summary>
            /// Label style at size 18 that uses the LpTextLight and LpTextDark keys. The other
            /// three styles use the muted pair instead.
            /// </summary>
            internal object CreateTitleLabelStyle()
            {
                global::Microsoft.Maui.Controls.Style style = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label));
                global::Microsoft.Maui.Controls.Setter fontFamily = new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.Label.FontFamilyProperty, Value = "InterSemiBold" };
                style.Setters.Add(fontFamily);
                global::Microsoft.Maui.Controls.Setter fontSize = new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.Label.FontSizeProperty, Value = 18d };
                style.Setters.Add(fontSize);
                // MaxLines of 1 together with TailTruncation keeps the title on a single line.
                // Text that does not fit is cut at the end and marked with an ellipsis, instead of
                // wrapping.
                global::Microsoft.Maui.Controls.Setter maxLines = new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.Label.MaxLinesProperty, Value = 1 };
                style.Setters.Add(maxLines);
                global::Microsoft.Maui.Controls.Setter lineBreakMode = new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.Label.LineBreakModeProperty, Value = global::Microsoft.Maui.LineBreakMode.TailTruncation };
                style.Setters.Add(lineBreakMode);
                global::Microsoft.Maui.Controls.AppThemeBinding textColor = new global::Microsoft.Maui.Controls.AppThemeBinding { Light = LookupThemeResource("LpTextLight"), Dark = LookupThemeResource("LpTextDark") };
                global::Microsoft.Maui.Controls.Setter text = new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.Label.TextColorProperty, Value = textColor };
                style.Setters.Add(text);
                return style;
            }

            /// <summary>
            /// Unlike the other two Label styles, this one sets no font family. The label therefore
            /// keeps whatever font family would otherwise apply to it.
            /// </summary>
            internal object CreateCaptionLabelStyle()
            {
                global::Microsoft.Maui.Controls.Style style = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label));
                // 12d is one half point smaller than the section header's 12.5.
                global::Microsoft.Maui.Controls.Setter fontSize = new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.Label.FontSizeProperty, Value = 12d };
                style.Setters.Add(fontSize);
                global::Microsoft.Maui.Controls.Setter maxLines = new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.Label.MaxLinesProperty, Value = 1 };
                style.Setters.Add(maxLines);
                global::Microsoft.Maui.Controls.Setter lineBreakMode = new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.Label.LineBreakModeProperty, Value = global::Microsoft.Maui.LineBreakMode.TailTruncation };
                style.Setters.Add(lineBreakMode);
                // This reuses the muted color keys from the icon button and section header styles.
                // Changing those two resources recolors all three styles the next time they are
                // built.
                global::Microsoft.Maui.Controls.AppThemeBinding textColor = new global::Microsoft.Maui.Controls.AppThemeBinding { Light = LookupThemeResource("LpMutedLight"), Dark = LookupThemeResource("LpMutedDark") };
                global::Microsoft.Maui.Controls.Setter text = new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.Label.TextColorProperty, Value = textColor };
                style.Setters.Add(text);
                return style;
            }
        }
    }
}
