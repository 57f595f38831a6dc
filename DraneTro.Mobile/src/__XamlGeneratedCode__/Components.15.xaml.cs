/*
 * Builds five Style objects on request, one per method of the nested class ab. cxr returns a Label
 * style with a theme-dependent muted text color, the InterRegular font at size 12 and a single
 * tail-truncated line. cxs, cxt, cxu and cxv each return a TintedImage style that is based on the
 * "OiStatus" style, sets a status icon file and applies a theme-dependent tint. Every method looks
 * up a light and a dark color by key with StaticResourceExtension, combines them into an
 * AppThemeBinding and wraps that in setters. The methods share cro, __root and iNameScope, and
 * each call creates a new Style.
 */
#pragma warning disable
namespace __XamlGeneratedCode__ {
    public partial class __Type50D2D500E00ADA5C : global::Microsoft.Maui.Controls.ResourceDictionary {
        
        private sealed partial class ab
        {
            /// <summary>
            /// Returns a new Label style on every call, so two calls give two independent Style
            /// instances whose colors were looked up at the moment of each call. "LpMutedLight" and
            /// "LpMutedDark" must be reachable from __root when this runs. If either key is
            /// missing, the static resource lookup throws before any setter is added.
            /// </summary>
            internal object cxr()
            {
            // Resolves the light key only. Each StaticResourceExtension carries a single Key, so
            // var_73_116 below resolves the dark key separately.
            global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension var_73_20 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
            // Receives both resolved colors as its Light and Dark values. It is also the first
            // entry in the parent chain handed to both lookups, so the lookups report it as the
            // object being assigned to.
            global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension var_73_184 = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension{};
            global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension var_73_116 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
            // Setter for TextColor. It sits between the theme extension and the style in the
            // parent chain given to both color lookups.
            global::Microsoft.Maui.Controls.Setter var_73_147 = new global::Microsoft.Maui.Controls.Setter();
            // The target type ties the style to Label. TextColor, FontFamily, FontSize, MaxLines
            // and LineBreakMode, set below, are all Label properties.
            global::Microsoft.Maui.Controls.Style var_23_2 = 
#nullable disable
#line 23 "Resources/Styles/Components.xaml"
new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label))
#line default
#nullable restore
#line hidden
; var iNameScope_0 = new global::Microsoft.Maui.Controls.Internals.NameScope();
            // Name scope searched first, ahead of iNameScope, for any reference the two color
            // lookups resolve.
            global::Microsoft.Maui.Controls.Internals.INameScope var_23_2_0 = new global::Microsoft.Maui.Controls.Internals.NameScope();
            var iNameScope_1 = new global::Microsoft.Maui.Controls.Internals.NameScope();
            var iNameScope_2 = new global::Microsoft.Maui.Controls.Internals.NameScope();
            var iNameScope_3 = new global::Microsoft.Maui.Controls.Internals.NameScope();
            var iNameScope_4 = new global::Microsoft.Maui.Controls.Internals.NameScope();
            var_73_147.Property = global::Microsoft.Maui.Controls.Label.TextColorProperty;
            // The key is looked up once, during this call. The value found is stored into the
            // binding, so replacing the resource under this key afterwards does not change a style
            // that has already been built.
            var_73_20.Key = "LpMutedLight";
            // Each lookup gets its own service provider built from cro, so the light and dark
            // lookups can report different target properties.
            var params_20_34 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
            // The parent chain runs from the innermost object to the outermost: the theme
            // extension, the TextColor setter, the style, then __root. A static resource lookup
            // walks this list outward. The target property is the extension's Light property, so
            // the color found is reported as feeding that property.
            var nameScopeProvider_73_219 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(
                new object[]{var_73_184, var_73_147, var_23_2, __root},
                typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"),
                new global::Microsoft.Maui.Controls.Internals.INameScope[]{var_23_2_0, iNameScope},
                cro);
            // The same provider answers both reference queries and target queries, so name
            // resolution and the target-object query see one chain.
            params_20_34.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), nameScopeProvider_73_219);
            params_20_34.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), nameScopeProvider_73_219);
            // Position info is attached only so a failed lookup can say where the markup was
            // written. It has no effect on the value returned.
            params_20_34.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2103, 17)));
            // Runs the light lookup. The result is typed object and is assigned as Light without
            // conversion, so whatever object sits under "LpMutedLight" becomes the light value.
            var value_73_222 = 
#nullable disable
#line 2103 "Resources/Styles/Components.xaml"
var_73_20.ProvideValue(params_20_34)
#line default
#nullable restore
#line hidden
;var_73_184.Light = value_73_222;
            // The dark lookup repeats the light one with its own extension, its own provider and
            // the target property Dark. Both lookups carry the same position info.
            var_73_116.Key = "LpMutedDark";
            var params_20_168 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
            var nameScopeProvider_73_291 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(
                new object[]{var_73_184, var_73_147, var_23_2, __root},
                typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"),
                new global::Microsoft.Maui.Controls.Internals.INameScope[]{var_23_2_0, iNameScope},
                cro);
            params_20_168.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), nameScopeProvider_73_291);
            params_20_168.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), nameScopeProvider_73_291);
            params_20_168.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2103, 17)));
            var value_73_294 = 
#nullable disable
#line 2103 "Resources/Styles/Components.xaml"
var_73_116.ProvideValue(params_20_168)
#line default
#nullable restore
#line hidden
;var_73_184.Dark = value_73_294;
            // The binding the style uses is built from the two lookup results. Under the light app
            // theme it yields the "LpMutedLight" value and under the dark theme the "LpMutedDark"
            // value. It switches when the app theme changes, without rebuilding the style.
            var var_73_358 = 
#nullable disable
#line 2103 "Resources/Styles/Components.xaml"
new global::Microsoft.Maui.Controls.AppThemeBinding{
                    Light = value_73_222,
                    Dark = value_73_294,
                }
			
#line default
#nullable restore
#line hidden
;var_73_147.Value = var_73_358;
            // This TextColor setter is the one added to the style. It holds the same binding
            // instance that was assigned to var_73_147.
            var var_24_107 = new global::Microsoft.Maui.Controls.Setter{
						Property = global::Microsoft.Maui.Controls.Label.TextColorProperty,
						Value = var_73_358,
            };
            var_23_2.Setters.Add(var_24_107);
            // The font is given as the plain string "InterRegular". It is passed to the platform
            // by name when text is drawn.
            var var_25_109 = new global::Microsoft.Maui.Controls.Setter{
						Property = global::Microsoft.Maui.Controls.Label.FontFamilyProperty,
						Value = "InterRegular",
            };
            var_23_2.Setters.Add(var_25_109);
            // 12d is a double because FontSizeProperty holds a double. MaxLines below takes the
            // int 1.
            var var_26_107 = new global::Microsoft.Maui.Controls.Setter{
						Property = global::Microsoft.Maui.Controls.Label.FontSizeProperty,
						Value = 12d,
            };
            var_23_2.Setters.Add(var_26_107);
            // Limits the label to one line. Together with the truncation setter below, longer text
            // never wraps onto a second line.
            var var_27_104 = new global::Microsoft.Maui.Controls.Setter{
						Property = global::Microsoft.Maui.Controls.Label.MaxLinesProperty,
						Value = 1,
            };
            var_23_2.Setters.Add(var_27_104);
            // With MaxLines 1, text that does not fit on one line is cut at its end and shown with
            // an ellipsis. A long status text, for example, shows only its beginning.
            var var_28_110 = new global::Microsoft.Maui.Controls.Setter{
						Property = global::Microsoft.Maui.Controls.Label.LineBreakModeProperty,
						Value = global::Microsoft.Maui.LineBreakMode.TailTruncation,
            };
            // Each setter targets a different property, so the order in which they are added does
            // not change the applied result.
            var_23_2.Setters.Add(var_28_110);
            // Returned as object, so a caller has to cast it to Style to use it as one.
            return var_23_2;
        }

            /// <summary>
            /// Builds the TintedImage style for "status_pending_icon.png". It inherits from
            /// "OiStatus", sets the icon source and tints with "LpAccentLight" or "LpAccentDark"
            /// depending on the theme. It needs three lookups: one for the base style and two for
            /// the colors.
            /// </summary>
            internal object cxs()
            {
            global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension var_35_21 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
            global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension var_35_148 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
            global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension var_35_276 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
            global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension var_35_405 = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension{};
            global::Microsoft.Maui.Controls.Setter var_35_528 = new global::Microsoft.Maui.Controls.Setter();
            global::Microsoft.Maui.Controls.Style var_32_16 = 
#nullable disable
#line 32 "Resources/Styles/Components.xaml"
new global::Microsoft.Maui.Controls.Style(typeof(global::DraneTro.Mobile.Controls.TintedImage.TintedImage))
#line default
#nullable restore
#line hidden
; var iNameScope_0 = new global::Microsoft.Maui.Controls.Internals.NameScope();
            // var_32_16_0 serves the base-style lookup and var_32_16_0_0 serves the two color
            // lookups. Each is paired with iNameScope as the second scope.
            global::Microsoft.Maui.Controls.Internals.INameScope var_32_16_0 = new global::Microsoft.Maui.Controls.Internals.NameScope();
            var iNameScope_1 = new global::Microsoft.Maui.Controls.Internals.NameScope();
            global::Microsoft.Maui.Controls.Internals.INameScope var_32_16_0_0 = new global::Microsoft.Maui.Controls.Internals.NameScope();
            // The base style key. cxt, cxu and cxv use the same key, so whatever "OiStatus"
            // defines is shared by all four icon styles.
            var_35_21.Key = "OiStatus";
            var params_32_37 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
            // For the base style, the chain holds only the style and __root, and the target is
            // Style.BasedOn. The result is assigned to the style itself rather than to a setter.
            var nameScopeProvider_35_75 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(
                new object[]{var_32_16, __root},
                typeof(global::Microsoft.Maui.Controls.Style).GetProperty("BasedOn"),
                new global::Microsoft.Maui.Controls.Internals.INameScope[]{var_32_16_0, iNameScope},
                cro);
            params_32_37.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), nameScopeProvider_35_75);
            params_32_37.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), nameScopeProvider_35_75);
            params_32_37.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2117, 73)));
            // The result is cast to Style and set as BasedOn, so the object under "OiStatus" must
            // be a Style or the cast throws InvalidCastException. The base style's setters still
            // apply unless this style sets the same property, in which case this style's value
            // wins.
            var value_35_78 = 
#nullable disable
#line 2117 "Resources/Styles/Components.xaml"
var_35_21.ProvideValue(params_32_37)
#line default
#nullable restore
#line hidden
;var_32_16.BasedOn = (global::Microsoft.Maui.Controls.Style)value_35_78;
            // ImageSource.FromFile only records the file name. The image is read when a control
            // using this style loads it, so a wrong file name does not fail inside this method.
            var var_34_107 = new global::Microsoft.Maui.Controls.Setter{
						Property = global::Microsoft.Maui.Controls.Image.SourceProperty,
						Value = 
#nullable disable
#line 2118 "Resources/Styles/Components.xaml"
global::Microsoft.Maui.Controls.ImageSource.FromFile("status_pending_icon.png")
#line default
#nullable restore
#line hidden
,
            };
            var_32_16.Setters.Add(var_34_107);
            // The TintColor setter also serves as the middle link of the parent chain for both
            // accent lookups.
            var_35_528.Property = global::DraneTro.Mobile.Controls.TintedImage.TintedImage.TintColorProperty;
            // Under the light app theme the icon is tinted with the "LpAccentLight" resource, and
            // under the dark theme with "LpAccentDark".
            var_35_148.Key = "LpAccentLight";
            var params_32_225 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
            // The color lookups use a four-deep chain (extension, TintColor setter, style,
            // __root), unlike the two-deep chain used for BasedOn.
            var nameScopeProvider_35_305 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(
                new object[]{var_35_405, var_35_528, var_32_16, __root},
                typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"),
                new global::Microsoft.Maui.Controls.Internals.INameScope[]{var_32_16_0_0, iNameScope},
                cro);
            params_32_225.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), nameScopeProvider_35_305);
            params_32_225.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), nameScopeProvider_35_305);
            params_32_225.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2119, 38)));
            var value_35_148 = 
#nullable disable
#line 2119 "Resources/Styles/Components.xaml"
var_35_148.ProvideValue(params_32_225)
#line default
#nullable restore
#line hidden
;var_35_405.Light = value_35_148;
            // The dark accent lookup mirrors the light one; only the key and the Dark target
            // property differ.
            var_35_276.Key = "LpAccentDark";
            var params_32_353 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
            var nameScopeProvider_35_433 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(
                new object[]{var_35_405, var_35_528, var_32_16, __root},
                typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"),
                new global::Microsoft.Maui.Controls.Internals.INameScope[]{var_32_16_0_0, iNameScope},
                cro);
            params_32_353.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), nameScopeProvider_35_433);
            params_32_353.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), nameScopeProvider_35_433);
            params_32_353.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2119, 38)));
            var value_35_308 = 
#nullable disable
#line 2119 "Resources/Styles/Components.xaml"
var_35_276.ProvideValue(params_32_353)
#line default
#nullable restore
#line hidden
;var_35_405.Dark = value_35_308;
            // The binding is built from the two accent results. For example, switching the app
            // from light to dark moves the tint from the "LpAccentLight" value to the
            // "LpAccentDark" value.
            var var_35_591 = 
#nullable disable
#line 2119 "Resources/Styles/Components.xaml"
new global::Microsoft.Maui.Controls.AppThemeBinding{
                    Light = value_35_148,
                    Dark = value_35_308,
                }
			
#line default
#nullable restore
#line hidden
;var_35_528.Value = var_35_591;
            // Added after the source setter. Because the style is based on "OiStatus", this
            // TintColor overrides any TintColor that the base style sets.
            var var_36_103 = new global::Microsoft.Maui.Controls.Setter{
						Property = global::DraneTro.Mobile.Controls.TintedImage.TintedImage.TintColorProperty,
						Value = var_35_591,
            };
            var_32_16.Setters.Add(var_36_103);
            // Returns the pending-icon style, with its base style and both setters already
            // attached.
            return var_32_16;
        }

            /// <summary>
            /// Has the same shape as cxs, using the "status_inprogress_icon.png" icon and the
            /// "LpInfoLight" and "LpInfoDark" colors. Only the keys, the file name and the position
            /// info differ, so keeping the four icon styles consistent means editing each method.
            /// </summary>
            internal object cxt()
            {
            global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension var_45_21 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
            global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension var_45_148 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
            global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension var_45_278 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
            global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension var_45_408 = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension{};
            global::Microsoft.Maui.Controls.Setter var_45_531 = new global::Microsoft.Maui.Controls.Setter();
            global::Microsoft.Maui.Controls.Style var_42_16 = 
#nullable disable
#line 42 "Resources/Styles/Components.xaml"
new global::Microsoft.Maui.Controls.Style(typeof(global::DraneTro.Mobile.Controls.TintedImage.TintedImage))
#line default
#nullable restore
#line hidden
; var iNameScope_0 = new global::Microsoft.Maui.Controls.Internals.NameScope();
            // Name scope for the BasedOn lookup. var_42_16_0_0 serves the two info-color lookups.
            global::Microsoft.Maui.Controls.Internals.INameScope var_42_16_0 = new global::Microsoft.Maui.Controls.Internals.NameScope();
            var iNameScope_1 = new global::Microsoft.Maui.Controls.Internals.NameScope();
            global::Microsoft.Maui.Controls.Internals.INameScope var_42_16_0_0 = new global::Microsoft.Maui.Controls.Internals.NameScope();
            // Same base key as the other icon styles. If "OiStatus" is not defined before this
            // call, the lookup throws and no style is returned.
            var_45_21.Key = "OiStatus";
            var params_42_37 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
            var nameScopeProvider_45_75 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(
                new object[]{var_42_16, __root},
                typeof(global::Microsoft.Maui.Controls.Style).GetProperty("BasedOn"),
                new global::Microsoft.Maui.Controls.Internals.INameScope[]{var_42_16_0, iNameScope},
                cro);
            params_42_37.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), nameScopeProvider_45_75);
            params_42_37.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), nameScopeProvider_45_75);
            // The position info differs from cxs, so an error report points at this style's markup
            // rather than at the pending one.
            params_42_37.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2121, 76)));
            var value_45_78 = 
#nullable disable
#line 2121 "Resources/Styles/Components.xaml"
var_45_21.ProvideValue(params_42_37)
#line default
#nullable restore
#line hidden
;var_42_16.BasedOn = (global::Microsoft.Maui.Controls.Style)value_45_78;
            // Only the file name differs from the other icon styles. The source replaces any image
            // source the base style sets.
            var var_44_107 = new global::Microsoft.Maui.Controls.Setter{
						Property = global::Microsoft.Maui.Controls.Image.SourceProperty,
						Value = 
#nullable disable
#line 2122 "Resources/Styles/Components.xaml"
global::Microsoft.Maui.Controls.ImageSource.FromFile("status_inprogress_icon.png")
#line default
#nullable restore
#line hidden
,
            };
            var_42_16.Setters.Add(var_44_107);
            var_45_531.Property = global::DraneTro.Mobile.Controls.TintedImage.TintedImage.TintColorProperty;
            // The in-progress tint uses the "LpInfoLight" value under the light theme.
            var_45_148.Key = "LpInfoLight";
            var params_42_227 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
            var nameScopeProvider_45_308 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(
                new object[]{var_45_408, var_45_531, var_42_16, __root},
                typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"),
                new global::Microsoft.Maui.Controls.Internals.INameScope[]{var_42_16_0_0, iNameScope},
                cro);
            params_42_227.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), nameScopeProvider_45_308);
            params_42_227.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), nameScopeProvider_45_308);
            params_42_227.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2123, 38)));
            var value_45_148 = 
#nullable disable
#line 2123 "Resources/Styles/Components.xaml"
var_45_148.ProvideValue(params_42_227)
#line default
#nullable restore
#line hidden
;var_45_408.Light = value_45_148;
            var_45_278.Key = "LpInfoDark";
            var params_42_357 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
            // Dark info lookup. It shares the extension, setter and style in its chain with the
            // light lookup, and only the target property changes to Dark.
            var nameScopeProvider_45_438 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(
                new object[]{var_45_408, var_45_531, var_42_16, __root},
                typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"),
                new global::Microsoft.Maui.Controls.Internals.INameScope[]{var_42_16_0_0, iNameScope},
                cro);
            params_42_357.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), nameScopeProvider_45_438);
            params_42_357.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), nameScopeProvider_45_438);
            params_42_357.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2123, 38)));
            var value_45_311 = 
#nullable disable
#line 2123 "Resources/Styles/Components.xaml"
var_45_278.ProvideValue(params_42_357)
#line default
#nullable restore
#line hidden
;var_45_408.Dark = value_45_311;
            // Under the dark theme this binding yields the "LpInfoDark" value. It re-resolves on a
            // theme change, so icons already shown are retinted.
            var var_45_594 = 
#nullable disable
#line 2123 "Resources/Styles/Components.xaml"
new global::Microsoft.Maui.Controls.AppThemeBinding{
                    Light = value_45_148,
                    Dark = value_45_311,
                }
			
#line default
#nullable restore
#line hidden
;var_45_531.Value = var_45_594;
            // TintColor setter added last. It overrides a TintColor inherited through "OiStatus".
            var var_46_103 = new global::Microsoft.Maui.Controls.Setter{
						Property = global::DraneTro.Mobile.Controls.TintedImage.TintedImage.TintColorProperty,
						Value = var_45_594,
            };
            var_42_16.Setters.Add(var_46_103);
            // Returns the in-progress style. A new instance is created on every call.
            return var_42_16;
        }

            /// <summary>
            /// Has the same shape as cxs, using "status_delivering_icon.png" and the "LpTealLight"
            /// and "LpTealDark" colors.
            /// </summary>
            internal object cxu()
            {
            global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension var_55_22 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
            global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension var_55_158 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
            global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension var_55_294 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
            global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension var_55_431 = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension{};
            global::Microsoft.Maui.Controls.Setter var_55_589 = new global::Microsoft.Maui.Controls.Setter();
            global::Microsoft.Maui.Controls.Style var_52_16 = 
#nullable disable
#line 52 "Resources/Styles/Components.xaml"
new global::Microsoft.Maui.Controls.Style(typeof(global::DraneTro.Mobile.Controls.TintedImage.TintedImage))
#line default
#nullable restore
#line hidden
; var iNameScope_0 = new global::Microsoft.Maui.Controls.Internals.NameScope();
            global::Microsoft.Maui.Controls.Internals.INameScope var_52_16_0 = new global::Microsoft.Maui.Controls.Internals.NameScope();
            var iNameScope_1 = new global::Microsoft.Maui.Controls.Internals.NameScope();
            global::Microsoft.Maui.Controls.Internals.INameScope var_52_16_0_0 = new global::Microsoft.Maui.Controls.Internals.NameScope();
            // Base key shared with the other icon styles. The cast to Style further down requires
            // the resource to be a Style.
            var_55_22.Key = "OiStatus";
            var params_52_37 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
            // Two-deep chain with target Style.BasedOn, matching the other base-style lookups.
            var nameScopeProvider_55_79 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(
                new object[]{var_52_16, __root},
                typeof(global::Microsoft.Maui.Controls.Style).GetProperty("BasedOn"),
                new global::Microsoft.Maui.Controls.Internals.INameScope[]{var_52_16_0, iNameScope},
                cro);
            params_52_37.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), nameScopeProvider_55_79);
            params_52_37.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), nameScopeProvider_55_79);
            params_52_37.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2126, 76)));
            var value_55_82 = 
#nullable disable
#line 2126 "Resources/Styles/Components.xaml"
var_55_22.ProvideValue(params_52_37)
#line default
#nullable restore
#line hidden
;var_52_16.BasedOn = (global::Microsoft.Maui.Controls.Style)value_55_82;
            // Delivering icon file. It is only named here and is loaded later by whatever displays
            // the style.
            var var_54_107 = new global::Microsoft.Maui.Controls.Setter{
						Property = global::Microsoft.Maui.Controls.Image.SourceProperty,
						Value = 
#nullable disable
#line 2127 "Resources/Styles/Components.xaml"
global::Microsoft.Maui.Controls.ImageSource.FromFile("status_delivering_icon.png")
#line default
#nullable restore
#line hidden
,
            };
            var_52_16.Setters.Add(var_54_107);
            var_55_589.Property = global::DraneTro.Mobile.Controls.TintedImage.TintedImage.TintColorProperty;
            // The light theme tint comes from "LpTealLight".
            var_55_158.Key = "LpTealLight";
            var params_52_229 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
            var nameScopeProvider_55_310 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(
                new object[]{var_55_431, var_55_589, var_52_16, __root},
                typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"),
                new global::Microsoft.Maui.Controls.Internals.INameScope[]{var_52_16_0_0, iNameScope},
                cro);
            params_52_229.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), nameScopeProvider_55_310);
            params_52_229.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), nameScopeProvider_55_310);
            params_52_229.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2128, 38)));
            var value_55_158 = 
#nullable disable
#line 2128 "Resources/Styles/Components.xaml"
var_55_158.ProvideValue(params_52_229)
#line default
#nullable restore
#line hidden
;var_55_431.Light = value_55_158;
            // The dark theme tint comes from "LpTealDark", looked up with its own provider and the
            // Dark target property.
            var_55_294.Key = "LpTealDark";
            var params_52_365 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
            var nameScopeProvider_55_446 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(
                new object[]{var_55_431, var_55_589, var_52_16, __root},
                typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"),
                new global::Microsoft.Maui.Controls.Internals.INameScope[]{var_52_16_0_0, iNameScope},
                cro);
            params_52_365.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), nameScopeProvider_55_446);
            params_52_365.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), nameScopeProvider_55_446);
            params_52_365.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2128, 38)));
            var value_55_313 = 
#nullable disable
#line 2128 "Resources/Styles/Components.xaml"
var_55_294.ProvideValue(params_52_365)
#line default
#nullable restore
#line hidden
;var_55_431.Dark = value_55_313;
            // The binding is built from the two teal results. For example, a device in dark mode
            // shows the delivering icon tinted with the "LpTealDark" value.
            var var_55_652 = 
#nullable disable
#line 2128 "Resources/Styles/Components.xaml"
new global::Microsoft.Maui.Controls.AppThemeBinding{
                    Light = value_55_158,
                    Dark = value_55_313,
                }
			
#line default
#nullable restore
#line hidden
;var_55_589.Value = var_55_652;
            // Adds the teal tint, which overrides any TintColor from the base style.
            var var_56_103 = new global::Microsoft.Maui.Controls.Setter{
						Property = global::DraneTro.Mobile.Controls.TintedImage.TintedImage.TintColorProperty,
						Value = var_55_652,
            };
            var_52_16.Setters.Add(var_56_103);
            // Returns the delivering-icon style.
            return var_52_16;
        }

            /// <summary>
            /// Has the same shape as cxs, using "status_completed_icon.png" and the
            /// "LpSuccessLight" and "LpSuccessDark" colors.
            /// </summary>
            internal object cxv()
            {
            global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension var_65_21 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
            global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension var_65_148 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
            global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension var_65_276 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
            global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension var_65_405 = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension{};
            global::Microsoft.Maui.Controls.Setter var_65_535 = new global::Microsoft.Maui.Controls.Setter();
            global::Microsoft.Maui.Controls.Style var_62_16 = 
#nullable disable
#line 62 "Resources/Styles/Components.xaml"
new global::Microsoft.Maui.Controls.Style(typeof(global::DraneTro.Mobile.Controls.TintedImage.TintedImage))
#line default
#nullable restore
#line hidden
; var iNameScope_0 = new global::Microsoft.Maui.Controls.Internals.NameScope();
            global::Microsoft.Maui.Controls.Internals.INameScope var_62_16_0 = new global::Microsoft.Maui.Controls.Internals.NameScope();
            var iNameScope_1 = new global::Microsoft.Maui.Controls.Internals.NameScope();
            global::Microsoft.Maui.Controls.Internals.INameScope var_62_16_0_0 = new global::Microsoft.Maui.Controls.Internals.NameScope();
            // Base key shared with the other icon styles. As in each of them, a missing key throws
            // and a non-Style value fails the cast.
            var_65_21.Key = "OiStatus";
            var params_62_37 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
            var nameScopeProvider_65_75 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(
                new object[]{var_62_16, __root},
                typeof(global::Microsoft.Maui.Controls.Style).GetProperty("BasedOn"),
                new global::Microsoft.Maui.Controls.Internals.INameScope[]{var_62_16_0, iNameScope},
                cro);
            params_62_37.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), nameScopeProvider_65_75);
            params_62_37.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), nameScopeProvider_65_75);
            // Position info for the BasedOn lookup of the completed style. It is used only in
            // error reports.
            params_62_37.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2130, 75)));
            var value_65_78 = 
#nullable disable
#line 2130 "Resources/Styles/Components.xaml"
var_65_21.ProvideValue(params_62_37)
#line default
#nullable restore
#line hidden
;var_62_16.BasedOn = (global::Microsoft.Maui.Controls.Style)value_65_78;
            // Completed icon file. Its source setter is added before the tint, but the order does
            // not matter because the two setters target different properties.
            var var_64_107 = new global::Microsoft.Maui.Controls.Setter{
						Property = global::Microsoft.Maui.Controls.Image.SourceProperty,
						Value = 
#nullable disable
#line 2131 "Resources/Styles/Components.xaml"
global::Microsoft.Maui.Controls.ImageSource.FromFile("status_completed_icon.png")
#line default
#nullable restore
#line hidden
,
            };
            var_62_16.Setters.Add(var_64_107);
            var_65_535.Property = global::DraneTro.Mobile.Controls.TintedImage.TintedImage.TintColorProperty;
            // The light theme tint comes from "LpSuccessLight".
            var_65_148.Key = "LpSuccessLight";
            var params_62_225 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
            var nameScopeProvider_65_305 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(
                new object[]{var_65_405, var_65_535, var_62_16, __root},
                typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"),
                new global::Microsoft.Maui.Controls.Internals.INameScope[]{var_62_16_0_0, iNameScope},
                cro);
            params_62_225.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), nameScopeProvider_65_305);
            params_62_225.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), nameScopeProvider_65_305);
            params_62_225.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2132, 38)));
            var value_65_148 = 
#nullable disable
#line 2132 "Resources/Styles/Components.xaml"
var_65_148.ProvideValue(params_62_225)
#line default
#nullable restore
#line hidden
;var_65_405.Light = value_65_148;
            // The dark theme tint comes from "LpSuccessDark".
            var_65_276.Key = "LpSuccessDark";
            var params_62_356 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
            var nameScopeProvider_65_436 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(
                new object[]{var_65_405, var_65_535, var_62_16, __root},
                typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"),
                new global::Microsoft.Maui.Controls.Internals.INameScope[]{var_62_16_0_0, iNameScope},
                cro);
            params_62_356.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), nameScopeProvider_65_436);
            params_62_356.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), nameScopeProvider_65_436);
            params_62_356.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2132, 38)));
            var value_65_308 = 
#nullable disable
#line 2132 "Resources/Styles/Components.xaml"
var_65_276.ProvideValue(params_62_356)
#line default
#nullable restore
#line hidden
;var_65_405.Dark = value_65_308;
            // The binding is built from the two success results. Under the light theme it yields
            // the "LpSuccessLight" value, under the dark theme the "LpSuccessDark" value.
            var var_65_598 = 
#nullable disable
#line 2132 "Resources/Styles/Components.xaml"
new global::Microsoft.Maui.Controls.AppThemeBinding{
                    Light = value_65_148,
                    Dark = value_65_308,
                }
			
#line default
#nullable restore
#line hidden
;var_65_535.Value = var_65_598;
            // Adds the success tint, which overrides any TintColor from the base style.
            var var_66_103 = new global::Microsoft.Maui.Controls.Setter{
						Property = global::DraneTro.Mobile.Controls.TintedImage.TintedImage.TintColorProperty,
						Value = var_65_598,
            };
            var_62_16.Setters.Add(var_66_103);
            // Returns the completed-icon style.
            return var_62_16;
        }
        }
    }
}
