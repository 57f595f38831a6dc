/*
 * Builds two Style objects for a resource dictionary. One is for SearchHandler, with colors that
 * follow the app theme and a Disabled visual state; the other is for Shadow, with fixed radius,
 * opacity and offset and a brush color. Each builder method creates its objects first. It then
 * resolves color keys through StaticResourceExtension.ProvideValue, wraps Light and Dark pairs in
 * AppThemeBinding, and adds Setters to the Style before returning it. Each lookup gets a service
 * provider carrying the chain of parent objects up to __root plus a name scope, and a key found in
 * no reachable dictionary makes ProvideValue throw. Every call returns a new Style; nothing is
 * cached here.
 */
namespace __XamlGeneratedCode__
{
    [Microsoft.Maui.Controls.Xaml.XamlFilePath("Resources\\Styles\\Styles.xaml")]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Maui.Controls.SourceGen", "1.0.0.0")]
    public partial class __Type3C204BD6F953FE0A : global::Microsoft.Maui.Controls.ResourceDictionary
    {
        private sealed partial class ai
        {
            /// <summary>
            /// Returns a new Style targeting SearchHandler. Its base setters give text color
            /// Gray900 in light theme and White in dark, placeholder color Gray500 in both themes,
            /// a transparent background, the InterRegular font, and size 14. A last setter attaches
            /// a CommonStates group whose Disabled state switches text and placeholder to Gray300
            /// in light theme and Gray600 in dark. Normal carries no setters, so leaving Disabled
            /// falls back to the base values.
            /// </summary>
            internal global::Microsoft.Maui.Controls.Style dcq()
            {
                // The objects of the whole tree are created up front so that later steps can list
                // them as parents in value-target providers before their own properties are filled
                // in.
                var xaml_dispose_1 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                var xaml_dispose_2 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                var xaml_dispose_3 = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
                var xaml_dispose_4 = new global::Microsoft.Maui.Controls.Setter();
                var xaml_dispose_5 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                var xaml_dispose_6 = new global::Microsoft.Maui.Controls.Setter();
                var xaml_dispose_7 = new global::Microsoft.Maui.Controls.VisualState();
                var xaml_dispose_8 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                var xaml_dispose_9 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                var xaml_dispose_10 = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
                var xaml_dispose_11 = new global::Microsoft.Maui.Controls.Setter();
                var xaml_dispose_12 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                var xaml_dispose_13 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                var xaml_dispose_14 = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
                var xaml_dispose_15 = new global::Microsoft.Maui.Controls.Setter();
                var xaml_dispose_16 = new global::Microsoft.Maui.Controls.VisualState();
                var xaml_dispose_17 = new global::Microsoft.Maui.Controls.VisualStateGroup();
                var xaml_dispose_18 = new global::Microsoft.Maui.Controls.VisualStateGroupList();
                var xaml_dispose_19 = new global::Microsoft.Maui.Controls.Setter();
                // The Style under construction. It sits just inside __root in every provider chain
                // below, and it is what the method returns.
                var xaml_dispose_20 = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.SearchHandler));
                new global::Microsoft.Maui.Controls.Internals.NameScope();
                var xaml_local_0 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                var xaml_local_1 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                new global::Microsoft.Maui.Controls.Internals.NameScope();
                new global::Microsoft.Maui.Controls.Internals.NameScope();
                new global::Microsoft.Maui.Controls.Internals.NameScope();
                new global::Microsoft.Maui.Controls.Internals.NameScope();
                // This scope holds the three visual-state names. It is the scope handed to the
                // four lookups inside the Disabled state, so those resolutions can see
                // CommonStates, Normal and Disabled.
                var xaml_local_2 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                xaml_local_2.RegisterName("CommonStates", xaml_dispose_17);
                xaml_local_2.RegisterName("Normal", xaml_dispose_7);
                xaml_local_2.RegisterName("Disabled", xaml_dispose_16);
                // Text color setter for the base style; its Light and Dark parts come from the two
                // lookups that follow.
                xaml_dispose_4.Property = global::Microsoft.Maui.Controls.SearchHandler.TextColorProperty;
                xaml_dispose_1.Key = "Gray900";
                // Each lookup gets its own provider. The parent array runs from innermost to
                // outermost (extension, setter, style, root), which is the path a static resource
                // search walks upward. The target property tells which half of the theme pair is
                // being filled.
                var typeargument1 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)dbx);
                var xaml_local_4 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {xaml_dispose_3, xaml_dispose_4, xaml_dispose_20, __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {xaml_local_0, iNameScope}, (object)dbx);
                typeargument1.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), (object)xaml_local_4);
                typeargument1.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), (object)xaml_local_4);
                // The recorded source position lets a failed lookup report where in the markup the
                // reference sits.
                typeargument1.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), (object)new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo)new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(290, 38)));
                // Resolves Gray900 once, at build time. It throws if neither the parent chain nor
                // the application resources define that key, so the style cannot be built without
                // it.
                var local1 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)xaml_dispose_1).ProvideValue((global::System.IServiceProvider)typeargument1);
                xaml_dispose_3.Light = local1;
                // The Dark half uses a separate provider whose target is AppThemeBinding's Dark
                // property but whose parents and scope match the Light lookup.
                xaml_dispose_2.Key = "White";
                var typeargument2 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)dbx);
                var xaml_local_5 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {xaml_dispose_3, xaml_dispose_4, xaml_dispose_20, __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {xaml_local_0, iNameScope}, (object)dbx);
                typeargument2.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), (object)xaml_local_5);
                typeargument2.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), (object)xaml_local_5);
                typeargument2.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), (object)new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo)new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(290, 38)));
                var local2 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)xaml_dispose_2).ProvideValue((global::System.IServiceProvider)typeargument2);
                xaml_dispose_3.Dark = local2;
                // Combines the two resolved colors. At runtime the binding picks Gray900 under the
                // light theme and White under the dark theme; it holds the colors themselves, so
                // later changes to the dictionary entries are not seen.
                var local3 = new global::Microsoft.Maui.Controls.AppThemeBinding() {Light = local1, Dark = local2};
                xaml_dispose_4.Value = (object)local3;
                // A fresh Setter with the same property and binding is what enters the style's
                // Setters collection, and order of addition here matches the order of the setters
                // in the style.
                var local4 = new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.SearchHandler.TextColorProperty, Value = (object)local3};
                xaml_dispose_20.Setters.Add(local4);
                xaml_dispose_6.Property = global::Microsoft.Maui.Controls.SearchHandler.PlaceholderColorProperty;
                // Placeholder color is a single static resource rather than a theme pair. Its
                // provider therefore targets Setter.Value, and its parent chain starts at the
                // setter, without an extension above it.
                xaml_dispose_5.Key = "Gray500";
                var typeargument3 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)dbx);
                var xaml_local_6 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {xaml_dispose_6, xaml_dispose_20, __root}, typeof(global::Microsoft.Maui.Controls.Setter).GetProperty("Value"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {xaml_local_1, iNameScope}, (object)dbx);
                typeargument3.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), (object)xaml_local_6);
                typeargument3.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), (object)xaml_local_6);
                typeargument3.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), (object)new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo)new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(291, 45)));
                // Gray500 is used unchanged in both themes, because no AppThemeBinding wraps it.
                var local5 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)xaml_dispose_5).ProvideValue((global::System.IServiceProvider)typeargument3);
                xaml_dispose_6.Value = local5;
                var local6 = new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.SearchHandler.PlaceholderColorProperty, Value = local5};
                xaml_dispose_20.Setters.Add(local6);
                // Literal values need no lookup and are added directly: a transparent background,
                // the InterRegular font family, and a font size of 14 written as a double to match
                // the type of FontSizeProperty.
                var local7 = new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.SearchHandler.BackgroundColorProperty, Value = (object)global::Microsoft.Maui.Graphics.Colors.Transparent};
                xaml_dispose_20.Setters.Add(local7);
                var local8 = new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.SearchHandler.FontFamilyProperty, Value = (object)"InterRegular"};
                xaml_dispose_20.Setters.Add(local8);
                var local9 = new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.SearchHandler.FontSizeProperty, Value = (object)14d};
                xaml_dispose_20.Setters.Add(local9);
                // Visual states are put together from the inside out. States join the group, the
                // group joins the list, and only then is the list set as the value of
                // VisualStateGroupsProperty.
                xaml_dispose_19.Property = global::Microsoft.Maui.Controls.VisualStateManager.VisualStateGroupsProperty;
                xaml_dispose_17.Name = "CommonStates";
                xaml_dispose_7.Name = "Normal";
                // Normal is added before Disabled and gets no setters, so in the Normal state only
                // the base setters apply.
                xaml_dispose_17.States.Add(xaml_dispose_7);
                xaml_dispose_16.Name = "Disabled";
                xaml_dispose_11.Property = global::Microsoft.Maui.Controls.SearchHandler.TextColorProperty;
                xaml_dispose_8.Key = "Gray300";
                var typeargument4 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)dbx);
                // Providers inside the Disabled state carry the longer parent chain through the
                // state, the group, the list and the group setter. They use the scope that
                // registered the state names.
                var xaml_local_7 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {xaml_dispose_10, xaml_dispose_11, xaml_dispose_16, xaml_dispose_17, xaml_dispose_18, xaml_dispose_19, xaml_dispose_20, __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {xaml_local_2, iNameScope}, (object)dbx);
                typeargument4.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), (object)xaml_local_7);
                typeargument4.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), (object)xaml_local_7);
                typeargument4.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), (object)new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo)new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(301, 58)));
                // Resolves Gray300 for the light half of the disabled text color; a missing key
                // throws here just as in the base setters.
                var local10 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)xaml_dispose_8).ProvideValue((global::System.IServiceProvider)typeargument4);
                xaml_dispose_10.Light = local10;
                xaml_dispose_9.Key = "Gray600";
                var typeargument5 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)dbx);
                var xaml_local_8 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {xaml_dispose_10, xaml_dispose_11, xaml_dispose_16, xaml_dispose_17, xaml_dispose_18, xaml_dispose_19, xaml_dispose_20, __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {xaml_local_2, iNameScope}, (object)dbx);
                typeargument5.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), (object)xaml_local_8);
                typeargument5.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), (object)xaml_local_8);
                typeargument5.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), (object)new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo)new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(301, 58)));
                var local11 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)xaml_dispose_9).ProvideValue((global::System.IServiceProvider)typeargument5);
                xaml_dispose_10.Dark = local11;
                // Worked example: with the app in dark theme, a disabled handler shows its text in
                // Gray600; switching to light theme shows Gray300 without rebuilding the style.
                var local12 = new global::Microsoft.Maui.Controls.AppThemeBinding() {Light = local10, Dark = local11};
                xaml_dispose_11.Value = (object)local12;
                var local13 = new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.SearchHandler.TextColorProperty, Value = (object)local12};
                // Disabled setters go into the state's own Setters collection, not the style's, so
                // they apply only while the control is in the Disabled state.
                xaml_dispose_16.Setters.Add(local13);
                xaml_dispose_15.Property = global::Microsoft.Maui.Controls.SearchHandler.PlaceholderColorProperty;
                xaml_dispose_12.Key = "Gray300";
                var typeargument6 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)dbx);
                var xaml_local_9 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {xaml_dispose_14, xaml_dispose_15, xaml_dispose_16, xaml_dispose_17, xaml_dispose_18, xaml_dispose_19, xaml_dispose_20, __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {xaml_local_2, iNameScope}, (object)dbx);
                typeargument6.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), (object)xaml_local_9);
                typeargument6.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), (object)xaml_local_9);
                typeargument6.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), (object)new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo)new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(302, 65)));
                // The placeholder pair resolves the same keys as the disabled text pair, so in the
                // Disabled state text and placeholder show the same color.
                var local14 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)xaml_dispose_12).ProvideValue((global::System.IServiceProvider)typeargument6);
                xaml_dispose_14.Light = local14;
                xaml_dispose_13.Key = "Gray600";
                var typeargument7 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)dbx);
                var xaml_local_10 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {xaml_dispose_14, xaml_dispose_15, xaml_dispose_16, xaml_dispose_17, xaml_dispose_18, xaml_dispose_19, xaml_dispose_20, __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {xaml_local_2, iNameScope}, (object)dbx);
                typeargument7.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), (object)xaml_local_10);
                typeargument7.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), (object)xaml_local_10);
                typeargument7.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), (object)new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo)new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(302, 65)));
                var local15 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)xaml_dispose_13).ProvideValue((global::System.IServiceProvider)typeargument7);
                xaml_dispose_14.Dark = local15;
                var local16 = new global::Microsoft.Maui.Controls.AppThemeBinding() {Light = local14, Dark = local15};
                xaml_dispose_15.Value = (object)local16;
                var local17 = new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.SearchHandler.PlaceholderColorProperty, Value = (object)local16};
                xaml_dispose_16.Setters.Add(local17);
                // After this the group holds Normal first and Disabled second.
                xaml_dispose_17.States.Add(xaml_dispose_16);
                xaml_dispose_18.Add(xaml_dispose_17);
                // The finished list becomes the value of the group setter; the same list object is
                // then put into the Setter added to the style.
                xaml_dispose_19.Value = (object)xaml_dispose_18;
                var local18 = new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.VisualStateManager.VisualStateGroupsProperty, Value = (object)xaml_dispose_18};
                // Added last, after the base setters, so the style's Setters collection ends with
                // the visual-state groups. Every element that takes this style gets the
                // CommonStates group.
                xaml_dispose_20.Setters.Add(local18);
                return xaml_dispose_20;
            }

            /// <summary>
            /// Returns a new Style targeting Shadow with radius 15, opacity 0.5, a brush resolved
            /// from the White key under both themes, and an offset of 10 by 10. The fixed values
            /// are added first, and the brush setter follows once both lookups succeed. The Setters
            /// collection therefore ends in the order radius, opacity, brush, offset.
            /// </summary>
            internal global::Microsoft.Maui.Controls.Style dcr()
            {
                var xaml_dispose_1 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                var xaml_dispose_2 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                var xaml_dispose_3 = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
                var xaml_dispose_4 = new global::Microsoft.Maui.Controls.Setter();
                var xaml_dispose_5 = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Shadow));
                new global::Microsoft.Maui.Controls.Internals.NameScope();
                new global::Microsoft.Maui.Controls.Internals.NameScope();
                new global::Microsoft.Maui.Controls.Internals.NameScope();
                var xaml_local_11 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                new global::Microsoft.Maui.Controls.Internals.NameScope();
                // Radius and opacity are stored as floats to match the float-typed Shadow
                // properties they set; 0.5 gives a half-transparent shadow.
                var xaml_local_12 = new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.Shadow.RadiusProperty, Value = (object)15f};
                xaml_dispose_5.Setters.Add(xaml_local_12);
                var xaml_local_13 = new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.Shadow.OpacityProperty, Value = (object)0.5f};
                xaml_dispose_5.Setters.Add(xaml_local_13);
                // The brush setter is the only one here that needs resource lookups, so its Light
                // and Dark halves are resolved before it is added.
                xaml_dispose_4.Property = global::Microsoft.Maui.Controls.Shadow.BrushProperty;
                xaml_dispose_1.Key = "White";
                var typeargument8 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)dbx);
                // Both halves of the pair use a provider with the chain extension, setter, style,
                // root and the single scope kept above.
                var xaml_local_14 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {xaml_dispose_3, xaml_dispose_4, xaml_dispose_5, __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {xaml_local_11, iNameScope}, (object)dbx);
                typeargument8.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), (object)xaml_local_14);
                typeargument8.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), (object)xaml_local_14);
                typeargument8.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), (object)new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo)new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(313, 34)));
                // Resolves White for light theme; this throws if no reachable dictionary defines
                // the key.
                var local19 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)xaml_dispose_1).ProvideValue((global::System.IServiceProvider)typeargument8);
                xaml_dispose_3.Light = local19;
                // Light and Dark both resolve White, so the shadow brush is the same in either
                // theme even though it still goes through AppThemeBinding.
                xaml_dispose_2.Key = "White";
                var typeargument9 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)dbx);
                var xaml_local_15 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {xaml_dispose_3, xaml_dispose_4, xaml_dispose_5, __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {xaml_local_11, iNameScope}, (object)dbx);
                typeargument9.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), (object)xaml_local_15);
                typeargument9.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), (object)xaml_local_15);
                typeargument9.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), (object)new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo)new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(313, 34)));
                var local20 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)xaml_dispose_2).ProvideValue((global::System.IServiceProvider)typeargument9);
                xaml_dispose_3.Dark = local20;
                // Holds the two resolved values rather than the keys, so the brush reflects White
                // as it stood when this method ran.
                var local21 = new global::Microsoft.Maui.Controls.AppThemeBinding() {Light = local19, Dark = local20};
                xaml_dispose_4.Value = (object)local21;
                var local22 = new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.Shadow.BrushProperty, Value = (object)local21};
                xaml_dispose_5.Setters.Add(local22);
                // An offset of 10,10 moves the shadow 10 units right and 10 units down from its
                // element, because positive Y points down in MAUI coordinates.
                var local23 = new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.Shadow.OffsetProperty, Value = (object)new global::Microsoft.Maui.Graphics.Point(10d, 10d)};
                xaml_dispose_5.Setters.Add(local23);
                return xaml_dispose_5;
            }
        }
    }
}
