namespace __XamlGeneratedCode__ {
    using System.Reflection;
    using System.Xml;
    using Microsoft.Maui;
    using Microsoft.Maui.Controls;
    using Microsoft.Maui.Controls.Xaml;
    using Microsoft.Maui.Controls.Internals;
    using Microsoft.Maui.Controls.Shapes;
    using Microsoft.Maui.Controls.Compatibility;
    using Microsoft.Maui.Controls.Xaml.Diagnostics;
    using Microsoft.Maui.Controls.StyleSheets;
    using Microsoft.Maui.Layouts;
    using Microsoft.Maui.Graphics;
    using Microsoft.Maui.Graphics.Text;
    using Microsoft.Maui.Graphics.Converters;
    using Microsoft.Maui.Dispatching;
    using Microsoft.Maui.Primitives;
    using Microsoft.Maui.Devices.Sensors;
    using Microsoft.Maui.Storage;
    using Microsoft.UI.Xaml.Media;
    using Microsoft.UI.Xaml.Media.Animation;
    public partial class __Type50D2D500E00ADA5C : global::Microsoft.Maui.Controls.ResourceDictionary {
        private sealed partial class ab {
            private object ProvideThemeResource(string key, string themeProperty, object[] parentObjects, global::Microsoft.Maui.Controls.Internals.INameScope scope, int line) {
                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension extension = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension {
                    Key = key
                };
                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider serviceProvider = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider valueTarget = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(parentObjects, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty(themeProperty), new global::Microsoft.Maui.Controls.Internals.INameScope[2] {
                    scope,
                    iNameScope
                }, cro);
                serviceProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTarget);
                serviceProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTarget);
                serviceProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo)new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(line, 17)));
                return ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)extension).ProvideValue(serviceProvider);
            }

            private global::Microsoft.Maui.Controls.Setter CreateThemeSetter(global::Microsoft.Maui.Controls.Style style, global::Microsoft.Maui.Controls.BindableProperty property, string lightKey, string darkKey, int line) {
                global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension themeExtension = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
                global::Microsoft.Maui.Controls.Setter targetSetter = new global::Microsoft.Maui.Controls.Setter {
                    Property = property
                };
                global::Microsoft.Maui.Controls.Internals.INameScope scope = new global::Microsoft.Maui.Controls.Internals.NameScope();
                object light = ProvideThemeResource(lightKey, "Light", new object[4] {
                    themeExtension,
                    targetSetter,
                    style,
                    __root
                }, scope, line);
                themeExtension.Light = light;
                object dark = ProvideThemeResource(darkKey, "Dark", new object[4] {
                    themeExtension,
                    targetSetter,
                    style,
                    __root
                }, scope, line);
                themeExtension.Dark = dark;
                global::Microsoft.Maui.Controls.AppThemeBinding binding = new global::Microsoft.Maui.Controls.AppThemeBinding() {
                    Light = light,
                    Dark = dark
                };
                targetSetter.Value = binding;
                return new global::Microsoft.Maui.Controls.Setter() {
                    Property = property,
                    Value = binding
                };
            }

            internal object cyn() {
                global::Microsoft.Maui.Controls.Style style = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label));
                style.Setters.Add(CreateThemeSetter(style, global::Microsoft.Maui.Controls.Label.TextColorProperty, "LpMutedLight", "LpMutedDark", 2258));
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter() {
                    Property = global::Microsoft.Maui.Controls.Label.FontFamilyProperty,
                    Value = "InterRegular"
                });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter() {
                    Property = global::Microsoft.Maui.Controls.Label.FontSizeProperty,
                    Value = 12.0
                });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter() {
                    Property = global::Microsoft.Maui.Controls.Label.MaxLinesProperty,
                    Value = 1
                });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter() {
                    Property = global::Microsoft.Maui.Controls.Label.LineBreakModeProperty,
                    Value = global::Microsoft.Maui.LineBreakMode.TailTruncation
                });
                return style;
            }

            internal object cyo() {
                global::Microsoft.Maui.Controls.Style style = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label));
                style.Setters.Add(CreateThemeSetter(style, global::Microsoft.Maui.Controls.Label.TextColorProperty, "LpDangerTextLight", "LpDangerTextDark", 2275));
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter() {
                    Property = global::Microsoft.Maui.Controls.Label.FontFamilyProperty,
                    Value = "InterSemiBold"
                });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter() {
                    Property = global::Microsoft.Maui.Controls.Label.FontSizeProperty,
                    Value = 12.0
                });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter() {
                    Property = global::Microsoft.Maui.Controls.Label.MaxLinesProperty,
                    Value = 1
                });
                return style;
            }

            internal object cyq() {
                global::Microsoft.Maui.Controls.Style style = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label));
                style.Setters.Add(CreateThemeSetter(style, global::Microsoft.Maui.Controls.Label.TextColorProperty, "LpTextLight", "LpTextDark", 2292));
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter() {
                    Property = global::Microsoft.Maui.Controls.Label.FontFamilyProperty,
                    Value = "InterSemiBold"
                });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter() {
                    Property = global::Microsoft.Maui.Controls.Label.FontSizeProperty,
                    Value = 14.0
                });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter() {
                    Property = global::Microsoft.Maui.Controls.Label.MaxLinesProperty,
                    Value = 1
                });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter() {
                    Property = global::Microsoft.Maui.Controls.Label.LineBreakModeProperty,
                    Value = global::Microsoft.Maui.LineBreakMode.TailTruncation
                });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter() {
                    Property = global::Microsoft.Maui.Controls.View.VerticalOptionsProperty,
                    Value = global::Microsoft.Maui.Controls.LayoutOptions.Center
                });
                return style;
            }

            internal object cyr() {
                global::Microsoft.Maui.Controls.Style style = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label));
                style.Setters.Add(CreateThemeSetter(style, global::Microsoft.Maui.Controls.Label.TextColorProperty, "LpMutedLight", "LpMutedDark", 2302));
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter() {
                    Property = global::Microsoft.Maui.Controls.Label.FontFamilyProperty,
                    Value = "InterRegular"
                });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter() {
                    Property = global::Microsoft.Maui.Controls.Label.FontSizeProperty,
                    Value = 13.0
                });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter() {
                    Property = global::Microsoft.Maui.Controls.Label.MaxLinesProperty,
                    Value = 1
                });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter() {
                    Property = global::Microsoft.Maui.Controls.Label.LineBreakModeProperty,
                    Value = global::Microsoft.Maui.LineBreakMode.TailTruncation
                });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter() {
                    Property = global::Microsoft.Maui.Controls.View.VerticalOptionsProperty,
                    Value = global::Microsoft.Maui.Controls.LayoutOptions.Center
                });
                return style;
            }

            internal object cyt() {
                global::Microsoft.Maui.Controls.Style style = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Button));
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter {
                    Property = global::Microsoft.Maui.Controls.VisualElement.BackgroundColorProperty,
                    Value = global::Microsoft.Maui.Graphics.Colors.Transparent
                });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter {
                    Property = global::Microsoft.Maui.Controls.VisualElement.WidthRequestProperty,
                    Value = 36.0
                });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter {
                    Property = global::Microsoft.Maui.Controls.VisualElement.HeightRequestProperty,
                    Value = 36.0
                });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter {
                    Property = global::Microsoft.Maui.Controls.Button.PaddingProperty,
                    Value = new global::Microsoft.Maui.Thickness(0.0)
                });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter {
                    Property = global::Microsoft.Maui.Controls.View.HorizontalOptionsProperty,
                    Value = global::Microsoft.Maui.Controls.LayoutOptions.End
                });
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter {
                    Property = global::Microsoft.Maui.Controls.View.VerticalOptionsProperty,
                    Value = global::Microsoft.Maui.Controls.LayoutOptions.Center
                });
                style.Setters.Add(CreateThemeSetter(style, global::Microsoft.Maui.Controls.Button.TextColorProperty, "LpMutedLight", "LpMutedDark", 2333));
                return style;
            }
        }
    }
}
