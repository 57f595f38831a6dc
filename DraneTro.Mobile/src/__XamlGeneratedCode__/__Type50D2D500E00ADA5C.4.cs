/*
 * Builds six Style objects: five for Label and one for TintedImage. Each style combines fixed
 * setters (font size, family, alignment, sizing) with a color that follows the app's light or dark
 * theme. Every method runs the same sequence: create the style and its fixed setters, resolve a
 * light and a dark color key through StaticResourceExtension with a service provider that
 * describes where the value will land, then wrap both results in an AppThemeBinding added to the
 * style as a setter. All six share the cro object, the __root instance and the iNameScope scope of
 * the enclosing class, and each returns a new Style typed as object. No method changes anything
 * another reads, so they can run in any order, but the color keys must be resolvable when a method
 * runs.
 */
namespace __XamlGeneratedCode__ {
    using global::Microsoft.Maui.Controls.Xaml;
    using global::Microsoft.Maui.Controls.Xaml.Diagnostics;
    using global::Microsoft.Maui.Controls.Xaml.Internals;
    using global::System;
    using global::System.ComponentModel;
    using global::System.Diagnostics;
    using global::System.Xml.Schema;
    using global::Microsoft.Maui;
    using global::Microsoft.Maui.Controls;
    using global::Microsoft.Maui.Controls.Internals;
    using global::Microsoft.Maui.Controls.StyleSheets;
    using global::Microsoft.Maui.Graphics;
    using global::DraneTro.Mobile.Controls.TintedImage;

    public partial class __Type50D2D500E00ADA5C : global::Microsoft.Maui.Controls.ResourceDictionary {

        private sealed partial class ab {

            /// <summary>
            /// Returns a Label style with font size 13 whose text color comes from the
            /// LpDangerTextLight and LpDangerTextDark resources, picked by the current theme.
            /// </summary>
            internal object czs() {
                StaticResourceExtension lightResource = new StaticResourceExtension();
                StaticResourceExtension darkResource = new StaticResourceExtension();
                // Holds the two resolved colors as Light and Dark. It also sits first in the
                // parent chain passed to each lookup, but the binding that is returned is built
                // directly from the resolved values rather than from this extension.
                AppThemeBindingExtension themeExtension = new AppThemeBindingExtension();
                // Receives the theme binding and appears second in the lookup chain, as the object
                // whose value is being set.
                Setter colorSetter = new Setter();
                // Setting the target type ties the style to Label, so the Label bindable
                // properties below are the ones it can set.
                Style style = new Style(typeof(Label));
                // This new scope goes ahead of the shared iNameScope in each provider's scope
                // array, so name lookups check it first and fall back to the shared scope.
                Microsoft.Maui.Controls.Internals.INameScope scope = new NameScope();
                Setter fontSizeSetter = new Setter {Property=Label.FontSizeProperty, Value=13D};
                style.Setters.Add(fontSizeSetter);
                colorSetter.Property = Label.TextColorProperty;
                lightResource.Key = "LpDangerTextLight";
                XamlServiceProvider service_provider = new XamlServiceProvider((object)cro);
                // The parent objects are listed innermost first: theme extension, setter, style,
                // then __root. A static-resource lookup walks them outward, so a key defined in
                // __root's dictionary is found after any closer owner. The target property is
                // AppThemeBindingExtension.Light, found by reflection.
                SimpleValueTargetProvider value_provider = new SimpleValueTargetProvider(new object[]{themeExtension, colorSetter, style, __root}, typeof(AppThemeBindingExtension).GetProperty("Light"), new Microsoft.Maui.Controls.Internals.INameScope[] {scope, iNameScope}, (object)cro);
                // One provider is registered under both IReferenceProvider and
                // IProvideValueTarget, so the reference lookup and the target query see the same
                // object chain.
                service_provider.Add(typeof(IReferenceProvider), value_provider);
                service_provider.Add(typeof(IProvideValueTarget), value_provider);
                // Gives the lookup a position in the markup, so an error for an unresolvable key
                // can point to where it was written.
                service_provider.Add(typeof(IXmlLineInfoProvider), new XmlLineInfoProvider(new XmlLineInfo(2591, 17)));
                // The key is resolved now, once. As with any static resource, later replacing the
                // dictionary entry does not change the value already captured here.
                object lightValue = ((IMarkupExtension)lightResource).ProvideValue((IServiceProvider)service_provider);
                themeExtension.Light = lightValue;
                darkResource.Key = "LpDangerTextDark";
                // A second provider is built instead of reusing the first, because its target
                // property is Dark rather than Light. Sharing one provider would report the wrong
                // target for this lookup.
                XamlServiceProvider service_provider_1 = new XamlServiceProvider((object)cro);
                SimpleValueTargetProvider value_provider_1 = new SimpleValueTargetProvider(new object[]{themeExtension, colorSetter, style, __root}, typeof(AppThemeBindingExtension).GetProperty("Dark"), new Microsoft.Maui.Controls.Internals.INameScope[] {scope, iNameScope}, (object)cro);
                service_provider_1.Add(typeof(IReferenceProvider), value_provider_1);
                service_provider_1.Add(typeof(IProvideValueTarget), value_provider_1);
                service_provider_1.Add(typeof(IXmlLineInfoProvider), new XmlLineInfoProvider(new XmlLineInfo(2591, 17)));
                object darkValue = ((IMarkupExtension)darkResource).ProvideValue((IServiceProvider)service_provider_1);
                themeExtension.Dark = darkValue;
                // AppThemeBinding returns Light or Dark according to the current app theme and
                // re-evaluates when the theme changes. The label recolors without the style being
                // rebuilt.
                AppThemeBinding themeBinding = new AppThemeBinding {Light=(object)lightValue, Dark=(object)darkValue};
                colorSetter.Value = (object)themeBinding;
                // This setter is the one added to the style. It carries the same binding instance
                // that colorSetter was given.
                Setter textColorSetter = new Setter {Property=Label.TextColorProperty, Value=(object)themeBinding};
                style.Setters.Add(textColorSetter);
                return style;
            }
            /// <summary>
            /// Returns a Label style using the InterSemiBold family at size 14 with tail
            /// truncation, colored from LpTextLight or LpTextDark by theme.
            /// </summary>
            internal object czu() {
                StaticResourceExtension lightResource = new StaticResourceExtension();
                StaticResourceExtension darkResource = new StaticResourceExtension();
                AppThemeBindingExtension themeExtension = new AppThemeBindingExtension();
                Setter colorSetter = new Setter();
                Style style = new Style(typeof(Label));
                Microsoft.Maui.Controls.Internals.INameScope scope = new NameScope();
                // The family is passed as a plain string, so it must match a font name the app can
                // resolve.
                Setter fontFamilySetter = new Setter {Property=Label.FontFamilyProperty, Value="InterSemiBold"};
                style.Setters.Add(fontFamilySetter);
                Setter fontSizeSetter = new Setter {Property=Label.FontSizeProperty, Value=14D};
                style.Setters.Add(fontSizeSetter);
                // TailTruncation keeps the text to one line and cuts it at the end with an
                // ellipsis when it does not fit, instead of wrapping.
                Setter lineBreakSetter = new Setter {Property=Label.LineBreakModeProperty, Value=LineBreakMode.TailTruncation};
                style.Setters.Add(lineBreakSetter);
                colorSetter.Property = Label.TextColorProperty;
                lightResource.Key = "LpTextLight";
                XamlServiceProvider service_provider = new XamlServiceProvider((object)cro);
                // Same parent chain and target as the other light lookups: the theme extension's
                // Light property, with __root as the outermost owner searched.
                SimpleValueTargetProvider value_provider = new SimpleValueTargetProvider(new object[]{themeExtension, colorSetter, style, __root}, typeof(AppThemeBindingExtension).GetProperty("Light"), new Microsoft.Maui.Controls.Internals.INameScope[] {scope, iNameScope}, (object)cro);
                service_provider.Add(typeof(IReferenceProvider), value_provider);
                service_provider.Add(typeof(IProvideValueTarget), value_provider);
                service_provider.Add(typeof(IXmlLineInfoProvider), new XmlLineInfoProvider(new XmlLineInfo(2610, 17)));
                object lightValue = ((IMarkupExtension)lightResource).ProvideValue((IServiceProvider)service_provider);
                themeExtension.Light = lightValue;
                darkResource.Key = "LpTextDark";
                XamlServiceProvider service_provider_1 = new XamlServiceProvider((object)cro);
                // A separate provider targets the Dark property, mirroring the light lookup above.
                SimpleValueTargetProvider value_provider_1 = new SimpleValueTargetProvider(new object[]{themeExtension, colorSetter, style, __root}, typeof(AppThemeBindingExtension).GetProperty("Dark"), new Microsoft.Maui.Controls.Internals.INameScope[] {scope, iNameScope}, (object)cro);
                service_provider_1.Add(typeof(IReferenceProvider), value_provider_1);
                service_provider_1.Add(typeof(IProvideValueTarget), value_provider_1);
                service_provider_1.Add(typeof(IXmlLineInfoProvider), new XmlLineInfoProvider(new XmlLineInfo(2610, 17)));
                object darkValue = ((IMarkupExtension)darkResource).ProvideValue((IServiceProvider)service_provider_1);
                themeExtension.Dark = darkValue;
                // Both theme colors are captured together, so switching themes only selects
                // between these two values and does not look up the keys again.
                AppThemeBinding themeBinding = new AppThemeBinding {Light=(object)lightValue, Dark=(object)darkValue};
                colorSetter.Value = (object)themeBinding;
                Setter textColorSetter = new Setter {Property=Label.TextColorProperty, Value=(object)themeBinding};
                style.Setters.Add(textColorSetter);
                return style;
            }
            /// <summary>
            /// Returns a Label style at size 13 colored from LpMutedLight or LpMutedDark by theme.
            /// Only the key names differ from the style built by czs.
            /// </summary>
            internal object czv() {
                StaticResourceExtension lightResource = new StaticResourceExtension();
                StaticResourceExtension darkResource = new StaticResourceExtension();
                AppThemeBindingExtension themeExtension = new AppThemeBindingExtension();
                Setter colorSetter = new Setter();
                Style style = new Style(typeof(Label));
                Microsoft.Maui.Controls.Internals.INameScope scope = new NameScope();
                Setter fontSizeSetter = new Setter {Property=Label.FontSizeProperty, Value=13D};
                style.Setters.Add(fontSizeSetter);
                colorSetter.Property = Label.TextColorProperty;
                lightResource.Key = "LpMutedLight";
                XamlServiceProvider service_provider = new XamlServiceProvider((object)cro);
                // The lookup chain ends at __root; a muted key missing from every object in the
                // chain cannot be resolved.
                SimpleValueTargetProvider value_provider = new SimpleValueTargetProvider(new object[]{themeExtension, colorSetter, style, __root}, typeof(AppThemeBindingExtension).GetProperty("Light"), new Microsoft.Maui.Controls.Internals.INameScope[] {scope, iNameScope}, (object)cro);
                service_provider.Add(typeof(IReferenceProvider), value_provider);
                service_provider.Add(typeof(IProvideValueTarget), value_provider);
                service_provider.Add(typeof(IXmlLineInfoProvider), new XmlLineInfoProvider(new XmlLineInfo(2617, 17)));
                // Resolved once at build time; the light color is fixed for the lifetime of this
                // style instance.
                object lightValue = ((IMarkupExtension)lightResource).ProvideValue((IServiceProvider)service_provider);
                themeExtension.Light = lightValue;
                darkResource.Key = "LpMutedDark";
                XamlServiceProvider service_provider_1 = new XamlServiceProvider((object)cro);
                SimpleValueTargetProvider value_provider_1 = new SimpleValueTargetProvider(new object[]{themeExtension, colorSetter, style, __root}, typeof(AppThemeBindingExtension).GetProperty("Dark"), new Microsoft.Maui.Controls.Internals.INameScope[] {scope, iNameScope}, (object)cro);
                service_provider_1.Add(typeof(IReferenceProvider), value_provider_1);
                service_provider_1.Add(typeof(IProvideValueTarget), value_provider_1);
                service_provider_1.Add(typeof(IXmlLineInfoProvider), new XmlLineInfoProvider(new XmlLineInfo(2617, 17)));
                object darkValue = ((IMarkupExtension)darkResource).ProvideValue((IServiceProvider)service_provider_1);
                themeExtension.Dark = darkValue;
                // The binding holds both muted colors and switches between them as the app theme
                // changes.
                AppThemeBinding themeBinding = new AppThemeBinding {Light=(object)lightValue, Dark=(object)darkValue};
                colorSetter.Value = (object)themeBinding;
                Setter textColorSetter = new Setter {Property=Label.TextColorProperty, Value=(object)themeBinding};
                style.Setters.Add(textColorSetter);
                return style;
            }
            /// <summary>
            /// Returns a Label style using InterSemiBold at size 12.5, vertically centered, colored
            /// from LpAccentLight or LpAccentDark by theme.
            /// </summary>
            internal object czw() {
                StaticResourceExtension lightResource = new StaticResourceExtension();
                StaticResourceExtension darkResource = new StaticResourceExtension();
                AppThemeBindingExtension themeExtension = new AppThemeBindingExtension();
                Setter colorSetter = new Setter();
                Style style = new Style(typeof(Label));
                Microsoft.Maui.Controls.Internals.INameScope scope = new NameScope();
                Setter fontFamilySetter = new Setter {Property=Label.FontFamilyProperty, Value="InterSemiBold"};
                style.Setters.Add(fontFamilySetter);
                // 12.5 is a double, so fractional font sizes are allowed here.
                Setter fontSizeSetter = new Setter {Property=Label.FontSizeProperty, Value=12.5D};
                style.Setters.Add(fontSizeSetter);
                // Centering applies within whatever vertical space the parent layout gives the
                // label; it has no effect when the label fills that space exactly.
                Setter verticalOptionsSetter = new Setter {Property=View.VerticalOptionsProperty, Value=LayoutOptions.Center};
                style.Setters.Add(verticalOptionsSetter);
                colorSetter.Property = Label.TextColorProperty;
                lightResource.Key = "LpAccentLight";
                XamlServiceProvider service_provider = new XamlServiceProvider((object)cro);
                // The same provider pattern as the other lookups, with the accent light key as the
                // value being resolved.
                SimpleValueTargetProvider value_provider = new SimpleValueTargetProvider(new object[]{themeExtension, colorSetter, style, __root}, typeof(AppThemeBindingExtension).GetProperty("Light"), new Microsoft.Maui.Controls.Internals.INameScope[] {scope, iNameScope}, (object)cro);
                service_provider.Add(typeof(IReferenceProvider), value_provider);
                service_provider.Add(typeof(IProvideValueTarget), value_provider);
                service_provider.Add(typeof(IXmlLineInfoProvider), new XmlLineInfoProvider(new XmlLineInfo(2626, 17)));
                object lightValue = ((IMarkupExtension)lightResource).ProvideValue((IServiceProvider)service_provider);
                themeExtension.Light = lightValue;
                darkResource.Key = "LpAccentDark";
                XamlServiceProvider service_provider_1 = new XamlServiceProvider((object)cro);
                SimpleValueTargetProvider value_provider_1 = new SimpleValueTargetProvider(new object[]{themeExtension, colorSetter, style, __root}, typeof(AppThemeBindingExtension).GetProperty("Dark"), new Microsoft.Maui.Controls.Internals.INameScope[] {scope, iNameScope}, (object)cro);
                service_provider_1.Add(typeof(IReferenceProvider), value_provider_1);
                service_provider_1.Add(typeof(IProvideValueTarget), value_provider_1);
                service_provider_1.Add(typeof(IXmlLineInfoProvider), new XmlLineInfoProvider(new XmlLineInfo(2626, 17)));
                object darkValue = ((IMarkupExtension)darkResource).ProvideValue((IServiceProvider)service_provider_1);
                themeExtension.Dark = darkValue;
                // The accent binding built here holds the same two keys as the TintedImage style
                // below, so both elements follow the same accent color in either theme.
                AppThemeBinding themeBinding = new AppThemeBinding {Light=(object)lightValue, Dark=(object)darkValue};
                colorSetter.Value = (object)themeBinding;
                Setter textColorSetter = new Setter {Property=Label.TextColorProperty, Value=(object)themeBinding};
                style.Setters.Add(textColorSetter);
                return style;
            }
            /// <summary>
            /// Returns a TintedImage style that requests a 14 by 14 size, centers vertically and
            /// ignores touch input. Its tint color follows LpAccentLight or LpAccentDark by theme.
            /// </summary>
            internal object czx() {
                StaticResourceExtension lightResource = new StaticResourceExtension();
                StaticResourceExtension darkResource = new StaticResourceExtension();
                AppThemeBindingExtension themeExtension = new AppThemeBindingExtension();
                Setter tintSetter = new Setter();
                // The target type is TintedImage, so its TintColorProperty can be set alongside
                // inherited View properties.
                Style style = new Style(typeof(TintedImage));
                Microsoft.Maui.Controls.Internals.INameScope scope = new NameScope();
                // Width and height are requests, so a parent layout can still give the image a
                // different final size.
                Setter widthSetter = new Setter {Property=View.WidthRequestProperty, Value=14D};
                style.Setters.Add(widthSetter);
                Setter heightSetter = new Setter {Property=View.HeightRequestProperty, Value=14D};
                style.Setters.Add(heightSetter);
                Setter verticalOptionsSetter = new Setter {Property=View.VerticalOptionsProperty, Value=LayoutOptions.Center};
                style.Setters.Add(verticalOptionsSetter);
                // With InputTransparent set to true, the image takes no touch input, and taps
                // reach whatever element lies under it.
                Setter inputTransparentSetter = new Setter {Property=View.InputTransparentProperty, Value=true};
                style.Setters.Add(inputTransparentSetter);
                // The setter targets TintColorProperty instead of a text color, so the theme
                // binding recolors the image rather than text.
                tintSetter.Property = TintedImage.TintColorProperty;
                lightResource.Key = "LpAccentLight";
                XamlServiceProvider service_provider = new XamlServiceProvider((object)cro);
                // The tint setter, not a color setter, sits in the parent chain, so the lookup
                // reports TintedImage's tint as the property being set.
                SimpleValueTargetProvider value_provider = new SimpleValueTargetProvider(new object[]{themeExtension, tintSetter, style, __root}, typeof(AppThemeBindingExtension).GetProperty("Light"), new Microsoft.Maui.Controls.Internals.INameScope[] {scope, iNameScope}, (object)cro);
                service_provider.Add(typeof(IReferenceProvider), value_provider);
                service_provider.Add(typeof(IProvideValueTarget), value_provider);
                service_provider.Add(typeof(IXmlLineInfoProvider), new XmlLineInfoProvider(new XmlLineInfo(2633, 38)));
                object lightValue = ((IMarkupExtension)lightResource).ProvideValue((IServiceProvider)service_provider);
                themeExtension.Light = lightValue;
                darkResource.Key = "LpAccentDark";
                XamlServiceProvider service_provider_1 = new XamlServiceProvider((object)cro);
                SimpleValueTargetProvider value_provider_1 = new SimpleValueTargetProvider(new object[]{themeExtension, tintSetter, style, __root}, typeof(AppThemeBindingExtension).GetProperty("Dark"), new Microsoft.Maui.Controls.Internals.INameScope[] {scope, iNameScope}, (object)cro);
                service_provider_1.Add(typeof(IReferenceProvider), value_provider_1);
                service_provider_1.Add(typeof(IProvideValueTarget), value_provider_1);
                service_provider_1.Add(typeof(IXmlLineInfoProvider), new XmlLineInfoProvider(new XmlLineInfo(2633, 38)));
                object darkValue = ((IMarkupExtension)darkResource).ProvideValue((IServiceProvider)service_provider_1);
                themeExtension.Dark = darkValue;
                // Both accent values are resolved before this point, and the binding only chooses
                // between them when the theme changes.
                AppThemeBinding themeBinding = new AppThemeBinding {Light=(object)lightValue, Dark=(object)darkValue};
                tintSetter.Value = (object)themeBinding;
                // Adding this setter is what makes the theme-dependent tint part of the style.
                // Without it the image keeps whatever tint it otherwise has.
                Setter tintColorSetter = new Setter {Property=TintedImage.TintColorProperty, Value=(object)themeBinding};
                style.Setters.Add(tintColorSetter);
                return style;
            }
            /// <summary>
            /// Returns a Label style at size 14 with centered text and a 16 by 32 margin, colored
            /// from LpMutedLight or LpMutedDark by theme.
            /// </summary>
            internal object daa() {
                StaticResourceExtension lightResource = new StaticResourceExtension();
                StaticResourceExtension darkResource = new StaticResourceExtension();
                AppThemeBindingExtension themeExtension = new AppThemeBindingExtension();
                Setter colorSetter = new Setter();
                Style style = new Style(typeof(Label));
                Microsoft.Maui.Controls.Internals.INameScope scope = new NameScope();
                Setter fontSizeSetter = new Setter {Property=Label.FontSizeProperty, Value=14D};
                style.Setters.Add(fontSizeSetter);
                // This centers the text lines inside the label's own width, which differs from
                // positioning the label within its parent.
                Setter alignmentSetter = new Setter {Property=Label.HorizontalTextAlignmentProperty, Value=TextAlignment.Center};
                style.Setters.Add(alignmentSetter);
                // With two values, Thickness sets horizontal then vertical: 16 on the left and
                // right, 32 on the top and bottom.
                Setter marginSetter = new Setter {Property=View.MarginProperty, Value=new Thickness(16, 32)};
                style.Setters.Add(marginSetter);
                colorSetter.Property = Label.TextColorProperty;
                lightResource.Key = "LpMutedLight";
                XamlServiceProvider service_provider = new XamlServiceProvider((object)cro);
                // The same muted light key as czv, resolved through this style's own parent chain.
                SimpleValueTargetProvider value_provider = new SimpleValueTargetProvider(new object[]{themeExtension, colorSetter, style, __root}, typeof(AppThemeBindingExtension).GetProperty("Light"), new Microsoft.Maui.Controls.Internals.INameScope[] {scope, iNameScope}, (object)cro);
                service_provider.Add(typeof(IReferenceProvider), value_provider);
                service_provider.Add(typeof(IProvideValueTarget), value_provider);
                service_provider.Add(typeof(IXmlLineInfoProvider), new XmlLineInfoProvider(new XmlLineInfo(2661, 17)));
                object lightValue = ((IMarkupExtension)lightResource).ProvideValue((IServiceProvider)service_provider);
                themeExtension.Light = lightValue;
                darkResource.Key = "LpMutedDark";
                XamlServiceProvider service_provider_1 = new XamlServiceProvider((object)cro);
                SimpleValueTargetProvider value_provider_1 = new SimpleValueTargetProvider(new object[]{themeExtension, colorSetter, style, __root}, typeof(AppThemeBindingExtension).GetProperty("Dark"), new Microsoft.Maui.Controls.Internals.INameScope[] {scope, iNameScope}, (object)cro);
                service_provider_1.Add(typeof(IReferenceProvider), value_provider_1);
                service_provider_1.Add(typeof(IProvideValueTarget), value_provider_1);
                service_provider_1.Add(typeof(IXmlLineInfoProvider), new XmlLineInfoProvider(new XmlLineInfo(2661, 17)));
                object darkValue = ((IMarkupExtension)darkResource).ProvideValue((IServiceProvider)service_provider_1);
                themeExtension.Dark = darkValue;
                // The binding selects between the two muted colors by theme, the same pair used by
                // the style built in czv.
                AppThemeBinding themeBinding = new AppThemeBinding {Light=(object)lightValue, Dark=(object)darkValue};
                colorSetter.Value = (object)themeBinding;
                // The color setter goes in last, after size, alignment and margin. No property is
                // set twice, so the order of setters does not change the result.
                Setter textColorSetter = new Setter {Property=Label.TextColorProperty, Value=(object)themeBinding};
                style.Setters.Add(textColorSetter);
                return style;
            }
        }
    }
}
