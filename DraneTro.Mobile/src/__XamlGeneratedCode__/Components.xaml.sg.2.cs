/*
 * Builds four Style objects for a resource dictionary: two for Border and two for Span, each
 * returned as object from its own method. Each method first creates every markup helper and setter
 * it needs. It then resolves each StaticResource key through a fresh XamlServiceProvider that
 * carries the target-object chain, a pair of name scopes and a source position. The Border styles
 * inherit from the "ItemRowPill" style and bind Background and Stroke to a color resource passed
 * through "ColorAlphaConverter". The Span styles set font values and a theme-dependent TextColor
 * through AppThemeBinding. The methods share no state beyond reading this.cro, __root and
 * iNameScope, and each call returns a new Style whose resource lookups run during that call.
 */
namespace __XamlGeneratedCode__
{
    public partial class __Type50D2D500E00ADA5C : global::Microsoft.Maui.Controls.ResourceDictionary
    {
        private sealed partial class ab
        {
            /// <summary>
            /// Returns a Border style based on "ItemRowPill" whose Background and Stroke are both
            /// bindings sourced from the "LpPurpleLight" resource and run through
            /// "ColorAlphaConverter". Each binding gets its own converter parameter: "0.1" for the
            /// background and "0.35" for the stroke. All StaticResource lookups happen inside this
            /// call, so every key it names must be reachable from the provider roots at call time;
            /// a missing key makes ProvideValue throw instead of returning null.
            /// </summary>
            internal object cwy()
            {
                // All extensions and setters are created up front because later target chains list
                // them as parent objects before their own values are filled in.
                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension basedOnExtension = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension backgroundColorExtension = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension backgroundConverterExtension = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                global::Microsoft.Maui.Controls.Xaml.BindingExtension backgroundBindingExtension = new global::Microsoft.Maui.Controls.Xaml.BindingExtension();
                global::Microsoft.Maui.Controls.Setter backgroundSetter = new global::Microsoft.Maui.Controls.Setter();
                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension strokeColorExtension = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension strokeConverterExtension = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                global::Microsoft.Maui.Controls.Xaml.BindingExtension strokeBindingExtension = new global::Microsoft.Maui.Controls.Xaml.BindingExtension();
                global::Microsoft.Maui.Controls.Setter strokeSetter = new global::Microsoft.Maui.Controls.Setter();
                // Targets Border, so the style applies only to Border elements. Its setters may
                // name Border.StrokeProperty as well as VisualElement properties, which Border
                // inherits.
                global::Microsoft.Maui.Controls.Style style = (global::Microsoft.Maui.Controls.Style) (new global::Microsoft.Maui.Controls.Style(typeof (global::Microsoft.Maui.Controls.Border)));
                new global::Microsoft.Maui.Controls.Internals.NameScope();
                // One scope is created for each markup value that needs a lookup: the BasedOn
                // reference, the background binding and the stroke binding. Each is paired with
                // the shared iNameScope in the lookup arrays below, with the local scope listed
                // first.
                global::Microsoft.Maui.Controls.Internals.INameScope basedOnScope = (global::Microsoft.Maui.Controls.Internals.INameScope) (new global::Microsoft.Maui.Controls.Internals.NameScope());
                global::Microsoft.Maui.Controls.Internals.INameScope backgroundScope = (global::Microsoft.Maui.Controls.Internals.INameScope) (new global::Microsoft.Maui.Controls.Internals.NameScope());
                global::Microsoft.Maui.Controls.Internals.INameScope strokeScope = (global::Microsoft.Maui.Controls.Internals.INameScope) (new global::Microsoft.Maui.Controls.Internals.NameScope());
                // The base style is looked up by key. A Border using this style first takes
                // ItemRowPill's setters, and the Background and Stroke setters added here override
                // any setters for the same properties there.
                basedOnExtension.Key = "ItemRowPill";
                // this.cro is passed as the root object to every provider in this class, so all
                // lookups start from the same root.
                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider basedOnProvider = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)this.cro);
                // The object chain runs from the innermost object outward: the style being built,
                // then __root. BasedOn is named as the target property, so the extension sees it
                // is filling Style.BasedOn.
                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider basedOnTarget = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{style, __root}, (global::System.Reflection.PropertyInfo)typeof(global::Microsoft.Maui.Controls.Style).GetProperty("BasedOn"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {basedOnScope, iNameScope}, (object)this.cro);
                // The same target provider is registered under both service types. The extension
                // can then read its target object and property, and also resolve references
                // through the scope array.
                basedOnProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), basedOnTarget);
                basedOnProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), basedOnTarget);
                // Attaches a source position to the lookup, so a failure to resolve the key can
                // report where in the markup it came from.
                basedOnProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo) new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1891, 59)));
                // The lookup runs here. Every provider service it may query has to be added before
                // this call.
                object basedOnValue = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension) basedOnExtension).ProvideValue((global::System.IServiceProvider) basedOnProvider);
                // The cast throws InvalidCastException if the resource under "ItemRowPill" is not
                // a Style. A null result leaves the style with no base.
                style.BasedOn = (global::Microsoft.Maui.Controls.Style) basedOnValue;
                // backgroundSetter is given its property here, before the lookups, because it
                // appears as a parent object in the target chains built next.
                backgroundSetter.Property = global::Microsoft.Maui.Controls.VisualElement.BackgroundProperty;
                // The color resource becomes the binding's Source instead of being set on
                // Background directly. This lets the converter transform the color before it
                // reaches the Border.
                backgroundColorExtension.Key = "LpPurpleLight";
                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider backgroundColorProvider = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)this.cro);
                // The chain for a value nested inside a binding lists the binding extension, its
                // setter, the style and then __root. Source is named as the property being filled.
                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider backgroundColorTarget = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{backgroundBindingExtension, backgroundSetter, style, __root}, (global::System.Reflection.PropertyInfo)typeof(global::Microsoft.Maui.Controls.Xaml.BindingExtension).GetProperty("Source"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {backgroundScope, iNameScope}, (object)this.cro);
                backgroundColorProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), backgroundColorTarget);
                backgroundColorProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), backgroundColorTarget);
                backgroundColorProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo) new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1893, 17)));
                // Resolves the color resource. The value is used as returned, without a cast,
                // because BindingExtension.Source is typed object.
                object backgroundColor = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension) backgroundColorExtension).ProvideValue((global::System.IServiceProvider) backgroundColorProvider);
                // Source must be assigned before the Binding is constructed, because the
                // constructor below reads it once. Later changes to the extension would not reach
                // the Binding.
                backgroundBindingExtension.Source = backgroundColor;
                // The converter is also a StaticResource, looked up with the same scope pair as
                // the Source lookup, since both belong to the same binding.
                backgroundConverterExtension.Key = "ColorAlphaConverter";
                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider backgroundConverterProvider = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)this.cro);
                // Same chain as the Source lookup, but naming BindingExtension.Converter as the
                // target property.
                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider backgroundConverterTarget = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{backgroundBindingExtension, backgroundSetter, style, __root}, (global::System.Reflection.PropertyInfo)typeof(global::Microsoft.Maui.Controls.Xaml.BindingExtension).GetProperty("Converter"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {backgroundScope, iNameScope}, (object)this.cro);
                backgroundConverterProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), backgroundConverterTarget);
                backgroundConverterProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), backgroundConverterTarget);
                // Uses the same source position as the Source lookup, so an error from either
                // lookup points to the same place.
                backgroundConverterProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo) new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1893, 17)));
                object backgroundConverter = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension) backgroundConverterExtension).ProvideValue((global::System.IServiceProvider) backgroundConverterProvider);
                // The cast throws if the resource under "ColorAlphaConverter" does not implement
                // IValueConverter.
                backgroundBindingExtension.Converter = (global::Microsoft.Maui.Controls.IValueConverter)backgroundConverter;
                // The parameter is passed as the string "0.1", not as a number. How it is parsed
                // is up to the converter resource. The stroke binding below passes "0.35" to the
                // same converter key.
                backgroundBindingExtension.ConverterParameter = (object) "0.1";
                // Copies every binding member from the extension in one step. Only Source,
                // Converter and ConverterParameter were set in this method, so Path, Mode and
                // StringFormat keep whatever values BindingExtension starts with.
                global::Microsoft.Maui.Controls.Binding backgroundBinding = new global::Microsoft.Maui.Controls.Binding(backgroundBindingExtension.Path, backgroundBindingExtension.Mode, backgroundBindingExtension.Converter, (object)backgroundBindingExtension.ConverterParameter, backgroundBindingExtension.StringFormat, (object)backgroundBindingExtension.Source) {
                    UpdateSourceEventName = backgroundBindingExtension.UpdateSourceEventName
                };
                
                // FallbackValue and TargetNullValue are not constructor parameters, so they are
                // copied after construction to keep the Binding matching the extension.
                backgroundBinding.FallbackValue = backgroundBindingExtension.FallbackValue;
                backgroundBinding.TargetNullValue = backgroundBindingExtension.TargetNullValue;
                global::Microsoft.Maui.Controls.Binding backgroundValue = backgroundBinding;
                // The setter added to the style is a separate Setter that carries this same
                // Binding instance. backgroundSetter itself takes part only as a parent in the
                // target chains above.
                backgroundSetter.Value = backgroundValue;
                // Background is declared on VisualElement, so the property field comes from there
                // even though the style targets Border.
                global::Microsoft.Maui.Controls.Setter styleBackgroundSetter = new global::Microsoft.Maui.Controls.Setter() {
                    Property = global::Microsoft.Maui.Controls.VisualElement.BackgroundProperty,
                    Value = backgroundValue
                };
                // The Background setter is added before the stroke lookups run. If a stroke lookup
                // throws, the partly built style is never returned.
                style.Setters.Add(styleBackgroundSetter);
                // The stroke path repeats the background path step by step, with its own setter,
                // binding extension and name scope.
                strokeSetter.Property = global::Microsoft.Maui.Controls.Border.StrokeProperty;
                // The same "LpPurpleLight" resource feeds both bindings, so background and stroke
                // differ only through their converter parameters.
                strokeColorExtension.Key = "LpPurpleLight";
                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider strokeColorProvider = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)this.cro);
                // The stroke chain names strokeBindingExtension and strokeSetter as parents and
                // uses strokeScope, so the two bindings never share lookup state.
                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider strokeColorTarget = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{strokeBindingExtension, strokeSetter, style, __root}, (global::System.Reflection.PropertyInfo)typeof(global::Microsoft.Maui.Controls.Xaml.BindingExtension).GetProperty("Source"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {strokeScope, iNameScope}, (object)this.cro);
                strokeColorProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), strokeColorTarget);
                strokeColorProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), strokeColorTarget);
                strokeColorProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo) new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1895, 17)));
                object strokeColor = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension) strokeColorExtension).ProvideValue((global::System.IServiceProvider) strokeColorProvider);
                // As with the background, Source has to be set before the Binding constructor
                // copies it.
                strokeBindingExtension.Source = strokeColor;
                strokeConverterExtension.Key = "ColorAlphaConverter";
                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider strokeConverterProvider = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)this.cro);
                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider strokeConverterTarget = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{strokeBindingExtension, strokeSetter, style, __root}, (global::System.Reflection.PropertyInfo)typeof(global::Microsoft.Maui.Controls.Xaml.BindingExtension).GetProperty("Converter"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {strokeScope, iNameScope}, (object)this.cro);
                strokeConverterProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), strokeConverterTarget);
                strokeConverterProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), strokeConverterTarget);
                strokeConverterProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo) new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1895, 17)));
                object strokeConverter = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension) strokeConverterExtension).ProvideValue((global::System.IServiceProvider) strokeConverterProvider);
                strokeBindingExtension.Converter = (global::Microsoft.Maui.Controls.IValueConverter)strokeConverter;
                // "0.35" goes to the same converter resource as the background binding's "0.1".
                // With a single color resource, these two strings are the only thing that makes
                // the stroke and background values differ.
                strokeBindingExtension.ConverterParameter = (object) "0.35";
                // Built the same way as the background binding: the constructor copies the
                // extension's values once, and the two properties missing from the constructor are
                // set afterward.
                global::Microsoft.Maui.Controls.Binding strokeBinding = new global::Microsoft.Maui.Controls.Binding(strokeBindingExtension.Path, strokeBindingExtension.Mode, strokeBindingExtension.Converter, (object)strokeBindingExtension.ConverterParameter, strokeBindingExtension.StringFormat, (object)strokeBindingExtension.Source) {
                    UpdateSourceEventName = strokeBindingExtension.UpdateSourceEventName
                };
                
                strokeBinding.FallbackValue = strokeBindingExtension.FallbackValue;
                strokeBinding.TargetNullValue = strokeBindingExtension.TargetNullValue;
                global::Microsoft.Maui.Controls.Binding strokeValue = strokeBinding;
                // strokeSetter keeps this binding as well, but the style receives only the new
                // Setter created next.
                strokeSetter.Value = strokeValue;
                // StrokeProperty is declared on Border, which matches the style's target type.
                global::Microsoft.Maui.Controls.Setter styleStrokeSetter = new global::Microsoft.Maui.Controls.Setter() {
                    Property = global::Microsoft.Maui.Controls.Border.StrokeProperty,
                    Value = strokeValue
                };
                // After this call the style holds exactly two setters of its own, Background then
                // Stroke, plus whatever it inherits through BasedOn.
                style.Setters.Add(styleStrokeSetter);
                // Returned as object, so callers must cast to Style. Each call builds and returns
                // a new instance.
                return style;
            }

            /// <summary>
            /// Same construction as the purple Border style above, step for step. The only
            /// difference is that both bindings take their Source from "LpCyanLight". The BasedOn
            /// key, converter key and parameters "0.1" and "0.35" are the same, so the two styles
            /// differ only in the color resource they feed to the converter.
            /// </summary>
            internal object cwz()
            {
                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension basedOnExtension = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension backgroundColorExtension = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension backgroundConverterExtension = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                global::Microsoft.Maui.Controls.Xaml.BindingExtension backgroundBindingExtension = new global::Microsoft.Maui.Controls.Xaml.BindingExtension();
                global::Microsoft.Maui.Controls.Setter backgroundSetter = new global::Microsoft.Maui.Controls.Setter();
                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension strokeColorExtension = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension strokeConverterExtension = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                global::Microsoft.Maui.Controls.Xaml.BindingExtension strokeBindingExtension = new global::Microsoft.Maui.Controls.Xaml.BindingExtension();
                global::Microsoft.Maui.Controls.Setter strokeSetter = new global::Microsoft.Maui.Controls.Setter();
                global::Microsoft.Maui.Controls.Style style = (global::Microsoft.Maui.Controls.Style) (new global::Microsoft.Maui.Controls.Style(typeof (global::Microsoft.Maui.Controls.Border)));
                new global::Microsoft.Maui.Controls.Internals.NameScope();
                global::Microsoft.Maui.Controls.Internals.INameScope basedOnScope = (global::Microsoft.Maui.Controls.Internals.INameScope) (new global::Microsoft.Maui.Controls.Internals.NameScope());
                global::Microsoft.Maui.Controls.Internals.INameScope backgroundScope = (global::Microsoft.Maui.Controls.Internals.INameScope) (new global::Microsoft.Maui.Controls.Internals.NameScope());
                global::Microsoft.Maui.Controls.Internals.INameScope strokeScope = (global::Microsoft.Maui.Controls.Internals.INameScope) (new global::Microsoft.Maui.Controls.Internals.NameScope());
                // Also based on "ItemRowPill", so both Border styles inherit the same base setters
                // and override only Background and Stroke.
                basedOnExtension.Key = "ItemRowPill";
                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider basedOnProvider = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)this.cro);
                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider basedOnTarget = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{style, __root}, (global::System.Reflection.PropertyInfo)typeof(global::Microsoft.Maui.Controls.Style).GetProperty("BasedOn"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {basedOnScope, iNameScope}, (object)this.cro);
                basedOnProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), basedOnTarget);
                basedOnProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), basedOnTarget);
                // The source position differs from the one used in the purple style, so lookup
                // errors here point to this style's markup.
                basedOnProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo) new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1897, 60)));
                object basedOnValue = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension) basedOnExtension).ProvideValue((global::System.IServiceProvider) basedOnProvider);
                style.BasedOn = (global::Microsoft.Maui.Controls.Style) basedOnValue;
                backgroundSetter.Property = global::Microsoft.Maui.Controls.VisualElement.BackgroundProperty;
                // The one substantive change from the purple style: the background color key.
                backgroundColorExtension.Key = "LpCyanLight";
                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider backgroundColorProvider = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)this.cro);
                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider backgroundColorTarget = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{backgroundBindingExtension, backgroundSetter, style, __root}, (global::System.Reflection.PropertyInfo)typeof(global::Microsoft.Maui.Controls.Xaml.BindingExtension).GetProperty("Source"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {backgroundScope, iNameScope}, (object)this.cro);
                backgroundColorProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), backgroundColorTarget);
                backgroundColorProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), backgroundColorTarget);
                backgroundColorProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo) new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1899, 17)));
                object backgroundColor = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension) backgroundColorExtension).ProvideValue((global::System.IServiceProvider) backgroundColorProvider);
                backgroundBindingExtension.Source = backgroundColor;
                backgroundConverterExtension.Key = "ColorAlphaConverter";
                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider backgroundConverterProvider = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)this.cro);
                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider backgroundConverterTarget = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{backgroundBindingExtension, backgroundSetter, style, __root}, (global::System.Reflection.PropertyInfo)typeof(global::Microsoft.Maui.Controls.Xaml.BindingExtension).GetProperty("Converter"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {backgroundScope, iNameScope}, (object)this.cro);
                backgroundConverterProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), backgroundConverterTarget);
                backgroundConverterProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), backgroundConverterTarget);
                backgroundConverterProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo) new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1899, 17)));
                object backgroundConverter = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension) backgroundConverterExtension).ProvideValue((global::System.IServiceProvider) backgroundConverterProvider);
                backgroundBindingExtension.Converter = (global::Microsoft.Maui.Controls.IValueConverter)backgroundConverter;
                // Same background parameter as the purple style, so with equal colors the two
                // styles would produce the same result.
                backgroundBindingExtension.ConverterParameter = (object) "0.1";
                global::Microsoft.Maui.Controls.Binding backgroundBinding = new global::Microsoft.Maui.Controls.Binding(backgroundBindingExtension.Path, backgroundBindingExtension.Mode, backgroundBindingExtension.Converter, (object)backgroundBindingExtension.ConverterParameter, backgroundBindingExtension.StringFormat, (object)backgroundBindingExtension.Source) {
                    UpdateSourceEventName = backgroundBindingExtension.UpdateSourceEventName
                };
                
                backgroundBinding.FallbackValue = backgroundBindingExtension.FallbackValue;
                backgroundBinding.TargetNullValue = backgroundBindingExtension.TargetNullValue;
                global::Microsoft.Maui.Controls.Binding backgroundValue = backgroundBinding;
                backgroundSetter.Value = backgroundValue;
                global::Microsoft.Maui.Controls.Setter styleBackgroundSetter = new global::Microsoft.Maui.Controls.Setter() {
                    Property = global::Microsoft.Maui.Controls.VisualElement.BackgroundProperty,
                    Value = backgroundValue
                };
                style.Setters.Add(styleBackgroundSetter);
                strokeSetter.Property = global::Microsoft.Maui.Controls.Border.StrokeProperty;
                // The stroke reads the same cyan resource as the background, just as the purple
                // style uses one color for both.
                strokeColorExtension.Key = "LpCyanLight";
                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider strokeColorProvider = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)this.cro);
                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider strokeColorTarget = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{strokeBindingExtension, strokeSetter, style, __root}, (global::System.Reflection.PropertyInfo)typeof(global::Microsoft.Maui.Controls.Xaml.BindingExtension).GetProperty("Source"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {strokeScope, iNameScope}, (object)this.cro);
                strokeColorProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), strokeColorTarget);
                strokeColorProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), strokeColorTarget);
                strokeColorProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo) new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1901, 17)));
                object strokeColor = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension) strokeColorExtension).ProvideValue((global::System.IServiceProvider) strokeColorProvider);
                strokeBindingExtension.Source = strokeColor;
                strokeConverterExtension.Key = "ColorAlphaConverter";
                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider strokeConverterProvider = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)this.cro);
                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider strokeConverterTarget = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{strokeBindingExtension, strokeSetter, style, __root}, (global::System.Reflection.PropertyInfo)typeof(global::Microsoft.Maui.Controls.Xaml.BindingExtension).GetProperty("Converter"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {strokeScope, iNameScope}, (object)this.cro);
                strokeConverterProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), strokeConverterTarget);
                strokeConverterProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), strokeConverterTarget);
                strokeConverterProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo) new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1901, 17)));
                object strokeConverter = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension) strokeConverterExtension).ProvideValue((global::System.IServiceProvider) strokeConverterProvider);
                strokeBindingExtension.Converter = (global::Microsoft.Maui.Controls.IValueConverter)strokeConverter;
                // The stroke parameter matches the purple style's, keeping the
                // stroke-to-background relationship the same across both Border styles.
                strokeBindingExtension.ConverterParameter = (object) "0.35";
                global::Microsoft.Maui.Controls.Binding strokeBinding = new global::Microsoft.Maui.Controls.Binding(strokeBindingExtension.Path, strokeBindingExtension.Mode, strokeBindingExtension.Converter, (object)strokeBindingExtension.ConverterParameter, strokeBindingExtension.StringFormat, (object)strokeBindingExtension.Source) {
                    UpdateSourceEventName = strokeBindingExtension.UpdateSourceEventName
                };
                
                strokeBinding.FallbackValue = strokeBindingExtension.FallbackValue;
                strokeBinding.TargetNullValue = strokeBindingExtension.TargetNullValue;
                global::Microsoft.Maui.Controls.Binding strokeValue = strokeBinding;
                strokeSetter.Value = strokeValue;
                global::Microsoft.Maui.Controls.Setter styleStrokeSetter = new global::Microsoft.Maui.Controls.Setter() {
                    Property = global::Microsoft.Maui.Controls.Border.StrokeProperty,
                    Value = strokeValue
                };
                style.Setters.Add(styleStrokeSetter);
                // Returns a new Border style on each call. Callers must cast it to Style.
                return style;
            }

            /// <summary>
            /// Returns a Span style with a font size of 12 and a TextColor that switches between
            /// "LpMutedLight" and "LpMutedDark" according to the app theme. Both color keys are
            /// resolved once during this call, so the AppThemeBinding holds fixed color objects. A
            /// later change to those resource entries does not reach styles already built.
            /// </summary>
            internal object cxa()
            {
                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension lightColorExtension = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension darkColorExtension = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension themeBindingExtension = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
                global::Microsoft.Maui.Controls.Setter textColorSetter = new global::Microsoft.Maui.Controls.Setter();
                // Targets Span, so the property fields below all come from Span rather than from
                // VisualElement.
                global::Microsoft.Maui.Controls.Style style = (global::Microsoft.Maui.Controls.Style) (new global::Microsoft.Maui.Controls.Style(typeof (global::Microsoft.Maui.Controls.Span)));
                new global::Microsoft.Maui.Controls.Internals.NameScope();
                new global::Microsoft.Maui.Controls.Internals.NameScope();
                // Only one real scope is needed, because both lookups fill parts of the same
                // AppThemeBinding.
                global::Microsoft.Maui.Controls.Internals.INameScope themeScope = (global::Microsoft.Maui.Controls.Internals.INameScope) (new global::Microsoft.Maui.Controls.Internals.NameScope());
                // The d suffix makes 12 a double, matching the type of FontSize.
                global::Microsoft.Maui.Controls.Setter fontSizeSetter = new global::Microsoft.Maui.Controls.Setter() {
                    Property = global::Microsoft.Maui.Controls.Span.FontSizeProperty,
                    Value = 12d
                };
                style.Setters.Add(fontSizeSetter);
                // textColorSetter gets its property before the lookups because it appears as a
                // parent in both target chains.
                textColorSetter.Property = global::Microsoft.Maui.Controls.Span.TextColorProperty;
                lightColorExtension.Key = "LpMutedLight";
                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider lightProvider = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)this.cro);
                // The chain lists the theme extension, its setter, the style and __root, and names
                // Light as the property being filled. The Dark lookup below differs only in that
                // property.
                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider lightTarget = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{themeBindingExtension, textColorSetter, style, __root}, (global::System.Reflection.PropertyInfo)typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {themeScope, iNameScope}, (object)this.cro);
                lightProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), lightTarget);
                lightProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), lightTarget);
                lightProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo) new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1908, 17)));
                object lightColor = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension) lightColorExtension).ProvideValue((global::System.IServiceProvider) lightProvider);
                // The resolved colors are stored on the extension and also kept in locals. The
                // AppThemeBinding below is built from the locals directly, so the extension mainly
                // serves as the TargetObject for the lookups.
                themeBindingExtension.Light = lightColor;
                darkColorExtension.Key = "LpMutedDark";
                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider darkProvider = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)this.cro);
                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider darkTarget = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{themeBindingExtension, textColorSetter, style, __root}, (global::System.Reflection.PropertyInfo)typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {themeScope, iNameScope}, (object)this.cro);
                darkProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), darkTarget);
                darkProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), darkTarget);
                darkProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo) new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1908, 17)));
                // Resolved with the same scope pair as the Light value. A missing "LpMutedDark"
                // key throws here, after the Light lookup has already succeeded.
                object darkColor = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension) darkColorExtension).ProvideValue((global::System.IServiceProvider) darkProvider);
                themeBindingExtension.Dark = darkColor;
                // AppThemeBinding yields Light while the app runs in the light theme and Dark
                // while it runs in the dark theme, and updates the bound TextColor when the theme
                // changes.
                global::Microsoft.Maui.Controls.AppThemeBinding themeBinding = new global::Microsoft.Maui.Controls.AppThemeBinding() {
                    Light = lightColor,
                    Dark = darkColor
                };
                // As with the Border styles, textColorSetter receives the value, but the style
                // gets a new Setter that holds the same AppThemeBinding instance.
                textColorSetter.Value = themeBinding;
                global::Microsoft.Maui.Controls.Setter styleTextColorSetter = new global::Microsoft.Maui.Controls.Setter() {
                    Property = global::Microsoft.Maui.Controls.Span.TextColorProperty,
                    Value = themeBinding
                };
                // The style ends with two setters: FontSize, then TextColor.
                style.Setters.Add(styleTextColorSetter);
                return style;
            }

            /// <summary>
            /// Returns a Span style with the "InterBold" font family, size 14.5, and a
            /// theme-dependent TextColor from "LpTextLight" and "LpTextDark". The structure matches
            /// the previous method, with one more fixed setter added before the color lookups.
            /// </summary>
            internal object cxb()
            {
                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension lightColorExtension = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension darkColorExtension = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension themeBindingExtension = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
                global::Microsoft.Maui.Controls.Setter textColorSetter = new global::Microsoft.Maui.Controls.Setter();
                global::Microsoft.Maui.Controls.Style style = (global::Microsoft.Maui.Controls.Style) (new global::Microsoft.Maui.Controls.Style(typeof (global::Microsoft.Maui.Controls.Span)));
                new global::Microsoft.Maui.Controls.Internals.NameScope();
                new global::Microsoft.Maui.Controls.Internals.NameScope();
                new global::Microsoft.Maui.Controls.Internals.NameScope();
                global::Microsoft.Maui.Controls.Internals.INameScope themeScope = (global::Microsoft.Maui.Controls.Internals.INameScope) (new global::Microsoft.Maui.Controls.Internals.NameScope());
                // The font family is a plain string with no lookup in this method. The platform
                // resolves it when the span is rendered.
                global::Microsoft.Maui.Controls.Setter fontFamilySetter = new global::Microsoft.Maui.Controls.Setter() {
                    Property = global::Microsoft.Maui.Controls.Span.FontFamilyProperty,
                    Value = "InterBold"
                };
                style.Setters.Add(fontFamilySetter);
                // 14.5 is already a double literal, so it matches the type of FontSize without a
                // suffix.
                global::Microsoft.Maui.Controls.Setter fontSizeSetter = new global::Microsoft.Maui.Controls.Setter() {
                    Property = global::Microsoft.Maui.Controls.Span.FontSizeProperty,
                    Value = 14.5
                };
                style.Setters.Add(fontSizeSetter);
                textColorSetter.Property = global::Microsoft.Maui.Controls.Span.TextColorProperty;
                // Uses the regular text colors instead of the muted ones from the previous Span
                // style, so a span with this style reads bolder and larger than one with the muted
                // style.
                lightColorExtension.Key = "LpTextLight";
                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider lightProvider = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)this.cro);
                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider lightTarget = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{themeBindingExtension, textColorSetter, style, __root}, (global::System.Reflection.PropertyInfo)typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {themeScope, iNameScope}, (object)this.cro);
                lightProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), lightTarget);
                lightProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), lightTarget);
                lightProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo) new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1914, 17)));
                object lightColor = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension) lightColorExtension).ProvideValue((global::System.IServiceProvider) lightProvider);
                themeBindingExtension.Light = lightColor;
                // The Dark lookup uses its own provider but the same scope pair as the Light
                // lookup, because both fill the same theme binding.
                darkColorExtension.Key = "LpTextDark";
                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider darkProvider = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)this.cro);
                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider darkTarget = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{themeBindingExtension, textColorSetter, style, __root}, (global::System.Reflection.PropertyInfo)typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {themeScope, iNameScope}, (object)this.cro);
                darkProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), darkTarget);
                darkProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), darkTarget);
                darkProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo) new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1914, 17)));
                object darkColor = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension) darkColorExtension).ProvideValue((global::System.IServiceProvider) darkProvider);
                themeBindingExtension.Dark = darkColor;
                // Built from the resolved locals. Switching themes picks between these two
                // already-resolved colors and does not repeat the resource lookups.
                global::Microsoft.Maui.Controls.AppThemeBinding themeBinding = new global::Microsoft.Maui.Controls.AppThemeBinding() {
                    Light = lightColor,
                    Dark = darkColor
                };
                textColorSetter.Value = themeBinding;
                global::Microsoft.Maui.Controls.Setter styleTextColorSetter = new global::Microsoft.Maui.Controls.Setter() {
                    Property = global::Microsoft.Maui.Controls.Span.TextColorProperty,
                    Value = themeBinding
                };
                style.Setters.Add(styleTextColorSetter);
                // The returned style holds three setters in this order: FontFamily, FontSize,
                // TextColor. Callers cast it to Style.
                return style;
            }
        }
    }
}
