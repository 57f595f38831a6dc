#pragma warning disable

namespace __XamlGeneratedCode__
{
    public partial class __Type50D2D500E00ADA5C : Microsoft.Maui.Controls.ResourceDictionary
    {
        private sealed partial class ab {
           
            /// <summary>
            /// Returns a new TintedImage style that shows close_icon.png at 18 by 18, aligned to
            /// the end horizontally and centered vertically, with a right margin of 9 and touch
            /// input passed through. The tint comes from LpMutedLight or LpMutedDark, depending on
            /// the active app theme. The fixed setters are added first, then the two color lookups
            /// run, and only after both finish is the themed tint setter built and added.
            /// </summary>
            internal object cyu()
            {
                // Two separate StaticResourceExtension instances are needed because each holds one
                // Key; the first resolves the light-theme color and the second the dark-theme
                // color.
                Microsoft.Maui.Controls.Xaml.StaticResourceExtension
                __ext1 = new
                              Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                Microsoft.Maui.Controls.Xaml.StaticResourceExtension
                __ext2 = new
                              Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                // This extension only collects the two resolved values in its Light and Dark
                // properties until the AppThemeBinding below is built from them.
                Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension
                __ext3 = new
                              Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
                // This setter appears in the target chain that both lookups report, and its
                // Property and Value are filled in around those lookups.
                Microsoft.Maui.Controls.Setter
                __val4 = new
                              Microsoft.Maui.Controls.Setter();
                // Passing the TintedImage type fixes the style's TargetType, so MAUI rejects
                // applying this style to an element whose type is not TintedImage or derived from
                // it.
                Microsoft.Maui.Controls.Style
                __val1 = new
                              Microsoft.Maui.Controls.Style(typeof(global::DraneTro.Mobile.Controls.TintedImage.TintedImage));
                // Of these scopes, iNameScope9 is the one paired with iNameScope in the scope
                // arrays given to both color lookups.
                global::Microsoft.Maui.Controls.Internals.INameScope iNameScope1 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                global::Microsoft.Maui.Controls.Internals.INameScope iNameScope2 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                global::Microsoft.Maui.Controls.Internals.INameScope iNameScope3 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                global::Microsoft.Maui.Controls.Internals.INameScope iNameScope4 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                global::Microsoft.Maui.Controls.Internals.INameScope iNameScope5 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                global::Microsoft.Maui.Controls.Internals.INameScope iNameScope6 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                global::Microsoft.Maui.Controls.Internals.INameScope iNameScope7 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                global::Microsoft.Maui.Controls.Internals.INameScope iNameScope8 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                global::Microsoft.Maui.Controls.Internals.INameScope iNameScope9 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                // ImageSource.FromFile creates a file image source from the name; because that one
                // instance is the setter's value, every element this Style is applied to shares
                // it.
                Microsoft.Maui.Controls.Setter
                __val5 = new
                Microsoft.Maui.Controls.Setter {Property = Microsoft.Maui.Controls.Image.SourceProperty, Value = global::Microsoft.Maui.Controls.ImageSource.FromFile("close_icon.png")}
                ;
                // Each setter in this method targets a different property, so the order in which
                // they are added does not change the styled result.
                __val1.Setters.Add(__val5);
                // The d suffix makes the boxed value a double, matching the double type of
                // WidthRequest and HeightRequest; a plain 18 would box as an int.
                Microsoft.Maui.Controls.Setter
                __val6 = new
                Microsoft.Maui.Controls.Setter {Property = Microsoft.Maui.Controls.VisualElement.WidthRequestProperty, Value = 18d}
                ;
                __val1.Setters.Add(__val6);
                Microsoft.Maui.Controls.Setter
                __val7 = new
                Microsoft.Maui.Controls.Setter {Property = Microsoft.Maui.Controls.VisualElement.HeightRequestProperty, Value = 18d}
                ;
                __val1.Setters.Add(__val7);
                // LayoutOptions.End places the icon at the trailing edge of the space its parent
                // gives it, while Center below centers it vertically.
                Microsoft.Maui.Controls.Setter
                __val8 = new
                Microsoft.Maui.Controls.Setter {Property = Microsoft.Maui.Controls.View.HorizontalOptionsProperty, Value = Microsoft.Maui.Controls.LayoutOptions.End}
                ;
                __val1.Setters.Add(__val8);
                Microsoft.Maui.Controls.Setter
                __val9 = new
                Microsoft.Maui.Controls.Setter {Property = Microsoft.Maui.Controls.View.VerticalOptionsProperty, Value = Microsoft.Maui.Controls.LayoutOptions.Center}
                ;
                __val1.Setters.Add(__val9);
                // Thickness takes left, top, right, bottom, so (0, 0, 9, 0) adds 9 units only on
                // the right, keeping the icon off the trailing edge.
                Microsoft.Maui.Controls.Setter
                __val10 = new
                Microsoft.Maui.Controls.Setter {Property = Microsoft.Maui.Controls.View.MarginProperty, Value = new global::Microsoft.Maui.Thickness(0, 0, 9, 0)}
                ;
                __val1.Setters.Add(__val10);
                // With InputTransparent set, taps on the icon go to the elements beneath it, so
                // the icon itself never handles touches.
                Microsoft.Maui.Controls.Setter
                __val11 = new
                Microsoft.Maui.Controls.Setter {Property = Microsoft.Maui.Controls.VisualElement.InputTransparentProperty, Value = true}
                ;
                __val1.Setters.Add(__val11);
                // The themed value built below is meant for the tint property, not for the image
                // source or sizes set above.
                __val4.Property = global::DraneTro.Mobile.Controls.TintedImage.TintedImage.TintColorProperty;
                // StaticResourceExtension.ProvideValue throws when the key cannot be resolved, so
                // LpMutedLight must be defined before this method runs.
                __ext1.Key = "LpMutedLight";
                // A separate provider is built for each lookup so that each can report its own
                // target property, Light here and Dark later.
                Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider
                __svp1 = new
                                    Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(
                                                        cro);
                // The chain lists the extension, the setter, the style and __root in that order,
                // and the target property is AppThemeBindingExtension.Light, fetched by reflection
                // from its name.
                Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider
                __vtp5 = new Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{
                __ext3, __val4, __val1, __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {iNameScope9, iNameScope}, cro);
                // The same SimpleValueTargetProvider is registered under both IReferenceProvider
                // and IProvideValueTarget, so either service request yields the same object chain
                // and scopes.
                __svp1.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider),
                __vtp5);
                __svp1.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget),
                __vtp5);
                // The line-info provider gives the extension a fixed source position it can cite
                // if the lookup fails; both lookups in this method report the same position.
                __svp1.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider),
                new Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2345, 38)));
                // A static lookup captures the resource's value now; replacing the resource under
                // this key later does not change the value held by this style.
                __ext3.Light = __ext1.ProvideValue((System.IServiceProvider
                )__svp1);
                // The dark lookup repeats the light steps with its own provider; only the key and
                // the target property, Dark instead of Light, differ.
                __ext2.Key = "LpMutedDark";
                Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider
                __svp2 = new
                                    Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(
                                                        cro);
                Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider
                __vtp6 = new Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{
                __ext3, __val4, __val1, __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {iNameScope9, iNameScope}, cro);
                __svp2.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider),
                __vtp6);
                __svp2.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget),
                __vtp6);
                __svp2.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider),
                new Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2345, 38)));
                __ext3.Dark = __ext2.ProvideValue((System.IServiceProvider
                )__svp2);
                // AppThemeBinding yields Light or Dark according to the current app theme and
                // updates the bound property when the theme changes; it copies both values, so it
                // must come after both lookups. In dark theme, for example, TintColor takes the
                // value stored under LpMutedDark.
                Microsoft.Maui.Controls.AppThemeBinding
                __expr1 = new global::Microsoft.Maui.Controls.AppThemeBinding {Light = __ext3.Light, Dark = __ext3.Dark}
                ;
                __val4.Value = __expr1;
                // This setter carries the themed tint into the style; its Value is the same
                // AppThemeBinding instance assigned to the earlier setter.
                Microsoft.Maui.Controls.Setter
                __val12 = new
                Microsoft.Maui.Controls.Setter {Property = global::DraneTro.Mobile.Controls.TintedImage.TintedImage.TintColorProperty, Value = __expr1}
                ;
                __val1.Setters.Add(__val12);

                // Each call builds a new Style, new setters and a new AppThemeBinding, so styles
                // returned by two calls are distinct objects.
                return __val1;
            }

            /// <summary>
            /// Returns a new Label style for single-line body text: InterMedium at 14, vertically
            /// centered, truncated at the end, with text color from LpTextLight or LpTextDark
            /// depending on the app theme. The color lookups follow the same sequence as in cyu,
            /// targeting Label.TextColorProperty instead of a tint.
            /// </summary>
            internal object cyy()
            {
                Microsoft.Maui.Controls.Xaml.StaticResourceExtension
                __ext1 = new
                              Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                Microsoft.Maui.Controls.Xaml.StaticResourceExtension
                __ext2 = new
                              Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension
                __ext3 = new
                              Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
                Microsoft.Maui.Controls.Setter
                __val4 = new
                              Microsoft.Maui.Controls.Setter();
                // The style's TargetType is Label, so applying it to an element that is not a
                // Label or derived from Label is rejected.
                Microsoft.Maui.Controls.Style
                __val1 = new
                              Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label));
                // Of these scopes, iNameScope6 is the one paired with iNameScope in both lookups'
                // scope arrays.
                global::Microsoft.Maui.Controls.Internals.INameScope iNameScope1 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                global::Microsoft.Maui.Controls.Internals.INameScope iNameScope2 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                global::Microsoft.Maui.Controls.Internals.INameScope iNameScope3 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                global::Microsoft.Maui.Controls.Internals.INameScope iNameScope4 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                global::Microsoft.Maui.Controls.Internals.INameScope iNameScope5 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                global::Microsoft.Maui.Controls.Internals.INameScope iNameScope6 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                // The family string is a font alias, matched against the fonts the app registers;
                // a name that matches none does not select the intended face.
                Microsoft.Maui.Controls.Setter
                __val5 = new
                Microsoft.Maui.Controls.Setter {Property = Microsoft.Maui.Controls.Label.FontFamilyProperty, Value = "InterMedium"}
                ;
                __val1.Setters.Add(__val5);
                // As with the image sizes, the d suffix keeps the boxed font size a double to
                // match FontSizeProperty.
                Microsoft.Maui.Controls.Setter
                __val6 = new
                Microsoft.Maui.Controls.Setter {Property = Microsoft.Maui.Controls.Label.FontSizeProperty, Value = 14d}
                ;
                __val1.Setters.Add(__val6);
                Microsoft.Maui.Controls.Setter
                __val7 = new
                Microsoft.Maui.Controls.Setter {Property = Microsoft.Maui.Controls.View.VerticalOptionsProperty, Value = Microsoft.Maui.Controls.LayoutOptions.Center}
                ;
                __val1.Setters.Add(__val7);
                // TailTruncation keeps the text on one line and cuts its end with an ellipsis when
                // it is wider than the label, so a long title may show only its first words
                // followed by the ellipsis.
                Microsoft.Maui.Controls.Setter
                __val8 = new
                Microsoft.Maui.Controls.Setter {Property = Microsoft.Maui.Controls.Label.LineBreakModeProperty, Value = global::Microsoft.Maui.LineBreakMode.TailTruncation}
                ;
                __val1.Setters.Add(__val8);
                // Text color is the only property in this style whose value depends on the theme.
                __val4.Property = Microsoft.Maui.Controls.Label.TextColorProperty;
                // The light-theme key; a missing key makes ProvideValue throw while this style is
                // being built.
                __ext1.Key = "LpTextLight";
                Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider
                __svp1 = new
                                    Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(
                                                        cro);
                // The chain again lists the extension, the setter, the style and __root, with
                // AppThemeBindingExtension.Light as the target property.
                Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider
                __vtp5 = new Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{
                __ext3, __val4, __val1, __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {iNameScope6, iNameScope}, cro);
                __svp1.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider),
                __vtp5);
                __svp1.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget),
                __vtp5);
                // Both lookups in this method share this source position for their error reports.
                __svp1.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider),
                new Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2389, 17)));
                __ext3.Light = __ext1.ProvideValue((System.IServiceProvider
                )__svp1);
                // Dark lookup for the text color, made with its own provider so that it reports
                // Dark as its target property.
                __ext2.Key = "LpTextDark";
                Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider
                __svp2 = new
                                    Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(
                                                        cro);
                Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider
                __vtp6 = new Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{
                __ext3, __val4, __val1, __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {iNameScope6, iNameScope}, cro);
                __svp2.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider),
                __vtp6);
                __svp2.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget),
                __vtp6);
                __svp2.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider),
                new Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2389, 17)));
                __ext3.Dark = __ext2.ProvideValue((System.IServiceProvider
                )__svp2);
                // Built only after both lookups, so it holds both resolved colors; in light theme
                // a label using this style shows the LpTextLight value.
                Microsoft.Maui.Controls.AppThemeBinding
                __expr1 = new global::Microsoft.Maui.Controls.AppThemeBinding {Light = __ext3.Light, Dark = __ext3.Dark}
                ;
                __val4.Value = __expr1;
                // This setter puts the themed text color into the style, reusing the same
                // AppThemeBinding object.
                Microsoft.Maui.Controls.Setter
                __val9 = new
                Microsoft.Maui.Controls.Setter {Property = Microsoft.Maui.Controls.Label.TextColorProperty, Value = __expr1}
                ;
                __val1.Setters.Add(__val9);

                // A new Style is built on every call.
                return __val1;
            }

            /// <summary>
            /// Returns a new Label style for emphasized text: InterBold at 14, vertically centered,
            /// colored from LpAccentLight or LpAccentDark by app theme. Unlike cyy it sets no
            /// LineBreakMode, so a label using it keeps Label's default of word wrapping unless
            /// something else sets that mode.
            /// </summary>
            internal object cyz()
            {
                Microsoft.Maui.Controls.Xaml.StaticResourceExtension
                __ext1 = new
                              Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                Microsoft.Maui.Controls.Xaml.StaticResourceExtension
                __ext2 = new
                              Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension
                __ext3 = new
                              Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
                Microsoft.Maui.Controls.Setter
                __val4 = new
                              Microsoft.Maui.Controls.Setter();
                // TargetType Label, the same as cyy, so this style and that one can apply to the
                // same kind of element.
                Microsoft.Maui.Controls.Style
                __val1 = new
                              Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label));
                // iNameScope5 is the scope from this set that the two lookups pair with
                // iNameScope.
                global::Microsoft.Maui.Controls.Internals.INameScope iNameScope1 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                global::Microsoft.Maui.Controls.Internals.INameScope iNameScope2 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                global::Microsoft.Maui.Controls.Internals.INameScope iNameScope3 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                global::Microsoft.Maui.Controls.Internals.INameScope iNameScope4 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                global::Microsoft.Maui.Controls.Internals.INameScope iNameScope5 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                // A bold face of the same family cyy uses, at the same size of 14, so the two
                // styles differ mainly in weight and color.
                Microsoft.Maui.Controls.Setter
                __val5 = new
                Microsoft.Maui.Controls.Setter {Property = Microsoft.Maui.Controls.Label.FontFamilyProperty, Value = "InterBold"}
                ;
                __val1.Setters.Add(__val5);
                Microsoft.Maui.Controls.Setter
                __val6 = new
                Microsoft.Maui.Controls.Setter {Property = Microsoft.Maui.Controls.Label.FontSizeProperty, Value = 14d}
                ;
                __val1.Setters.Add(__val6);
                Microsoft.Maui.Controls.Setter
                __val7 = new
                Microsoft.Maui.Controls.Setter {Property = Microsoft.Maui.Controls.View.VerticalOptionsProperty, Value = Microsoft.Maui.Controls.LayoutOptions.Center}
                ;
                __val1.Setters.Add(__val7);
                // The themed value built below targets the label's text color.
                __val4.Property = Microsoft.Maui.Controls.Label.TextColorProperty;
                // Light-theme accent key; the lookup throws if it cannot be resolved when this
                // method runs.
                __ext1.Key = "LpAccentLight";
                Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider
                __svp1 = new
                                    Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(
                                                        cro);
                // The target chain and the Light target property match the pattern of the earlier
                // methods.
                Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider
                __vtp5 = new Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{
                __ext3, __val4, __val1, __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {iNameScope5, iNameScope}, cro);
                __svp1.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider),
                __vtp5);
                __svp1.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget),
                __vtp5);
                // Fixed position shared with the dark lookup below, used only if a lookup fails.
                __svp1.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider),
                new Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2398, 17)));
                __ext3.Light = __ext1.ProvideValue((System.IServiceProvider
                )__svp1);
                // Dark-theme accent key, resolved the same way with its own provider.
                __ext2.Key = "LpAccentDark";
                Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider
                __svp2 = new
                                    Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(
                                                        cro);
                Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider
                __vtp6 = new Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{
                __ext3, __val4, __val1, __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {iNameScope5, iNameScope}, cro);
                __svp2.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider),
                __vtp6);
                __svp2.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget),
                __vtp6);
                __svp2.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider),
                new Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2398, 17)));
                __ext3.Dark = __ext2.ProvideValue((System.IServiceProvider
                )__svp2);
                // Combines both accent colors so that the text color switches when the app theme
                // changes.
                Microsoft.Maui.Controls.AppThemeBinding
                __expr1 = new global::Microsoft.Maui.Controls.AppThemeBinding {Light = __ext3.Light, Dark = __ext3.Dark}
                ;
                __val4.Value = __expr1;
                // This setter carries the accent color into the style.
                Microsoft.Maui.Controls.Setter
                __val8 = new
                Microsoft.Maui.Controls.Setter {Property = Microsoft.Maui.Controls.Label.TextColorProperty, Value = __expr1}
                ;
                __val1.Setters.Add(__val8);

                return __val1;
            }

            /// <summary>
            /// Returns a new TintedImage style showing alert_triangle_icon.png at 15 by 15,
            /// vertically centered, with touch input passed through, tinted from LpWarningLight or
            /// LpWarningDark by app theme. It sets no horizontal alignment or margin, so those keep
            /// whatever the element or other styles give them.
            /// </summary>
            internal object cza()
            {
                Microsoft.Maui.Controls.Xaml.StaticResourceExtension
                __ext1 = new
                              Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                Microsoft.Maui.Controls.Xaml.StaticResourceExtension
                __ext2 = new
                              Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension
                __ext3 = new
                              Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
                Microsoft.Maui.Controls.Setter
                __val4 = new
                              Microsoft.Maui.Controls.Setter();
                // TargetType is TintedImage, as in cyu, so both icon styles apply to the same
                // element type.
                Microsoft.Maui.Controls.Style
                __val1 = new
                              Microsoft.Maui.Controls.Style(typeof(global::DraneTro.Mobile.Controls.TintedImage.TintedImage));
                // iNameScope7 is the scope from this set given to both lookups next to iNameScope.
                global::Microsoft.Maui.Controls.Internals.INameScope iNameScope1 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                global::Microsoft.Maui.Controls.Internals.INameScope iNameScope2 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                global::Microsoft.Maui.Controls.Internals.INameScope iNameScope3 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                global::Microsoft.Maui.Controls.Internals.INameScope iNameScope4 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                global::Microsoft.Maui.Controls.Internals.INameScope iNameScope5 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                global::Microsoft.Maui.Controls.Internals.INameScope iNameScope6 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                global::Microsoft.Maui.Controls.Internals.INameScope iNameScope7 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                // The image source instance created here is shared by every element that this
                // Style instance is applied to.
                Microsoft.Maui.Controls.Setter
                __val5 = new
                Microsoft.Maui.Controls.Setter {Property = Microsoft.Maui.Controls.Image.SourceProperty, Value = global::Microsoft.Maui.Controls.ImageSource.FromFile("alert_triangle_icon.png")}
                ;
                __val1.Setters.Add(__val5);
                // 15 by 15 makes this icon three units smaller per side than the 18 by 18 close
                // icon in cyu.
                Microsoft.Maui.Controls.Setter
                __val6 = new
                Microsoft.Maui.Controls.Setter {Property = Microsoft.Maui.Controls.VisualElement.WidthRequestProperty, Value = 15d}
                ;
                __val1.Setters.Add(__val6);
                Microsoft.Maui.Controls.Setter
                __val7 = new
                Microsoft.Maui.Controls.Setter {Property = Microsoft.Maui.Controls.VisualElement.HeightRequestProperty, Value = 15d}
                ;
                __val1.Setters.Add(__val7);
                Microsoft.Maui.Controls.Setter
                __val8 = new
                Microsoft.Maui.Controls.Setter {Property = Microsoft.Maui.Controls.View.VerticalOptionsProperty, Value = Microsoft.Maui.Controls.LayoutOptions.Center}
                ;
                __val1.Setters.Add(__val8);
                // Passes taps through to whatever lies beneath the warning icon.
                Microsoft.Maui.Controls.Setter
                __val9 = new
                Microsoft.Maui.Controls.Setter {Property = Microsoft.Maui.Controls.VisualElement.InputTransparentProperty, Value = true}
                ;
                __val1.Setters.Add(__val9);
                // The themed value below goes to TintColor, the same property cyu tints.
                __val4.Property = global::DraneTro.Mobile.Controls.TintedImage.TintedImage.TintColorProperty;
                // Light-theme warning key; the lookup throws if it is not defined.
                __ext1.Key = "LpWarningLight";
                Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider
                __svp1 = new
                                    Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(
                                                        cro);
                // Same four-object target chain as the other tinted style, with Light as the
                // target property.
                Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider
                __vtp5 = new Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{
                __ext3, __val4, __val1, __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {iNameScope7, iNameScope}, cro);
                __svp1.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider),
                __vtp5);
                __svp1.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget),
                __vtp5);
                __svp1.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider),
                new Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2409, 17)));
                __ext3.Light = __ext1.ProvideValue((System.IServiceProvider
                )__svp1);
                // Dark-theme warning key, looked up with its own provider after the light one.
                __ext2.Key = "LpWarningDark";
                Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider
                __svp2 = new
                                    Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(
                                                        cro);
                Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider
                __vtp6 = new Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{
                __ext3, __val4, __val1, __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {iNameScope7, iNameScope}, cro);
                __svp2.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider),
                __vtp6);
                __svp2.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget),
                __vtp6);
                __svp2.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider),
                new Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2409, 17)));
                __ext3.Dark = __ext2.ProvideValue((System.IServiceProvider
                )__svp2);
                // Built after both warning colors are resolved; in dark theme the icon is tinted
                // with the LpWarningDark value.
                Microsoft.Maui.Controls.AppThemeBinding
                __expr1 = new global::Microsoft.Maui.Controls.AppThemeBinding {Light = __ext3.Light, Dark = __ext3.Dark}
                ;
                __val4.Value = __expr1;
                // This setter puts the themed warning tint into the style.
                Microsoft.Maui.Controls.Setter
                __val10 = new
                Microsoft.Maui.Controls.Setter {Property = global::DraneTro.Mobile.Controls.TintedImage.TintedImage.TintColorProperty, Value = __expr1}
                ;
                __val1.Setters.Add(__val10);

                return __val1;
            }

            /// <summary>
            /// Returns a new Label style for small uppercase headings: InterSemiBold at 11.5,
            /// transformed to uppercase, with 0.6 character spacing, an 8-unit bottom margin and
            /// text color from LpMutedLight or LpMutedDark. Those are the same two keys cyu uses
            /// for the close icon's tint, so both follow the same pair of colors under each theme.
            /// </summary>
            internal object czb()
            {
                Microsoft.Maui.Controls.Xaml.StaticResourceExtension
                __ext1 = new
                              Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                Microsoft.Maui.Controls.Xaml.StaticResourceExtension
                __ext2 = new
                              Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension
                __ext3 = new
                              Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
                Microsoft.Maui.Controls.Setter
                __val4 = new
                              Microsoft.Maui.Controls.Setter();
                Microsoft.Maui.Controls.Style
                __val1 = new
                              Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label));
                global::Microsoft.Maui.Controls.Internals.INameScope iNameScope1 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                global::Microsoft.Maui.Controls.Internals.INameScope iNameScope2 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                global::Microsoft.Maui.Controls.Internals.INameScope iNameScope3 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                global::Microsoft.Maui.Controls.Internals.INameScope iNameScope4 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                global::Microsoft.Maui.Controls.Internals.INameScope iNameScope5 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                global::Microsoft.Maui.Controls.Internals.INameScope iNameScope6 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                global::Microsoft.Maui.Controls.Internals.INameScope iNameScope7 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                // Semibold face of the same font family used by cyy and cyz.
                Microsoft.Maui.Controls.Setter
                __val5 = new
                Microsoft.Maui.Controls.Setter {Property = Microsoft.Maui.Controls.Label.FontFamilyProperty, Value = "InterSemiBold"}
                ;
                __val1.Setters.Add(__val5);
                // 11.5 is already a double literal, so it boxes as a double without a suffix.
                Microsoft.Maui.Controls.Setter
                __val6 = new
                Microsoft.Maui.Controls.Setter {Property = Microsoft.Maui.Controls.Label.FontSizeProperty, Value = 11.5}
                ;
                __val1.Setters.Add(__val6);
                // Uppercase changes only how the text is displayed; the label's Text keeps its
                // original casing, so Recent items is shown as RECENT ITEMS.
                Microsoft.Maui.Controls.Setter
                __val7 = new
                Microsoft.Maui.Controls.Setter {Property = Microsoft.Maui.Controls.Label.TextTransformProperty, Value = global::Microsoft.Maui.TextTransform.Uppercase}
                ;
                __val1.Setters.Add(__val7);
                // Adds a small fixed gap between characters, loosening the uppercase letters.
                Microsoft.Maui.Controls.Setter
                __val8 = new
                Microsoft.Maui.Controls.Setter {Property = Microsoft.Maui.Controls.Label.CharacterSpacingProperty, Value = 0.6}
                ;
                __val1.Setters.Add(__val8);
                // Thickness(0, 0, 0, 8) leaves only an 8-unit gap below the label and none on the
                // other sides.
                Microsoft.Maui.Controls.Setter
                __val9 = new
                Microsoft.Maui.Controls.Setter {Property = Microsoft.Maui.Controls.View.MarginProperty, Value = new global::Microsoft.Maui.Thickness(0, 0, 0, 8)}
                ;
                __val1.Setters.Add(__val9);
                // As in the other label styles, text color is the only property whose value
                // depends on the theme.
                __val4.Property = Microsoft.Maui.Controls.Label.TextColorProperty;
                // Light-theme muted key, shared with cyu; a missing key makes this lookup throw.
                __ext1.Key = "LpMutedLight";
                Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider
                __svp1 = new
                                    Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(
                                                        cro);
                // The chain and the Light target property follow the same pattern, with
                // iNameScope7 paired with iNameScope.
                Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider
                __vtp5 = new Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{
                __ext3, __val4, __val1, __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {iNameScope7, iNameScope}, cro);
                __svp1.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider),
                __vtp5);
                __svp1.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget),
                __vtp5);
                __svp1.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider),
                new Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2436, 17)));
                __ext3.Light = __ext1.ProvideValue((System.IServiceProvider
                )__svp1);
                // Dark-theme muted key, the same one cyu resolves for its dark tint.
                __ext2.Key = "LpMutedDark";
                Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider
                __svp2 = new
                                    Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(
                                                        cro);
                Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider
                __vtp6 = new Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{
                __ext3, __val4, __val1, __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {iNameScope7, iNameScope}, cro);
                __svp2.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider),
                __vtp6);
                __svp2.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget),
                __vtp6);
                __svp2.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider),
                new Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2436, 17)));
                __ext3.Dark = __ext2.ProvideValue((System.IServiceProvider
                )__svp2);
                // Holds both muted colors, so the label's text color switches with the app theme.
                Microsoft.Maui.Controls.AppThemeBinding
                __expr1 = new global::Microsoft.Maui.Controls.AppThemeBinding {Light = __ext3.Light, Dark = __ext3.Dark}
                ;
                __val4.Value = __expr1;
                // This setter carries the themed muted color into the style.
                Microsoft.Maui.Controls.Setter
                __val10 = new
                Microsoft.Maui.Controls.Setter {Property = Microsoft.Maui.Controls.Label.TextColorProperty, Value = __expr1}
                ;
                __val1.Setters.Add(__val10);

                return __val1;
            }

            /// <summary>
            /// Returns a new Label style that takes all setters from the style stored under
            /// MmSectionLabel and adds one margin setter of its own. No color lookup happens here;
            /// any themed color comes from the base style.
            /// </summary>
            internal object czc()
            {
                Microsoft.Maui.Controls.Xaml.StaticResourceExtension
                __ext1 = new
                              Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                // TargetType Label; the base style resolved below must target Label or a type
                // Label derives from, or MAUI rejects the BasedOn assignment.
                Microsoft.Maui.Controls.Style
                __val1 = new
                              Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label));
                // iNameScope2 is the scope from this set paired with iNameScope for the base-style
                // lookup.
                global::Microsoft.Maui.Controls.Internals.INameScope iNameScope1 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                global::Microsoft.Maui.Controls.Internals.INameScope iNameScope2 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                global::Microsoft.Maui.Controls.Internals.INameScope iNameScope3 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                // ProvideValue throws if this key cannot be resolved, and the cast below throws
                // InvalidCastException if the resource found is not a Style.
                __ext1.Key = "MmSectionLabel";
                Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider
                __svp1 = new
                                    Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(
                                                        cro);
                // The chain here holds only the style and __root, and the target property is
                // Style.BasedOn, because the lookup feeds the style itself rather than a setter.
                Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider
                __vtp5 = new Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{
                __val1, __root}, typeof(global::Microsoft.Maui.Controls.Style).GetProperty("BasedOn"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {iNameScope2, iNameScope}, cro);
                __svp1.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider),
                __vtp5);
                __svp1.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget),
                __vtp5);
                // Fixed source position the lookup can report if it fails.
                __svp1.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider),
                new Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2439, 57)));
                // The base must be assigned before this style is applied so that its setters are
                // inherited; this style's own setters then take precedence for the same
                // properties.
                __val1.BasedOn = (global::Microsoft.Maui.Controls.Style)__ext1.ProvideValue((System.IServiceProvider
                )__svp1);
                // Thickness(0, 16, 0, 8) gives 16 above and 8 below. It replaces the whole margin
                // rather than merging sides: if the base set (0, 0, 0, 8), the result is (0, 16,
                // 0, 8), and a base left margin of 4 would become 0.
                Microsoft.Maui.Controls.Setter
                __val4 = new
                Microsoft.Maui.Controls.Setter {Property = Microsoft.Maui.Controls.View.MarginProperty, Value = new global::Microsoft.Maui.Thickness(0, 16, 0, 8)}
                ;
                __val1.Setters.Add(__val4);

                // Returns the new style; the base style object it points to is whatever the
                // MmSectionLabel lookup returned.
                return __val1;
            }
        }
    }
}
