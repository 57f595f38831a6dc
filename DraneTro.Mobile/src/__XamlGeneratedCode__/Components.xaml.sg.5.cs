/*
 * Builds three Label styles for a resource dictionary: a centered bold headline, an uppercase
 * caption, and an accent variant derived from the PayRemainingLabel style. Theme-dependent text
 * colors come from ThemeResource, which resolves a light key and a dark key through LookupResource
 * and wraps both values in an AppThemeBinding. LookupResource searches __root first, then the
 * current application's resources, and throws if neither holds the key. Every key a style refers
 * to must therefore be registered before that style is created.
 */
namespace __XamlGeneratedCode__ {
#pragma warning disable 1591
    #nullable disable
    using System.Collections.Generic;
    using Microsoft.Maui.Controls;
    using Microsoft.Maui.Controls.Xaml;
    #nullable disable
    [global::Microsoft.Maui.Controls.Xaml.XamlFilePathAttribute("Resources\\Styles\\Components.xaml")]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Maui.Controls.SourceGen", "1.0.0.0")]
    public partial class @__Type50D2D500E00ADA5C : global::Microsoft.Maui.Controls.ResourceDictionary {
        
        private sealed partial class ab
        {
            internal object CreateHeadlineLabelStyle()
            {
                var style = new Style(typeof(Label));
                style.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = "InterBold" });
                style.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 36d });
                // Negative spacing pulls the letters closer together at the large 36 font size.
                style.Setters.Add(new Setter { Property = Label.CharacterSpacingProperty, Value = -0.5 });
                style.Setters.Add(new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = global::Microsoft.Maui.TextAlignment.Center });
                // The two-value Thickness gives 0 on the left and right and 4 on the top and
                // bottom.
                style.Setters.Add(new Setter { Property = Label.PaddingProperty, Value = new global::Microsoft.Maui.Thickness(0d, 4d) });
                style.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = ThemeResource("LpTextLight", "LpTextDark") });
                return style;
            }

            internal object CreateCaptionLabelStyle()
            {
                var style = new Style(typeof(Label));
                style.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 12d });
                style.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = "InterSemiBold" });
                // Uppercasing changes only how the text is displayed; the label's Text value
                // itself is left unchanged.
                style.Setters.Add(new Setter { Property = Label.TextTransformProperty, Value = global::Microsoft.Maui.TextTransform.Uppercase });
                style.Setters.Add(new Setter { Property = Label.CharacterSpacingProperty, Value = 0.3 });
                style.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = ThemeResource("LpMutedLight", "LpMutedDark") });
                return style;
            }

            internal object CreatePayRemainingAccentLabelStyle()
            {
                var style = new Style(typeof(Label));
                // This throws KeyNotFoundException if PayRemainingLabel is not registered yet, and
                // InvalidCastException if that key holds something other than a Style. The setters
                // added below take precedence over the base style's font family and text color.
                style.BasedOn = (Style)LookupResource("PayRemainingLabel");
                style.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = "InterBold" });
                style.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = ThemeResource("LpAccentLight", "LpAccentDark") });
                return style;
            }

            /// <summary>
            /// Both keys are looked up right away, so a missing light or dark entry fails when the
            /// style is built rather than when the theme later switches.
            /// </summary>
            private AppThemeBinding ThemeResource(string lightKey, string darkKey)
            {
                var light = LookupResource(lightKey);
                var dark = LookupResource(darkKey);
                return new AppThemeBinding { Light = light, Dark = dark };
            }

            private object LookupResource(string key)
            {
                // A key found in __root shadows any application-level resource with the same name.
                if (__root != null && __root.TryGetValue(key, out var value))
                    return value;
                var appResources = Application.Current?.Resources;
                if (appResources != null && appResources.TryGetValue(key, out value))
                    return value;
                throw new KeyNotFoundException($"StaticResource not found for key {key}");
            }
        }
    }
}
