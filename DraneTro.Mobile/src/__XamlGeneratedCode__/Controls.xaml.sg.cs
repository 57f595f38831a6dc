/*
 * Builds four Style objects, for Switch, Border, Picker and Label, that a resource dictionary can
 * hold. Each method creates a Style for one control type and looks up named colors with
 * StaticResourceExtension. It pairs each light and dark color into an AppThemeBinding and adds a
 * setter that applies that binding to one property; fonts, sizes, layout options and the
 * transparent background are plain setters. Every lookup builds its service provider from the
 * shared fields cro, __root and iNameScope. Each method returns a new Style typed as object, so
 * callers must cast it. The Border style also needs the ToggleTrack style to resolve, because it
 * becomes the base style.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;
using System;
namespace __XamlGeneratedCode__ {
    public partial class __Type50D2D500E00ADA5C : global::Microsoft.Maui.Controls.ResourceDictionary {
        private sealed partial class ab {
            /// <summary>
            /// Builds the Switch style from two color pairs: OnColor takes LpAccentLight or
            /// LpAccentDark and ThumbColor takes LpBgCardLight or LpTextDark, and VerticalOptions
            /// is fixed to Center. Each color is resolved once, while this method runs. If a
            /// resource is changed after the style is built, the style keeps the value it read,
            /// because StaticResourceExtension copies the value rather than tracking the key. Under
            /// a dark app theme a Switch using this style shows the LpAccentDark value when on and
            /// an LpTextDark thumb. Under a light theme it shows LpAccentLight and an LpBgCardLight
            /// thumb.
            /// </summary>
            internal object cvp() {
                // One StaticResourceExtension per color, each used for exactly one lookup. Its Key
                // is set just before ProvideValue, so a lookup never runs without a key.
                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension accentLightResource = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension accentDarkResource = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                // The AppThemeBindingExtension is the innermost object in each lookup's parent
                // chain and collects the Light and Dark values as they resolve. The binding the
                // style applies is built separately from the same two values.
                global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension onColorTheme = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
                global::Microsoft.Maui.Controls.Setter onColorSetter = new global::Microsoft.Maui.Controls.Setter();
                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension cardLightResource = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension textDarkResource = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension thumbColorTheme = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
                global::Microsoft.Maui.Controls.Setter thumbColorSetter = new global::Microsoft.Maui.Controls.Setter();
                // The style targets Switch, so only Switch instances (and subclasses, where the
                // style allows them) take these setters. VerticalOptions comes from View, which
                // Switch derives from, so it can be set here too.
                global::Microsoft.Maui.Controls.Style style = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Switch));
                new global::Microsoft.Maui.Controls.Internals.NameScope();
                // A separate name scope for each themed property goes first in that lookup's scope
                // array, ahead of the shared iNameScope.
                global::Microsoft.Maui.Controls.Internals.INameScope onColorScope = new global::Microsoft.Maui.Controls.Internals.NameScope();
                global::Microsoft.Maui.Controls.Internals.INameScope thumbColorScope = new global::Microsoft.Maui.Controls.Internals.NameScope();
                new global::Microsoft.Maui.Controls.Internals.NameScope();
                onColorSetter.Property = global::Microsoft.Maui.Controls.Switch.OnColorProperty;
                // The key must match an entry reachable from the parent chain or from application
                // resources. If no entry matches, ProvideValue fails instead of returning null.
                accentLightResource.Key = "LpAccentLight";
                // A fresh provider per lookup, so each lookup carries its own target object and
                // target property. Reusing one provider would make the Dark lookup report itself
                // as targeting Light.
                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider accentLightServices = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)cro);
                // The parent array runs from the innermost object outward (binding extension,
                // setter, style, then __root), and the lookup searches resources along it in that
                // order. The PropertyInfo names AppThemeBindingExtension.Light as the property
                // being filled.
                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider accentLightTarget = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{onColorTheme, onColorSetter, style, __root}, (object)typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[]{onColorScope, iNameScope}, (object)cro);
                // The same target provider answers both IReferenceProvider and
                // IProvideValueTarget, so name references and target queries see the same chain
                // and scopes.
                accentLightServices.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), (object)accentLightTarget);
                accentLightServices.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), (object)accentLightTarget);
                // The position carried by the line-info provider is what an error reports if this
                // key cannot be resolved. The Light and Dark lookups share it because both come
                // from the same element.
                accentLightServices.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), (object)new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo)new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1331, 17)));
                // ProvideValue returns the stored resource as object with no conversion or cast. A
                // resource of the wrong type is not caught here; it surfaces only when the setter
                // applies it to the Switch.
                object accentLight = ((IMarkupExtension)accentLightResource).ProvideValue((global::System.IServiceProvider)accentLightServices);
                onColorTheme.Light = accentLight;
                // Same steps as the Light lookup, except the target property is Dark; the parent
                // chain and scopes are identical.
                accentDarkResource.Key = "LpAccentDark";
                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider accentDarkServices = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)cro);
                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider accentDarkTarget = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{onColorTheme, onColorSetter, style, __root}, (object)typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[]{onColorScope, iNameScope}, (object)cro);
                accentDarkServices.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), (object)accentDarkTarget);
                accentDarkServices.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), (object)accentDarkTarget);
                accentDarkServices.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), (object)new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo)new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1331, 17)));
                object accentDark = ((IMarkupExtension)accentDarkResource).ProvideValue((global::System.IServiceProvider)accentDarkServices);
                onColorTheme.Dark = accentDark;
                // AppThemeBinding picks Light or Dark according to the app's current theme and
                // re-evaluates when the theme changes. A Switch keeps the same style object, yet
                // its color follows a theme switch at runtime.
                global::Microsoft.Maui.Controls.AppThemeBinding onColorBinding = new global::Microsoft.Maui.Controls.AppThemeBinding() {Light = accentLight, Dark = accentDark};
                onColorSetter.Value = (object)onColorBinding;
                // This setter is the one added to the style's Setters collection, so it is what
                // reaches Switch.OnColorProperty. It holds the same binding instance that was
                // assigned at the line above.
                global::Microsoft.Maui.Controls.Setter onColorStyleSetter = new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.Switch.OnColorProperty, Value = (object)onColorBinding};
                style.Setters.Add(onColorStyleSetter);
                // ThumbColor repeats the OnColor steps with its own binding extension, setter and
                // name scope. Its values never mix with the OnColor pair.
                thumbColorSetter.Property = global::Microsoft.Maui.Controls.Switch.ThumbColorProperty;
                // The light thumb reuses a card-background color rather than an accent color, so
                // in light mode the thumb matches card surfaces.
                cardLightResource.Key = "LpBgCardLight";
                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider cardLightServices = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)cro);
                // Same chain shape as the OnColor lookups, but rooted at the thumb's own binding
                // extension and setter, so the two themed properties resolve independently.
                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider cardLightTarget = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{thumbColorTheme, thumbColorSetter, style, __root}, (object)typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[]{thumbColorScope, iNameScope}, (object)cro);
                cardLightServices.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), (object)cardLightTarget);
                cardLightServices.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), (object)cardLightTarget);
                cardLightServices.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), (object)new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo)new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1333, 17)));
                object cardLight = ((IMarkupExtension)cardLightResource).ProvideValue((global::System.IServiceProvider)cardLightServices);
                thumbColorTheme.Light = cardLight;
                // The dark thumb uses the dark text color. In dark mode the thumb therefore takes
                // the same color as dark-theme text.
                textDarkResource.Key = "LpTextDark";
                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider textDarkServices = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)cro);
                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider textDarkTarget = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{thumbColorTheme, thumbColorSetter, style, __root}, (object)typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[]{thumbColorScope, iNameScope}, (object)cro);
                textDarkServices.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), (object)textDarkTarget);
                textDarkServices.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), (object)textDarkTarget);
                textDarkServices.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), (object)new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo)new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1333, 17)));
                object textDark = ((IMarkupExtension)textDarkResource).ProvideValue((global::System.IServiceProvider)textDarkServices);
                thumbColorTheme.Dark = textDark;
                // Trace: under a light theme ThumbColor receives whatever LpBgCardLight resolved
                // to at build time; under a dark theme it receives LpTextDark's value.
                global::Microsoft.Maui.Controls.AppThemeBinding thumbColorBinding = new global::Microsoft.Maui.Controls.AppThemeBinding() {Light = cardLight, Dark = textDark};
                thumbColorSetter.Value = (object)thumbColorBinding;
                // Adding this setter after OnColor's has no effect on the outcome, since the two
                // setters target different properties.
                global::Microsoft.Maui.Controls.Setter thumbColorStyleSetter = new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.Switch.ThumbColorProperty, Value = (object)thumbColorBinding};
                style.Setters.Add(thumbColorStyleSetter);
                // LayoutOptions.Center is a fixed value with no theme pairing, so it is stored
                // directly rather than through a binding.
                global::Microsoft.Maui.Controls.Setter verticalOptionsSetter = new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.View.VerticalOptionsProperty, Value = (object)LayoutOptions.Center};
                style.Setters.Add(verticalOptionsSetter);
                // The Style is returned as object; a caller that stores it in a dictionary or
                // applies it must cast it back to Style.
                return style;
            }
            /// <summary>
            /// Builds a Border style that inherits the ToggleTrack style and overrides only
            /// BackgroundColor with the LpAccentLight / LpAccentDark pair. Everything else, such as
            /// stroke, shape or padding, comes from ToggleTrack when ToggleTrack defines it. In a
            /// dark theme a Border using this style shows ToggleTrack's other settings with the
            /// LpAccentDark background.
            /// </summary>
            internal object cvr() {
                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension toggleTrackResource = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension accentLightResource = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension accentDarkResource = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension backgroundTheme = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
                global::Microsoft.Maui.Controls.Setter backgroundSetter = new global::Microsoft.Maui.Controls.Setter();
                // The style targets Border, and BackgroundColorProperty belongs to VisualElement,
                // which Border derives from.
                global::Microsoft.Maui.Controls.Style style = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Border));
                new global::Microsoft.Maui.Controls.Internals.NameScope();
                global::Microsoft.Maui.Controls.Internals.INameScope basedOnScope = new global::Microsoft.Maui.Controls.Internals.NameScope();
                global::Microsoft.Maui.Controls.Internals.INameScope backgroundScope = new global::Microsoft.Maui.Controls.Internals.NameScope();
                // The base style is looked up first, so a missing ToggleTrack entry stops
                // construction before any color is resolved.
                toggleTrackResource.Key = "ToggleTrack";
                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider toggleTrackServices = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)cro);
                // For this lookup the parent chain is just the style and __root, because the value
                // goes straight into Style.BasedOn and not into a setter or binding.
                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider toggleTrackTarget = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{style, __root}, (object)typeof(global::Microsoft.Maui.Controls.Style).GetProperty("BasedOn"), new global::Microsoft.Maui.Controls.Internals.INameScope[]{basedOnScope, iNameScope}, (object)cro);
                toggleTrackServices.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), (object)toggleTrackTarget);
                toggleTrackServices.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), (object)toggleTrackTarget);
                toggleTrackServices.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), (object)new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo)new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1347, 54)));
                // ToggleTrack must resolve to a Style. The direct cast at the next step throws
                // InvalidCastException for any other type, while a null result passes the cast.
                object toggleTrack = ((IMarkupExtension)toggleTrackResource).ProvideValue((global::System.IServiceProvider)toggleTrackServices);
                // BasedOn is assigned before any setter is added. Setters from the base style
                // apply to the Border, and this style's own BackgroundColor setter takes
                // precedence for that one property.
                style.BasedOn = (global::Microsoft.Maui.Controls.Style)toggleTrack;
                // The background is themed the same way as the Switch OnColor: one binding
                // extension, one setter and one name scope for the pair.
                backgroundSetter.Property = global::Microsoft.Maui.Controls.VisualElement.BackgroundColorProperty;
                accentLightResource.Key = "LpAccentLight";
                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider accentLightServices = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)cro);
                // The parent chain here includes the background binding extension and setter ahead
                // of the style, so this lookup searches the same levels as the Switch color
                // lookups.
                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider accentLightTarget = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{backgroundTheme, backgroundSetter, style, __root}, (object)typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[]{backgroundScope, iNameScope}, (object)cro);
                accentLightServices.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), (object)accentLightTarget);
                accentLightServices.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), (object)accentLightTarget);
                accentLightServices.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), (object)new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo)new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1349, 17)));
                object accentLight = ((IMarkupExtension)accentLightResource).ProvideValue((global::System.IServiceProvider)accentLightServices);
                backgroundTheme.Light = accentLight;
                // The Dark lookup repeats the Light lookup with the Dark property and the same
                // chain and scopes.
                accentDarkResource.Key = "LpAccentDark";
                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider accentDarkServices = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)cro);
                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider accentDarkTarget = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{backgroundTheme, backgroundSetter, style, __root}, (object)typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[]{backgroundScope, iNameScope}, (object)cro);
                accentDarkServices.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), (object)accentDarkTarget);
                accentDarkServices.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), (object)accentDarkTarget);
                accentDarkServices.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), (object)new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo)new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1349, 17)));
                object accentDark = ((IMarkupExtension)accentDarkResource).ProvideValue((global::System.IServiceProvider)accentDarkServices);
                backgroundTheme.Dark = accentDark;
                // The accent pair is the same as the Switch OnColor pair, so an on Switch and this
                // Border share one color in either theme.
                global::Microsoft.Maui.Controls.AppThemeBinding backgroundBinding = new global::Microsoft.Maui.Controls.AppThemeBinding() {Light = accentLight, Dark = accentDark};
                backgroundSetter.Value = (object)backgroundBinding;
                global::Microsoft.Maui.Controls.Setter backgroundStyleSetter = new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.VisualElement.BackgroundColorProperty, Value = (object)backgroundBinding};
                // This is the only setter the derived style adds; every other property comes from
                // the base style.
                style.Setters.Add(backgroundStyleSetter);
                // Returns the derived style as object. Its BasedOn link still refers to the
                // ToggleTrack style resolved above.
                return style;
            }
            /// <summary>
            /// Builds the Picker style. Two themed color pairs, text from LpTextLight/LpTextDark
            /// and title from LpMutedLight/LpMutedDark, are followed by four fixed setters:
            /// transparent background, the InterRegular font, size 14 and horizontal Fill. In a
            /// light theme a Picker shows LpTextLight text and an LpMutedLight placeholder title;
            /// in a dark theme it shows the Dark counterparts.
            /// </summary>
            internal object cvs() {
                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension textLightResource = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension textDarkResource = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension textColorTheme = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
                global::Microsoft.Maui.Controls.Setter textColorSetter = new global::Microsoft.Maui.Controls.Setter();
                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension mutedLightResource = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension mutedDarkResource = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension titleColorTheme = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
                global::Microsoft.Maui.Controls.Setter titleColorSetter = new global::Microsoft.Maui.Controls.Setter();
                // All setters below target Picker or its base classes, so the style applies only
                // to Picker instances.
                global::Microsoft.Maui.Controls.Style style = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Picker));
                new global::Microsoft.Maui.Controls.Internals.NameScope();
                // Text color and title color each get their own name scope, placed ahead of
                // iNameScope in their lookups.
                global::Microsoft.Maui.Controls.Internals.INameScope textColorScope = new global::Microsoft.Maui.Controls.Internals.NameScope();
                global::Microsoft.Maui.Controls.Internals.INameScope titleColorScope = new global::Microsoft.Maui.Controls.Internals.NameScope();
                new global::Microsoft.Maui.Controls.Internals.NameScope();
                new global::Microsoft.Maui.Controls.Internals.NameScope();
                new global::Microsoft.Maui.Controls.Internals.NameScope();
                new global::Microsoft.Maui.Controls.Internals.NameScope();
                // TextColor covers the selected item's text, distinct from TitleColor set further
                // down.
                textColorSetter.Property = global::Microsoft.Maui.Controls.Picker.TextColorProperty;
                // The text pair here is the same one the Label style uses, so a Picker's text and
                // a Label's text resolve to the same colors in each theme.
                textLightResource.Key = "LpTextLight";
                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider textLightServices = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)cro);
                // The chain starts at the text binding extension and setter, then the style, then
                // __root.
                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider textLightTarget = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{textColorTheme, textColorSetter, style, __root}, (object)typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[]{textColorScope, iNameScope}, (object)cro);
                textLightServices.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), (object)textLightTarget);
                textLightServices.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), (object)textLightTarget);
                textLightServices.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), (object)new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo)new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1372, 17)));
                // The resolved value is kept as object and used both in the binding extension and
                // in the binding built below.
                object textLight = ((IMarkupExtension)textLightResource).ProvideValue((global::System.IServiceProvider)textLightServices);
                textColorTheme.Light = textLight;
                textDarkResource.Key = "LpTextDark";
                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider textDarkServices = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)cro);
                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider textDarkTarget = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{textColorTheme, textColorSetter, style, __root}, (object)typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[]{textColorScope, iNameScope}, (object)cro);
                textDarkServices.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), (object)textDarkTarget);
                textDarkServices.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), (object)textDarkTarget);
                textDarkServices.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), (object)new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo)new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1372, 17)));
                object textDark = ((IMarkupExtension)textDarkResource).ProvideValue((global::System.IServiceProvider)textDarkServices);
                textColorTheme.Dark = textDark;
                // The binding selects textLight or textDark by the current theme and switches when
                // the theme changes.
                global::Microsoft.Maui.Controls.AppThemeBinding textColorBinding = new global::Microsoft.Maui.Controls.AppThemeBinding() {Light = textLight, Dark = textDark};
                textColorSetter.Value = (object)textColorBinding;
                global::Microsoft.Maui.Controls.Setter textColorStyleSetter = new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.Picker.TextColorProperty, Value = (object)textColorBinding};
                style.Setters.Add(textColorStyleSetter);
                // TitleColor applies to the title text, which uses the muted pair so it looks
                // lighter than the selected text.
                titleColorSetter.Property = global::Microsoft.Maui.Controls.Picker.TitleColorProperty;
                mutedLightResource.Key = "LpMutedLight";
                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider mutedLightServices = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)cro);
                // Same lookup shape as for TextColor, but through the title binding extension,
                // setter and scope, so the two pairs never share a target.
                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider mutedLightTarget = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{titleColorTheme, titleColorSetter, style, __root}, (object)typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[]{titleColorScope, iNameScope}, (object)cro);
                mutedLightServices.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), (object)mutedLightTarget);
                mutedLightServices.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), (object)mutedLightTarget);
                mutedLightServices.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), (object)new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo)new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1374, 17)));
                object mutedLight = ((IMarkupExtension)mutedLightResource).ProvideValue((global::System.IServiceProvider)mutedLightServices);
                titleColorTheme.Light = mutedLight;
                // The Dark muted lookup mirrors the Light one with the Dark property.
                mutedDarkResource.Key = "LpMutedDark";
                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider mutedDarkServices = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)cro);
                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider mutedDarkTarget = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{titleColorTheme, titleColorSetter, style, __root}, (object)typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[]{titleColorScope, iNameScope}, (object)cro);
                mutedDarkServices.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), (object)mutedDarkTarget);
                mutedDarkServices.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), (object)mutedDarkTarget);
                mutedDarkServices.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), (object)new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo)new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1374, 17)));
                object mutedDark = ((IMarkupExtension)mutedDarkResource).ProvideValue((global::System.IServiceProvider)mutedDarkServices);
                titleColorTheme.Dark = mutedDark;
                // Trace: in dark mode the title receives LpMutedDark's value while the text
                // receives LpTextDark's.
                global::Microsoft.Maui.Controls.AppThemeBinding titleColorBinding = new global::Microsoft.Maui.Controls.AppThemeBinding() {Light = mutedLight, Dark = mutedDark};
                titleColorSetter.Value = (object)titleColorBinding;
                global::Microsoft.Maui.Controls.Setter titleColorStyleSetter = new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.Picker.TitleColorProperty, Value = (object)titleColorBinding};
                style.Setters.Add(titleColorStyleSetter);
                // Colors.Transparent is a fixed value, so the Picker's own background never
                // changes with the theme and whatever is behind it shows through.
                global::Microsoft.Maui.Controls.Setter backgroundSetter = new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.VisualElement.BackgroundColorProperty, Value = (object)Colors.Transparent};
                style.Setters.Add(backgroundSetter);
                // The font is given as a family name string. It works only if a font is registered
                // under exactly InterRegular.
                global::Microsoft.Maui.Controls.Setter fontFamilySetter = new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.Picker.FontFamilyProperty, Value = (object)"InterRegular"};
                style.Setters.Add(fontFamilySetter);
                // The d suffix keeps the boxed value a double, matching the type of
                // FontSizeProperty.
                global::Microsoft.Maui.Controls.Setter fontSizeSetter = new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.Picker.FontSizeProperty, Value = (object)14d};
                style.Setters.Add(fontSizeSetter);
                // LayoutOptions.Fill stretches the Picker across the width its layout gives it.
                global::Microsoft.Maui.Controls.Setter horizontalOptionsSetter = new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.View.HorizontalOptionsProperty, Value = (object)LayoutOptions.Fill};
                style.Setters.Add(horizontalOptionsSetter);
                // Returns the Picker style as object, with six setters: two themed and four fixed.
                return style;
            }
            /// <summary>
            /// Builds the Label style: the InterBold font at size 16 and the LpTextLight/LpTextDark
            /// pair for TextColor. In a dark theme a Label using this style draws bold 16-point
            /// text in LpTextDark's color, and in a light theme in LpTextLight's.
            /// </summary>
            internal object cvv() {
                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension textLightResource = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension textDarkResource = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension textColorTheme = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
                global::Microsoft.Maui.Controls.Setter textColorSetter = new global::Microsoft.Maui.Controls.Setter();
                // The style targets Label, so every setter below must name a Label property or one
                // inherited from its base classes.
                global::Microsoft.Maui.Controls.Style style = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label));
                new global::Microsoft.Maui.Controls.Internals.NameScope();
                new global::Microsoft.Maui.Controls.Internals.NameScope();
                new global::Microsoft.Maui.Controls.Internals.NameScope();
                // Only the text color lookup needs a name scope, because the font setters involve
                // no resource lookup.
                global::Microsoft.Maui.Controls.Internals.INameScope textColorScope = new global::Microsoft.Maui.Controls.Internals.NameScope();
                // Unlike the other methods, this one adds the fixed font setters before the themed
                // color. Each property is set exactly once, so the order does not change the
                // result.
                global::Microsoft.Maui.Controls.Setter fontFamilySetter = new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.Label.FontFamilyProperty, Value = (object)"InterBold"};
                style.Setters.Add(fontFamilySetter);
                // 16d is boxed as a double, the type of FontSizeProperty.
                global::Microsoft.Maui.Controls.Setter fontSizeSetter = new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.Label.FontSizeProperty, Value = (object)16d};
                style.Setters.Add(fontSizeSetter);
                // TextColor is the only themed property in this style.
                textColorSetter.Property = global::Microsoft.Maui.Controls.Label.TextColorProperty;
                textLightResource.Key = "LpTextLight";
                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider textLightServices = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)cro);
                // Same chain shape as in the Picker style: binding extension, setter, style,
                // __root.
                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider textLightTarget = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{textColorTheme, textColorSetter, style, __root}, (object)typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[]{textColorScope, iNameScope}, (object)cro);
                textLightServices.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), (object)textLightTarget);
                textLightServices.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), (object)textLightTarget);
                textLightServices.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), (object)new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo)new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1442, 17)));
                object textLight = ((IMarkupExtension)textLightResource).ProvideValue((global::System.IServiceProvider)textLightServices);
                textColorTheme.Light = textLight;
                // The Dark lookup repeats the Light one with the Dark property and the same chain.
                textDarkResource.Key = "LpTextDark";
                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider textDarkServices = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)cro);
                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider textDarkTarget = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{textColorTheme, textColorSetter, style, __root}, (object)typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[]{textColorScope, iNameScope}, (object)cro);
                textDarkServices.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), (object)textDarkTarget);
                textDarkServices.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), (object)textDarkTarget);
                textDarkServices.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), (object)new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo)new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1442, 17)));
                object textDark = ((IMarkupExtension)textDarkResource).ProvideValue((global::System.IServiceProvider)textDarkServices);
                textColorTheme.Dark = textDark;
                // The binding holds both resolved colors and picks one from the current app theme,
                // updating when the theme changes.
                global::Microsoft.Maui.Controls.AppThemeBinding textColorBinding = new global::Microsoft.Maui.Controls.AppThemeBinding() {Light = textLight, Dark = textDark};
                textColorSetter.Value = (object)textColorBinding;
                global::Microsoft.Maui.Controls.Setter textColorStyleSetter = new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.Label.TextColorProperty, Value = (object)textColorBinding};
                // Added last, this setter completes a style with three setters.
                style.Setters.Add(textColorStyleSetter);
                // Returns the Label style as object, for the caller to cast back to Style.
                return style;
            }
        }
    }
}
