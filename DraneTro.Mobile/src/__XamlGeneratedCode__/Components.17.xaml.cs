/*
 * Builds seven Style objects for a resource dictionary, one per method on the nested class ab, and
 * returns each as object. Four methods (cyb to cye) make Border styles that inherit the style
 * keyed OaIconBtn and set Background to a brush fetched by key. Three methods (cyf to cyh) make
 * TintedImage styles that inherit OaIconBtnGlyph and set TintColor: two use a light/dark pair
 * chosen by app theme, and one uses fixed white. Every lookup runs through a
 * StaticResourceExtension, given a service provider built from cro, a parent chain ending at
 * __root, and a name-scope list ending at iNameScope. The base styles and colour resources must
 * already be reachable through that chain when a method runs, or the lookup throws.
 */
using System.CodeDom.Compiler;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace __XamlGeneratedCode__
{
    public partial class __Type50D2D500E00ADA5C : global::Microsoft.Maui.Controls.ResourceDictionary
    {
        private sealed partial class ab
        {
            /// <summary>
            /// Returns a Border style based on OaIconBtn whose Background is the LpSuccessBrush
            /// resource. Each call builds and returns a new Style instance, so two calls give two
            /// distinct styles that share the same resolved base style and brush objects.
            /// </summary>
            internal object cyb()
            {
                // Two separate extensions are needed because each lookup carries its own key. This
                // one resolves the base style, and the next resolves the brush; reusing one
                // extension would mean rewriting Key between calls.
                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension provideValue161 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension provideValue162 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                // This setter serves as the target object for the brush lookup, so the lookup sees
                // a parent chain starting at the setter. The setter actually placed in the style
                // is built further down from the resolved value.
                global::Microsoft.Maui.Controls.Setter setter24 = new global::Microsoft.Maui.Controls.Setter();
                // TargetType Border means the style only affects Border elements, and the style
                // returned at the end is this same object.
                global::Microsoft.Maui.Controls.Style style18 = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Border));
                new global::Microsoft.Maui.Controls.Internals.NameScope();
                // Each lookup gets a name scope of its own, listed ahead of iNameScope in the
                // scope array passed to the target provider. This one belongs to the BasedOn
                // lookup, and the next belongs to the Background lookup.
                global::Microsoft.Maui.Controls.Internals.INameScope iNameScope107 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                global::Microsoft.Maui.Controls.Internals.INameScope iNameScope108 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                // The key must name a Style that is already reachable from the parent chain below.
                // A missing key makes ProvideValue throw instead of returning a value, so the
                // order in which the dictionary adds its entries matters.
                provideValue161.Key = "OaIconBtn";
                // A fresh provider per lookup keeps each lookup's target object and target
                // property separate, while cro is passed to every provider in this class.
                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider serviceProvider535 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
                // Parents are listed innermost first: style18, then __root. The target property is
                // Style.BasedOn, which tells the extension which property on which object it is
                // filling and where the resource search starts.
                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider simpleValueTargetProvider585 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{style18, __root}, typeof(global::Microsoft.Maui.Controls.Style).GetProperty("BasedOn"), new global::Microsoft.Maui.Controls.Internals.INameScope[]{iNameScope107, iNameScope}, cro);
                // Both IReferenceProvider and IProvideValueTarget resolve to this same object, so
                // name lookups and target queries see one consistent parent chain.
                serviceProvider535.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), simpleValueTargetProvider585);
                serviceProvider535.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), simpleValueTargetProvider585);
                // This pair is the markup position attached to any error the lookup raises, so a
                // bad key can be traced back to where it was written.
                serviceProvider535.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2167, 57)));
                // Resolution happens once, here, while the style is built. Replacing the OaIconBtn
                // entry afterwards does not change the base of a style already returned.
                object targetObject311 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)provideValue161).ProvideValue(serviceProvider535);
                // The cast throws if the key names something other than a Style. In MAUI, setters
                // from the base apply first, and this style's own setters override them for the
                // same property.
                style18.BasedOn = (global::Microsoft.Maui.Controls.Style)targetObject311;
                // The property is set before the brush is resolved, so the setter already
                // describes its property while it sits in the parent chain.
                setter24.Property = global::Microsoft.Maui.Controls.VisualElement.BackgroundProperty;
                // Same lookup pattern as the base style, with a deeper chain: setter24, then
                // style18, then __root. The target property is now Setter.Value.
                provideValue162.Key = "LpSuccessBrush";
                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider serviceProvider536 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
                // The second name scope created above is used here, again ahead of iNameScope.
                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider simpleValueTargetProvider586 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{setter24, style18, __root}, typeof(global::Microsoft.Maui.Controls.Setter).GetProperty("Value"), new global::Microsoft.Maui.Controls.Internals.INameScope[]{iNameScope108, iNameScope}, cro);
                serviceProvider536.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), simpleValueTargetProvider586);
                serviceProvider536.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), simpleValueTargetProvider586);
                // Column and row differ from the BasedOn lookup, so an error from this lookup
                // points at the brush reference, not at the style's base.
                serviceProvider536.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2168, 39)));
                // The returned brush object is stored by reference. Every Border that gets this
                // style receives the same brush instance.
                object targetObject312 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)provideValue162).ProvideValue(serviceProvider536);
                setter24.Value = targetObject312;
                // The setter added to the style is a fresh one that carries the same property and
                // the resolved brush held in setter24.
                global::Microsoft.Maui.Controls.Setter setter25 = new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.VisualElement.BackgroundProperty, Value=targetObject312};
                // After this, the style has exactly one setter of its own. A Background that comes
                // from OaIconBtn is overridden, and every other property still comes from the
                // base.
                style18.Setters.Add(setter25);
                // Returned as object, so callers cast it back to Style.
                return style18;
            }

            /// <summary>
            /// Same construction as cyb, differing only in the brush key, LpDangerBrush, and the
            /// reported positions. A change to the pattern in one of the four Border methods has to
            /// be repeated in the others to keep the styles alike.
            /// </summary>
            internal object cyc()
            {
                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension provideValue163 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension provideValue164 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                global::Microsoft.Maui.Controls.Setter setter26 = new global::Microsoft.Maui.Controls.Setter();
                // A new Border style, built in the same steps as style18 but entirely independent
                // of it.
                global::Microsoft.Maui.Controls.Style style19 = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Border));
                new global::Microsoft.Maui.Controls.Internals.NameScope();
                global::Microsoft.Maui.Controls.Internals.INameScope iNameScope109 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                global::Microsoft.Maui.Controls.Internals.INameScope iNameScope110 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                // The same base key as cyb, so both styles inherit the very same OaIconBtn
                // instance resolved from the dictionary.
                provideValue163.Key = "OaIconBtn";
                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider serviceProvider537 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
                // The chain is style19, then __root, with the target property BasedOn, just as in
                // cyb.
                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider simpleValueTargetProvider587 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{style19, __root}, typeof(global::Microsoft.Maui.Controls.Style).GetProperty("BasedOn"), new global::Microsoft.Maui.Controls.Internals.INameScope[]{iNameScope109, iNameScope}, cro);
                serviceProvider537.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), simpleValueTargetProvider587);
                serviceProvider537.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), simpleValueTargetProvider587);
                serviceProvider537.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2170, 56)));
                object targetObject313 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)provideValue163).ProvideValue(serviceProvider537);
                // Throws if OaIconBtn is not a Style, exactly as in cyb.
                style19.BasedOn = (global::Microsoft.Maui.Controls.Style)targetObject313;
                setter26.Property = global::Microsoft.Maui.Controls.VisualElement.BackgroundProperty;
                // LpDangerBrush has to be reachable from setter26, style19 or __root, or the
                // lookup throws when this method runs.
                provideValue164.Key = "LpDangerBrush";
                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider serviceProvider538 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
                // The parent chain for the brush starts at setter26, so the search begins at the
                // setter and moves outward.
                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider simpleValueTargetProvider588 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{setter26, style19, __root}, typeof(global::Microsoft.Maui.Controls.Setter).GetProperty("Value"), new global::Microsoft.Maui.Controls.Internals.INameScope[]{iNameScope110, iNameScope}, cro);
                serviceProvider538.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), simpleValueTargetProvider588);
                serviceProvider538.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), simpleValueTargetProvider588);
                serviceProvider538.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2171, 39)));
                object targetObject314 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)provideValue164).ProvideValue(serviceProvider538);
                setter26.Value = targetObject314;
                // As in cyb, the style receives a new setter that holds the same resolved brush.
                global::Microsoft.Maui.Controls.Setter setter27 = new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.VisualElement.BackgroundProperty, Value=targetObject314};
                style19.Setters.Add(setter27);
                // Returns a style whose only setter of its own is Background, set to
                // LpDangerBrush.
                return style19;
            }

            /// <summary>
            /// Same construction as cyb and cyc, here with the brush key LpVioletBrush.
            /// </summary>
            internal object cyd()
            {
                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension provideValue165 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension provideValue166 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                global::Microsoft.Maui.Controls.Setter setter28 = new global::Microsoft.Maui.Controls.Setter();
                global::Microsoft.Maui.Controls.Style style20 = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Border));
                new global::Microsoft.Maui.Controls.Internals.NameScope();
                global::Microsoft.Maui.Controls.Internals.INameScope iNameScope111 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                global::Microsoft.Maui.Controls.Internals.INameScope iNameScope112 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                // The shared base key means a change to OaIconBtn affects all four Border styles
                // the next time they are built.
                provideValue165.Key = "OaIconBtn";
                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider serviceProvider539 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
                // style20 is the innermost parent for the BasedOn lookup.
                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider simpleValueTargetProvider589 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{style20, __root}, typeof(global::Microsoft.Maui.Controls.Style).GetProperty("BasedOn"), new global::Microsoft.Maui.Controls.Internals.INameScope[]{iNameScope111, iNameScope}, cro);
                serviceProvider539.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), simpleValueTargetProvider589);
                serviceProvider539.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), simpleValueTargetProvider589);
                serviceProvider539.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2173, 56)));
                object targetObject315 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)provideValue165).ProvideValue(serviceProvider539);
                // Without a resolved base, this style would only set Background, and every other
                // Border property would keep its default.
                style20.BasedOn = (global::Microsoft.Maui.Controls.Style)targetObject315;
                setter28.Property = global::Microsoft.Maui.Controls.VisualElement.BackgroundProperty;
                // The brush key here is LpVioletBrush; the other three Border methods use
                // different keys.
                provideValue166.Key = "LpVioletBrush";
                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider serviceProvider540 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
                // The chain is setter28, then style20, then __root, with Setter.Value as the
                // target property.
                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider simpleValueTargetProvider590 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{setter28, style20, __root}, typeof(global::Microsoft.Maui.Controls.Setter).GetProperty("Value"), new global::Microsoft.Maui.Controls.Internals.INameScope[]{iNameScope112, iNameScope}, cro);
                serviceProvider540.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), simpleValueTargetProvider590);
                serviceProvider540.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), simpleValueTargetProvider590);
                serviceProvider540.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2174, 39)));
                object targetObject316 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)provideValue166).ProvideValue(serviceProvider540);
                setter28.Value = targetObject316;
                // A new setter carries Background and the resolved LpVioletBrush value into the
                // style.
                global::Microsoft.Maui.Controls.Setter setter29 = new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.VisualElement.BackgroundProperty, Value=targetObject316};
                style20.Setters.Add(setter29);
                // Returns a Border style whose only setter of its own is Background, set to
                // LpVioletBrush.
                return style20;
            }

            /// <summary>
            /// The fourth Border style in the same pattern, with the brush key LpPurpleBrush.
            /// </summary>
            internal object cye()
            {
                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension provideValue167 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension provideValue168 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                global::Microsoft.Maui.Controls.Setter setter30 = new global::Microsoft.Maui.Controls.Setter();
                global::Microsoft.Maui.Controls.Style style21 = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Border));
                new global::Microsoft.Maui.Controls.Internals.NameScope();
                global::Microsoft.Maui.Controls.Internals.INameScope iNameScope113 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                global::Microsoft.Maui.Controls.Internals.INameScope iNameScope114 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                // The same base key as the other Border styles, resolved through style21.
                provideValue167.Key = "OaIconBtn";
                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider serviceProvider541 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider simpleValueTargetProvider591 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{style21, __root}, typeof(global::Microsoft.Maui.Controls.Style).GetProperty("BasedOn"), new global::Microsoft.Maui.Controls.Internals.INameScope[]{iNameScope113, iNameScope}, cro);
                serviceProvider541.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), simpleValueTargetProvider591);
                serviceProvider541.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), simpleValueTargetProvider591);
                serviceProvider541.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2176, 56)));
                object targetObject317 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)provideValue167).ProvideValue(serviceProvider541);
                // The cast throws on a non-Style resource, just as in the other Border methods.
                style21.BasedOn = (global::Microsoft.Maui.Controls.Style)targetObject317;
                setter30.Property = global::Microsoft.Maui.Controls.VisualElement.BackgroundProperty;
                // LpPurpleBrush must resolve through setter30, style21 or __root.
                provideValue168.Key = "LpPurpleBrush";
                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider serviceProvider542 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider simpleValueTargetProvider592 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{setter30, style21, __root}, typeof(global::Microsoft.Maui.Controls.Setter).GetProperty("Value"), new global::Microsoft.Maui.Controls.Internals.INameScope[]{iNameScope114, iNameScope}, cro);
                serviceProvider542.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), simpleValueTargetProvider592);
                serviceProvider542.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), simpleValueTargetProvider592);
                serviceProvider542.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2177, 39)));
                object targetObject318 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)provideValue168).ProvideValue(serviceProvider542);
                // The resolved brush is set on setter30, which serves as the target object for its
                // lookup.
                setter30.Value = targetObject318;
                global::Microsoft.Maui.Controls.Setter setter31 = new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.VisualElement.BackgroundProperty, Value=targetObject318};
                // Only setter31 is added, so the style has one setter of its own: Background.
                style21.Setters.Add(setter31);
                // Returns a Border style whose only setter of its own is Background, set to
                // LpPurpleBrush.
                return style21;
            }

            /// <summary>
            /// Builds a TintedImage style based on OaIconBtnGlyph whose TintColor follows the app
            /// theme: the LpMutedLight resource in light theme and the LpMutedDark resource in dark
            /// theme. It needs three lookups: one base style and two colours.
            /// </summary>
            internal object cyf()
            {
                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension provideValue169 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension provideValue170 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                // One extension per key: the base style, the light colour and the dark colour.
                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension provideValue171 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                // The theme extension is never asked for a value. It only sits at the head of the
                // parent chain for the two colour lookups and records their results in its Light
                // and Dark properties.
                global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension provideValue172 = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
                global::Microsoft.Maui.Controls.Setter setter32 = new global::Microsoft.Maui.Controls.Setter();
                // The target type is TintedImage, so the base style OaIconBtnGlyph must target
                // TintedImage or a type it derives from.
                global::Microsoft.Maui.Controls.Style style22 = new global::Microsoft.Maui.Controls.Style(typeof(global::DraneTro.Mobile.Controls.TintedImage.TintedImage));
                new global::Microsoft.Maui.Controls.Internals.NameScope();
                // The first scope serves the BasedOn lookup; the second is shared by both colour
                // lookups.
                global::Microsoft.Maui.Controls.Internals.INameScope iNameScope115 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                global::Microsoft.Maui.Controls.Internals.INameScope iNameScope116 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                // The glyph styles inherit from OaIconBtnGlyph instead of the Border base key used
                // above, because they target image elements, not borders.
                provideValue169.Key = "OaIconBtnGlyph";
                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider serviceProvider543 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
                // The chain is style22, then __root, with Style.BasedOn as the target property,
                // just as in the Border methods.
                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider simpleValueTargetProvider593 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{style22, __root}, typeof(global::Microsoft.Maui.Controls.Style).GetProperty("BasedOn"), new global::Microsoft.Maui.Controls.Internals.INameScope[]{iNameScope115, iNameScope}, cro);
                serviceProvider543.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), simpleValueTargetProvider593);
                serviceProvider543.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), simpleValueTargetProvider593);
                serviceProvider543.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2187, 79)));
                object targetObject319 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)provideValue169).ProvideValue(serviceProvider543);
                // Throws if OaIconBtnGlyph resolves to something other than a Style.
                style22.BasedOn = (global::Microsoft.Maui.Controls.Style)targetObject319;
                // The setter targets the TintColor bindable property of TintedImage, not a
                // property of VisualElement.
                setter32.Property = global::DraneTro.Mobile.Controls.TintedImage.TintedImage.TintColorProperty;
                // This colour applies while the app is in light theme.
                provideValue170.Key = "LpMutedLight";
                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider serviceProvider544 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
                // The chain is four deep: provideValue172, setter32, style22, __root. The target
                // property is AppThemeBindingExtension.Light, so the lookup knows it is filling
                // the light half of the pair.
                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider simpleValueTargetProvider594 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{provideValue172, setter32, style22, __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[]{iNameScope116, iNameScope}, cro);
                serviceProvider544.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), simpleValueTargetProvider594);
                serviceProvider544.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), simpleValueTargetProvider594);
                serviceProvider544.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2188, 38)));
                // Fails at build time if LpMutedLight is missing, even when the app only ever runs
                // in dark theme, because both colours are resolved up front.
                object targetObject320 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)provideValue170).ProvideValue(serviceProvider544);
                provideValue172.Light = targetObject320;
                // This colour applies while the app is in dark theme.
                provideValue171.Key = "LpMutedDark";
                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider serviceProvider545 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
                // The same chain and the same name scope as the light lookup; only the target
                // property changes, to Dark.
                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider simpleValueTargetProvider595 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{provideValue172, setter32, style22, __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[]{iNameScope116, iNameScope}, cro);
                serviceProvider545.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), simpleValueTargetProvider595);
                serviceProvider545.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), simpleValueTargetProvider595);
                // Both colour lookups report the same position because they come from one theme
                // expression, so an error here does not show whether the light or the dark key
                // failed.
                serviceProvider545.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2188, 38)));
                // The dark colour is resolved eagerly, just like the light one.
                object targetObject321 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)provideValue171).ProvideValue(serviceProvider545);
                provideValue172.Dark = targetObject321;
                // AppThemeBinding picks Light or Dark according to the current app theme when the
                // style is applied, and re-applies when the theme changes. For example, switching
                // the device to dark theme swaps the tint from the LpMutedLight value to the
                // LpMutedDark value without rebuilding the style.
                global::Microsoft.Maui.Controls.AppThemeBinding appThemeBinding2 = new global::Microsoft.Maui.Controls.AppThemeBinding() {Light = targetObject320, Dark=targetObject321};
                // setter32 receives the theme binding, matching the setter that goes into the
                // style.
                setter32.Value = appThemeBinding2;
                // The setter in the style carries the AppThemeBinding itself, not a fixed colour,
                // which is what lets the tint follow theme changes.
                global::Microsoft.Maui.Controls.Setter setter33 = new global::Microsoft.Maui.Controls.Setter() {Property = global::DraneTro.Mobile.Controls.TintedImage.TintedImage.TintColorProperty, Value=appThemeBinding2};
                // This is the only setter the style defines; all other glyph settings come from
                // OaIconBtnGlyph.
                style22.Setters.Add(setter33);
                // Returns the theme-aware TintedImage style.
                return style22;
            }

            /// <summary>
            /// Same construction as cyf, but the tint pair comes from OnAccentTextLight and
            /// OnAccentTextDark, so the glyph colour still switches with the theme.
            /// </summary>
            internal object cyg()
            {
                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension provideValue173 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension provideValue174 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension provideValue175 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension provideValue176 = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
                global::Microsoft.Maui.Controls.Setter setter34 = new global::Microsoft.Maui.Controls.Setter();
                global::Microsoft.Maui.Controls.Style style23 = new global::Microsoft.Maui.Controls.Style(typeof(global::DraneTro.Mobile.Controls.TintedImage.TintedImage));
                new global::Microsoft.Maui.Controls.Internals.NameScope();
                global::Microsoft.Maui.Controls.Internals.INameScope iNameScope117 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                global::Microsoft.Maui.Controls.Internals.INameScope iNameScope118 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                // The same base as cyf and cyh, so the three glyph styles differ only in
                // TintColor.
                provideValue173.Key = "OaIconBtnGlyph";
                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider serviceProvider546 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
                // The chain is style23, then __root, with the target property BasedOn.
                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider simpleValueTargetProvider596 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{style23, __root}, typeof(global::Microsoft.Maui.Controls.Style).GetProperty("BasedOn"), new global::Microsoft.Maui.Controls.Internals.INameScope[]{iNameScope117, iNameScope}, cro);
                serviceProvider546.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), simpleValueTargetProvider596);
                serviceProvider546.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), simpleValueTargetProvider596);
                serviceProvider546.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2190, 80)));
                object targetObject322 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)provideValue173).ProvideValue(serviceProvider546);
                // Throws if OaIconBtnGlyph is not a Style.
                style23.BasedOn = (global::Microsoft.Maui.Controls.Style)targetObject322;
                setter34.Property = global::DraneTro.Mobile.Controls.TintedImage.TintedImage.TintColorProperty;
                // The light-theme colour for this style.
                provideValue174.Key = "OnAccentTextLight";
                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider serviceProvider547 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
                // The theme extension heads the chain, with Light as the target property, just as
                // in cyf.
                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider simpleValueTargetProvider597 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{provideValue176, setter34, style23, __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[]{iNameScope118, iNameScope}, cro);
                serviceProvider547.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), simpleValueTargetProvider597);
                serviceProvider547.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), simpleValueTargetProvider597);
                serviceProvider547.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2191, 38)));
                // A missing key throws here, so both keys must exist even if only one theme is
                // ever used.
                object targetObject323 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)provideValue174).ProvideValue(serviceProvider547);
                provideValue176.Light = targetObject323;
                // The dark-theme colour for this style.
                provideValue175.Key = "OnAccentTextDark";
                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider serviceProvider548 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
                // The dark lookup reuses iNameScope118, the same scope as the light lookup.
                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider simpleValueTargetProvider598 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{provideValue176, setter34, style23, __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[]{iNameScope118, iNameScope}, cro);
                serviceProvider548.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), simpleValueTargetProvider598);
                serviceProvider548.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), simpleValueTargetProvider598);
                serviceProvider548.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2191, 38)));
                // Resolved eagerly along with the light colour.
                object targetObject324 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)provideValue175).ProvideValue(serviceProvider548);
                provideValue176.Dark = targetObject324;
                // The binding selects between the two resolved colours according to the current
                // app theme and updates when the theme changes.
                global::Microsoft.Maui.Controls.AppThemeBinding appThemeBinding3 = new global::Microsoft.Maui.Controls.AppThemeBinding() {Light = targetObject323, Dark=targetObject324};
                setter34.Value = appThemeBinding3;
                // The style's setter holds the binding, so the tint stays tied to the theme.
                global::Microsoft.Maui.Controls.Setter setter35 = new global::Microsoft.Maui.Controls.Setter() {Property = global::DraneTro.Mobile.Controls.TintedImage.TintedImage.TintColorProperty, Value=appThemeBinding3};
                style23.Setters.Add(setter35);
                // Returns the theme-aware TintedImage style.
                return style23;
            }

            /// <summary>
            /// The simplest of the three glyph styles: it inherits OaIconBtnGlyph and sets
            /// TintColor to white, with no colour lookup and no theme switch, so the glyph looks
            /// the same in light and dark theme. The only lookup that can fail is the base-style
            /// lookup.
            /// </summary>
            internal object cyh()
            {
                // Only one extension is needed, because the tint is a literal and not a resource.
                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension provideValue177 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                // A TintedImage style, built like style22 and style23.
                global::Microsoft.Maui.Controls.Style style24 = new global::Microsoft.Maui.Controls.Style(typeof(global::DraneTro.Mobile.Controls.TintedImage.TintedImage));
                new global::Microsoft.Maui.Controls.Internals.NameScope();
                // The scope for the single BasedOn lookup, listed ahead of iNameScope.
                global::Microsoft.Maui.Controls.Internals.INameScope iNameScope119 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                new global::Microsoft.Maui.Controls.Internals.NameScope();
                // The same base key as the other two glyph styles.
                provideValue177.Key = "OaIconBtnGlyph";
                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider serviceProvider549 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
                // The chain is style24, then __root, with the target property Style.BasedOn.
                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider simpleValueTargetProvider599 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{style24, __root}, typeof(global::Microsoft.Maui.Controls.Style).GetProperty("BasedOn"), new global::Microsoft.Maui.Controls.Internals.INameScope[]{iNameScope119, iNameScope}, cro);
                serviceProvider549.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), simpleValueTargetProvider599);
                serviceProvider549.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), simpleValueTargetProvider599);
                // The markup position reported if the base-style lookup fails.
                serviceProvider549.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2194, 78)));
                object targetObject325 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)provideValue177).ProvideValue(serviceProvider549);
                // Throws if the resolved resource is not a Style.
                style24.BasedOn = (global::Microsoft.Maui.Controls.Style)targetObject325;
                // Colors.White is a fixed value from Microsoft.Maui.Graphics, so nothing in the
                // dictionary affects this tint, and a theme change leaves it white.
                global::Microsoft.Maui.Controls.Setter setter36 = new global::Microsoft.Maui.Controls.Setter() {Property = global::DraneTro.Mobile.Controls.TintedImage.TintedImage.TintColorProperty, Value=global::Microsoft.Maui.Graphics.Colors.White};
                // One setter of its own, TintColor. It overrides any TintColor set in
                // OaIconBtnGlyph.
                style24.Setters.Add(setter36);
                // Returns the fixed-white TintedImage style.
                return style24;
            }
        }
    }
}
