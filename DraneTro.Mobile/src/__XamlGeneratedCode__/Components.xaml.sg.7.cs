/*
 * Builds values for a MAUI ResourceDictionary: a Border style, three control templates whose
 * content loads on demand, and a BoxView style whose color follows the app theme and two
 * binding-context flags. Each style method resolves its base style and colors with
 * StaticResourceExtension. It passes ProvideValue a service provider carrying the parent object
 * chain, the name scopes and a source position, then wraps each light/dark pair in an
 * AppThemeBinding. The template methods only create and wire a holder, and no visual tree is built
 * until LoadTemplate runs. All methods read the enclosing instance's cro, __root and iNameScope
 * fields.
 */
namespace __XamlGeneratedCode__
{
    public partial class __Type50D2D500E00ADA5C: global::Microsoft.Maui.Controls.ResourceDictionary
    {
        private sealed partial class ab
        {
            /// <summary>
            /// Returns a new Style for Border on each call. It inherits from the resource keyed
            /// "PayListFrame", sets Stroke to a theme-dependent accent color and sets Padding. The
            /// base style is resolved first, then the color setter, then padding.
            /// </summary>
            internal global::System.Object daz()
            {
                // Every extension, setter, the style and two name scopes are created up front. The
                // later steps only configure and connect these objects, so each can appear in
                // another's parent chain before it has any values.
                var __Microsoft_Maui_Controls_Xaml_StaticResourceExtension = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                var __Microsoft_Maui_Controls_Xaml_StaticResourceExtension1 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                var __Microsoft_Maui_Controls_Xaml_StaticResourceExtension2 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                var __Microsoft_Maui_Controls_Xaml_AppThemeBindingExtension = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
                var __Microsoft_Maui_Controls_Setter = new global::Microsoft.Maui.Controls.Setter();
                var __Microsoft_Maui_Controls_Style = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Border));
                // __nameScope serves the BasedOn lookup and __nameScope1 serves the Stroke
                // setter's values. Each is passed ahead of the outer iNameScope, so the local
                // scope is searched before the enclosing one.
                var __nameScope = new global::Microsoft.Maui.Controls.Internals.NameScope();
                var __nameScope1 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                // The key names another resource that must already be reachable when this method
                // runs. If the lookup fails, ProvideValue throws and carries the position given
                // below.
                __Microsoft_Maui_Controls_Xaml_StaticResourceExtension.Key = "PayListFrame";
                var __v50D2D500E00ADA5C_0 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
                // The object array lists the style being configured and then __root, nearest
                // first. Together with the BasedOn PropertyInfo, this tells the extension which
                // target it is serving. The resource search can walk up that chain.
                var __v50D2D500E00ADA5C_1 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object [] {__Microsoft_Maui_Controls_Style, __root}, typeof(global::Microsoft.Maui.Controls.Style).GetProperty("BasedOn"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {__nameScope, iNameScope}, cro);
                // The same provider instance answers both IReferenceProvider and
                // IProvideValueTarget, so name lookups and target queries see one consistent
                // parent chain.
                __v50D2D500E00ADA5C_0.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), __v50D2D500E00ADA5C_1);
                __v50D2D500E00ADA5C_0.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), __v50D2D500E00ADA5C_1);
                // The pair is a line and column reported through IXmlLineInfoProvider. It only
                // locates errors and does not change the value that is produced.
                __v50D2D500E00ADA5C_0.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo)new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2923, 55)));
                var __v50D2D500E00ADA5C_2 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)__Microsoft_Maui_Controls_Xaml_StaticResourceExtension).ProvideValue(__v50D2D500E00ADA5C_0);
                // The hard cast means the "PayListFrame" resource must be a Style. Any other type
                // throws InvalidCastException here, before any setter is added.
                __Microsoft_Maui_Controls_Style.BasedOn = (global::Microsoft.Maui.Controls.Style)__v50D2D500E00ADA5C_2;
                __Microsoft_Maui_Controls_Setter.Property = global::Microsoft.Maui.Controls.Border.StrokeProperty;
                __Microsoft_Maui_Controls_Xaml_StaticResourceExtension1.Key = "LpAccentLight";
                var __v50D2D500E00ADA5C_3 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
                // This chain is one level deeper than the BasedOn one: the
                // AppThemeBindingExtension, its Setter, the style, then __root. The target
                // property is Light, and the Dark lookup below uses the same chain with Dark.
                var __v50D2D500E00ADA5C_4 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object [] {__Microsoft_Maui_Controls_Xaml_AppThemeBindingExtension, __Microsoft_Maui_Controls_Setter, __Microsoft_Maui_Controls_Style, __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {__nameScope1, iNameScope}, cro);
                __v50D2D500E00ADA5C_3.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), __v50D2D500E00ADA5C_4);
                __v50D2D500E00ADA5C_3.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), __v50D2D500E00ADA5C_4);
                __v50D2D500E00ADA5C_3.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo)new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2925, 17)));
                // The resolved light accent is kept in a local because it is needed twice: once on
                // the extension and again when the AppThemeBinding is built below.
                var __v50D2D500E00ADA5C_5 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)__Microsoft_Maui_Controls_Xaml_StaticResourceExtension1).ProvideValue(__v50D2D500E00ADA5C_3);
                __Microsoft_Maui_Controls_Xaml_AppThemeBindingExtension.Light = __v50D2D500E00ADA5C_5;
                __Microsoft_Maui_Controls_Xaml_StaticResourceExtension2.Key = "LpAccentDark";
                var __v50D2D500E00ADA5C_6 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
                var __v50D2D500E00ADA5C_7 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object [] {__Microsoft_Maui_Controls_Xaml_AppThemeBindingExtension, __Microsoft_Maui_Controls_Setter, __Microsoft_Maui_Controls_Style, __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {__nameScope1, iNameScope}, cro);
                __v50D2D500E00ADA5C_6.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), __v50D2D500E00ADA5C_7);
                __v50D2D500E00ADA5C_6.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), __v50D2D500E00ADA5C_7);
                __v50D2D500E00ADA5C_6.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo)new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2925, 17)));
                var __v50D2D500E00ADA5C_8 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)__Microsoft_Maui_Controls_Xaml_StaticResourceExtension2).ProvideValue(__v50D2D500E00ADA5C_6);
                __Microsoft_Maui_Controls_Xaml_AppThemeBindingExtension.Dark = __v50D2D500E00ADA5C_8;
                // AppThemeBinding picks Light or Dark from the current app theme and re-evaluates
                // when the theme changes, so the Border stroke follows the system theme without
                // rebuilding the style.
                var __Microsoft_Maui_Controls_AppThemeBinding = new global::Microsoft.Maui.Controls.AppThemeBinding{Light = __v50D2D500E00ADA5C_5, Dark = __v50D2D500E00ADA5C_8};
                __Microsoft_Maui_Controls_Setter.Value = __Microsoft_Maui_Controls_AppThemeBinding;
                // This setter is the one actually added to the style. It holds the same Stroke
                // property and the same AppThemeBinding instance as the setter configured above.
                var __Microsoft_Maui_Controls_Setter1 = new global::Microsoft.Maui.Controls.Setter{Property = global::Microsoft.Maui.Controls.Border.StrokeProperty, Value = __Microsoft_Maui_Controls_AppThemeBinding};
                __Microsoft_Maui_Controls_Style.Setters.Add(__Microsoft_Maui_Controls_Setter1);
                // Thickness(12, 8) takes a horizontal and a vertical size. It gives Left = Right =
                // 12 and Top = Bottom = 8.
                var __Microsoft_Maui_Controls_Setter2 = new global::Microsoft.Maui.Controls.Setter{Property = global::Microsoft.Maui.Controls.Border.PaddingProperty, Value = new global::Microsoft.Maui.Thickness(12, 8)};
                __Microsoft_Maui_Controls_Style.Setters.Add(__Microsoft_Maui_Controls_Setter2);
                // The style goes back to the caller fully populated. Its BasedOn, Stroke and
                // Padding are all set before it is returned.
                return __Microsoft_Maui_Controls_Style;
            }

            /// <summary>
            /// Returns a ControlTemplate whose content is not built here. A new holder is created
            /// with dbi set to this instance, and its controlTemplate and iNameScope1558 fields are
            /// filled. The template's LoadTemplate is then pointed at the holder's dbj.
            /// </summary>
            internal object dbb()
            {
                var templateHolder = new __Type50D2D500E00ADA5C.ac
                {
                    dbi = this,
                };
                // The template and the name scope are stored on the holder, not in locals.
                // Whatever dbj does later can reach them through the holder after this method has
                // returned.
                templateHolder.controlTemplate = new global::Microsoft.Maui.Controls.ControlTemplate();
                // Each call creates a fresh NameScope. Two calls therefore yield templates with
                // separate scopes, and names inside one do not clash with the other.
                templateHolder.iNameScope1558 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                ((global::Microsoft.Maui.Controls.ElementTemplate)templateHolder.controlTemplate)
                    .LoadTemplate = new global::System.Func<object>(templateHolder.dbj);
                // The template returned is the same instance stored on the holder, so the holder
                // and the caller share it.
                return templateHolder.controlTemplate;
            }
            /// <summary>
            /// Follows the same pattern as dbb with a different holder type. dbk is set to this, a
            /// fresh template and scope go into controlTemplate1 and iNameScope1560, and
            /// LoadTemplate is bound to dbl.
            /// </summary>
            internal object dbc()
            {
                var templateHolder = new __Type50D2D500E00ADA5C.ad
                {
                    dbk = this,
                };
                // Setting LoadTemplate after the template exists is what makes loading deferred.
                // ElementTemplate calls the delegate only when content is created, not here.
                templateHolder.controlTemplate1 = new global::Microsoft.Maui.Controls.ControlTemplate();
                templateHolder.iNameScope1560 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                ((global::Microsoft.Maui.Controls.ElementTemplate)templateHolder.controlTemplate1)
                    .LoadTemplate = new global::System.Func<object>(templateHolder.dbl);
                return templateHolder.controlTemplate1;
            }
            /// <summary>
            /// Same pattern again: dbm is set to this, controlTemplate2 and iNameScope1562 are
            /// filled, and LoadTemplate is bound to dbn. Each call still produces an independent
            /// template and scope.
            /// </summary>
            internal object dbd()
            {
                var templateHolder = new __Type50D2D500E00ADA5C.ae
                {
                    dbm = this,
                };
                templateHolder.controlTemplate2 = new global::Microsoft.Maui.Controls.ControlTemplate();
                templateHolder.iNameScope1562 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                ((global::Microsoft.Maui.Controls.ElementTemplate)templateHolder.controlTemplate2)
                    .LoadTemplate = new global::System.Func<object>(templateHolder.dbn);
                return templateHolder.controlTemplate2;
            }
            /// <summary>
            /// Returns a new BoxView style with a 4.0 width and a danger color by default. Two
            /// DataTriggers switch the color to the accent when IsWarning is true, or to the
            /// success color when IsSuccess is true. Each of the three colors is a light/dark pair
            /// resolved by StaticResource.
            /// </summary>
            internal object dbf()
            {
                var __Microsoft_Maui_Controls_Xaml_BindingExtension = new global::Microsoft.Maui.Controls.Xaml.BindingExtension();
                var __Microsoft_Maui_Controls_Xaml_StaticResourceExtension = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                var __Microsoft_Maui_Controls_Xaml_StaticResourceExtension1 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                var __Microsoft_Maui_Controls_Xaml_AppThemeBindingExtension = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
                var __Microsoft_Maui_Controls_Setter = new global::Microsoft.Maui.Controls.Setter();
                // Both DataTriggers are typed to BoxView, matching the style's target type,
                // because they are added to this style's Triggers list.
                var __Microsoft_Maui_Controls_DataTrigger = new global::Microsoft.Maui.Controls.DataTrigger(typeof(global::Microsoft.Maui.Controls.BoxView));
                var __Microsoft_Maui_Controls_Xaml_BindingExtension1 = new global::Microsoft.Maui.Controls.Xaml.BindingExtension();
                var __Microsoft_Maui_Controls_Xaml_StaticResourceExtension2 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                var __Microsoft_Maui_Controls_Xaml_StaticResourceExtension3 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                var __Microsoft_Maui_Controls_Xaml_AppThemeBindingExtension1 = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
                var __Microsoft_Maui_Controls_Setter1 = new global::Microsoft.Maui.Controls.Setter();
                var __Microsoft_Maui_Controls_DataTrigger1 = new global::Microsoft.Maui.Controls.DataTrigger(typeof(global::Microsoft.Maui.Controls.BoxView));
                var __Microsoft_Maui_Controls_Xaml_StaticResourceExtension4 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                var __Microsoft_Maui_Controls_Xaml_StaticResourceExtension5 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                var __Microsoft_Maui_Controls_Xaml_AppThemeBindingExtension2 = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
                var __Microsoft_Maui_Controls_Setter2 = new global::Microsoft.Maui.Controls.Setter();
                var __Microsoft_Maui_Controls_Style1 = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.BoxView));
                // __nameScope serves the color lookups inside both triggers, and __nameScope1
                // serves the base Color setter. Each sits in front of the outer iNameScope.
                var __nameScope = new global::Microsoft.Maui.Controls.Internals.NameScope();
                var __nameScope1 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                // The path is resolved against the BoxView's binding context when the style is
                // applied. It is not checked against any type here.
                __Microsoft_Maui_Controls_Xaml_BindingExtension.Path = "IsWarning";
                // The BindingBase returned by po becomes the trigger's binding. The extension
                // object itself is not attached to the trigger.
                var __BindingBase_Microsoft_Maui_Controls_DataTrigger1 = __Type50D2D500E00ADA5C.po(__Microsoft_Maui_Controls_Xaml_BindingExtension);
                __Microsoft_Maui_Controls_DataTrigger.Binding = __BindingBase_Microsoft_Maui_Controls_DataTrigger1;
                // The value is the string "True". DataTrigger converts it to the bound value's
                // type when they differ, so a bound bool true satisfies the condition.
                __Microsoft_Maui_Controls_DataTrigger.Value = "True";
                __Microsoft_Maui_Controls_Setter.Property = global::Microsoft.Maui.Controls.BoxView.ColorProperty;
                __Microsoft_Maui_Controls_Xaml_StaticResourceExtension.Key = "LpAccentLight";
                var __v50D2D500E00ADA5C_2 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
                // This parent chain runs extension, setter, DataTrigger, style, then __root. It is
                // one level deeper than the base setter's chain because the setter lives inside a
                // trigger.
                var __v50D2D500E00ADA5C_3 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object [] {__Microsoft_Maui_Controls_Xaml_AppThemeBindingExtension, __Microsoft_Maui_Controls_Setter, __Microsoft_Maui_Controls_DataTrigger, __Microsoft_Maui_Controls_Style1, __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {__nameScope, iNameScope}, cro);
                __v50D2D500E00ADA5C_2.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), __v50D2D500E00ADA5C_3);
                __v50D2D500E00ADA5C_2.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), __v50D2D500E00ADA5C_3);
                __v50D2D500E00ADA5C_2.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo)new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(3156, 25)));
                var __v50D2D500E00ADA5C_4 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)__Microsoft_Maui_Controls_Xaml_StaticResourceExtension).ProvideValue(__v50D2D500E00ADA5C_2);
                __Microsoft_Maui_Controls_Xaml_AppThemeBindingExtension.Light = __v50D2D500E00ADA5C_4;
                __Microsoft_Maui_Controls_Xaml_StaticResourceExtension1.Key = "LpAccentDark";
                var __v50D2D500E00ADA5C_5 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
                var __v50D2D500E00ADA5C_6 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object [] {__Microsoft_Maui_Controls_Xaml_AppThemeBindingExtension, __Microsoft_Maui_Controls_Setter, __Microsoft_Maui_Controls_DataTrigger, __Microsoft_Maui_Controls_Style1, __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {__nameScope, iNameScope}, cro);
                __v50D2D500E00ADA5C_5.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), __v50D2D500E00ADA5C_6);
                __v50D2D500E00ADA5C_5.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), __v50D2D500E00ADA5C_6);
                __v50D2D500E00ADA5C_5.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo)new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(3156, 25)));
                var __v50D2D500E00ADA5C_7 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)__Microsoft_Maui_Controls_Xaml_StaticResourceExtension1).ProvideValue(__v50D2D500E00ADA5C_5);
                __Microsoft_Maui_Controls_Xaml_AppThemeBindingExtension.Dark = __v50D2D500E00ADA5C_7;
                // The accent pair becomes one AppThemeBinding. For example, in dark theme with
                // IsWarning true, the BoxView shows the "LpAccentDark" color.
                var __Microsoft_Maui_Controls_AppThemeBinding = new global::Microsoft.Maui.Controls.AppThemeBinding{Light = __v50D2D500E00ADA5C_4, Dark = __v50D2D500E00ADA5C_7};
                __Microsoft_Maui_Controls_Setter.Value = __Microsoft_Maui_Controls_AppThemeBinding;
                var __Microsoft_Maui_Controls_Setter3 = new global::Microsoft.Maui.Controls.Setter{Property = global::Microsoft.Maui.Controls.BoxView.ColorProperty, Value = __Microsoft_Maui_Controls_AppThemeBinding};
                // The setter added to the trigger carries the same property and AppThemeBinding as
                // the one configured above. Only setters added to a trigger's Setters collection
                // take effect when it fires.
                __Microsoft_Maui_Controls_DataTrigger.Setters.Add(__Microsoft_Maui_Controls_Setter3);
                // The Triggers list is captured once so the second trigger at the later Add goes
                // into the same collection. The warning trigger comes first and the success
                // trigger second.
                System.Collections.Generic.IList<global::Microsoft.Maui.Controls.TriggerBase> __IList_Microsoft_Maui_Controls_TriggerBase0 = __Microsoft_Maui_Controls_Style1.Triggers;
                __IList_Microsoft_Maui_Controls_TriggerBase0.Add(__Microsoft_Maui_Controls_DataTrigger);
                // A separate BindingExtension and a separate conversion through pp are used, so
                // the two triggers do not share a binding object.
                __Microsoft_Maui_Controls_Xaml_BindingExtension1.Path = "IsSuccess";
                var __BindingBase_Microsoft_Maui_Controls_DataTrigger2 = __Type50D2D500E00ADA5C.pp(__Microsoft_Maui_Controls_Xaml_BindingExtension1);
                __Microsoft_Maui_Controls_DataTrigger1.Binding = __BindingBase_Microsoft_Maui_Controls_DataTrigger2;
                __Microsoft_Maui_Controls_DataTrigger1.Value = "True";
                __Microsoft_Maui_Controls_Setter1.Property = global::Microsoft.Maui.Controls.BoxView.ColorProperty;
                // The success trigger repeats the warning trigger's steps. It uses its own
                // AppThemeBindingExtension1 and Setter1, but the same __nameScope.
                __Microsoft_Maui_Controls_Xaml_StaticResourceExtension2.Key = "LpSuccessTextLight";
                var __v50D2D500E00ADA5C_8 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
                var __v50D2D500E00ADA5C_9 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object [] {__Microsoft_Maui_Controls_Xaml_AppThemeBindingExtension1, __Microsoft_Maui_Controls_Setter1, __Microsoft_Maui_Controls_DataTrigger1, __Microsoft_Maui_Controls_Style1, __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {__nameScope, iNameScope}, cro);
                __v50D2D500E00ADA5C_8.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), __v50D2D500E00ADA5C_9);
                __v50D2D500E00ADA5C_8.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), __v50D2D500E00ADA5C_9);
                // Both success-color lookups report the same position, which differs from the
                // warning trigger's. An error therefore points at the trigger that failed.
                __v50D2D500E00ADA5C_8.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo)new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(3160, 25)));
                var __v50D2D500E00ADA5C_10 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)__Microsoft_Maui_Controls_Xaml_StaticResourceExtension2).ProvideValue(__v50D2D500E00ADA5C_8);
                __Microsoft_Maui_Controls_Xaml_AppThemeBindingExtension1.Light = __v50D2D500E00ADA5C_10;
                __Microsoft_Maui_Controls_Xaml_StaticResourceExtension3.Key = "LpSuccessTextDark";
                var __v50D2D500E00ADA5C_11 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
                var __v50D2D500E00ADA5C_12 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object [] {__Microsoft_Maui_Controls_Xaml_AppThemeBindingExtension1, __Microsoft_Maui_Controls_Setter1, __Microsoft_Maui_Controls_DataTrigger1, __Microsoft_Maui_Controls_Style1, __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {__nameScope, iNameScope}, cro);
                __v50D2D500E00ADA5C_11.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), __v50D2D500E00ADA5C_12);
                __v50D2D500E00ADA5C_11.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), __v50D2D500E00ADA5C_12);
                __v50D2D500E00ADA5C_11.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo)new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(3160, 25)));
                var __v50D2D500E00ADA5C_13 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)__Microsoft_Maui_Controls_Xaml_StaticResourceExtension3).ProvideValue(__v50D2D500E00ADA5C_11);
                __Microsoft_Maui_Controls_Xaml_AppThemeBindingExtension1.Dark = __v50D2D500E00ADA5C_13;
                // The success pair is wrapped the same way. For example, in light theme with
                // IsSuccess true, Color becomes the "LpSuccessTextLight" resource.
                var __Microsoft_Maui_Controls_AppThemeBinding1 = new global::Microsoft.Maui.Controls.AppThemeBinding{Light = __v50D2D500E00ADA5C_10, Dark = __v50D2D500E00ADA5C_13};
                __Microsoft_Maui_Controls_Setter1.Value = __Microsoft_Maui_Controls_AppThemeBinding1;
                var __Microsoft_Maui_Controls_Setter4 = new global::Microsoft.Maui.Controls.Setter{Property = global::Microsoft.Maui.Controls.BoxView.ColorProperty, Value = __Microsoft_Maui_Controls_AppThemeBinding1};
                __Microsoft_Maui_Controls_DataTrigger1.Setters.Add(__Microsoft_Maui_Controls_Setter4);
                // Added after the warning trigger, so the list holds two triggers in the order
                // warning, success.
                __IList_Microsoft_Maui_Controls_TriggerBase0.Add(__Microsoft_Maui_Controls_DataTrigger1);
                // The value is written as the double 4.0 because WidthRequestProperty is a double
                // property. The width applies whether or not any trigger is active.
                var __Microsoft_Maui_Controls_Setter5 = new global::Microsoft.Maui.Controls.Setter{Property = global::Microsoft.Maui.Controls.VisualElement.WidthRequestProperty, Value = 4.0};
                __Microsoft_Maui_Controls_Style1.Setters.Add(__Microsoft_Maui_Controls_Setter5);
                // The base Color setter comes last and sits directly on the style. It is the color
                // shown while neither IsWarning nor IsSuccess evaluates to true.
                __Microsoft_Maui_Controls_Setter2.Property = global::Microsoft.Maui.Controls.BoxView.ColorProperty;
                __Microsoft_Maui_Controls_Xaml_StaticResourceExtension4.Key = "LpDangerTextLight";
                var __v50D2D500E00ADA5C_14 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
                // This chain skips the DataTrigger level and uses __nameScope1, because this
                // setter belongs to the style itself rather than to a trigger.
                var __v50D2D500E00ADA5C_15 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object [] {__Microsoft_Maui_Controls_Xaml_AppThemeBindingExtension2, __Microsoft_Maui_Controls_Setter2, __Microsoft_Maui_Controls_Style1, __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {__nameScope1, iNameScope}, cro);
                __v50D2D500E00ADA5C_14.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), __v50D2D500E00ADA5C_15);
                __v50D2D500E00ADA5C_14.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), __v50D2D500E00ADA5C_15);
                __v50D2D500E00ADA5C_14.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo)new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(3152, 17)));
                var __v50D2D500E00ADA5C_16 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)__Microsoft_Maui_Controls_Xaml_StaticResourceExtension4).ProvideValue(__v50D2D500E00ADA5C_14);
                __Microsoft_Maui_Controls_Xaml_AppThemeBindingExtension2.Light = __v50D2D500E00ADA5C_16;
                __Microsoft_Maui_Controls_Xaml_StaticResourceExtension5.Key = "LpDangerTextDark";
                var __v50D2D500E00ADA5C_17 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
                var __v50D2D500E00ADA5C_18 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object [] {__Microsoft_Maui_Controls_Xaml_AppThemeBindingExtension2, __Microsoft_Maui_Controls_Setter2, __Microsoft_Maui_Controls_Style1, __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {__nameScope1, iNameScope}, cro);
                __v50D2D500E00ADA5C_17.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), __v50D2D500E00ADA5C_18);
                __v50D2D500E00ADA5C_17.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), __v50D2D500E00ADA5C_18);
                __v50D2D500E00ADA5C_17.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo)new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(3152, 17)));
                var __v50D2D500E00ADA5C_19 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)__Microsoft_Maui_Controls_Xaml_StaticResourceExtension5).ProvideValue(__v50D2D500E00ADA5C_17);
                __Microsoft_Maui_Controls_Xaml_AppThemeBindingExtension2.Dark = __v50D2D500E00ADA5C_19;
                // The danger pair gives the default color. For example, in light theme with both
                // flags false, Color is the "LpDangerTextLight" resource.
                var __Microsoft_Maui_Controls_AppThemeBinding2 = new global::Microsoft.Maui.Controls.AppThemeBinding{Light = __v50D2D500E00ADA5C_16, Dark = __v50D2D500E00ADA5C_19};
                __Microsoft_Maui_Controls_Setter2.Value = __Microsoft_Maui_Controls_AppThemeBinding2;
                var __Microsoft_Maui_Controls_Setter6 = new global::Microsoft.Maui.Controls.Setter{Property = global::Microsoft.Maui.Controls.BoxView.ColorProperty, Value = __Microsoft_Maui_Controls_AppThemeBinding2};
                __Microsoft_Maui_Controls_Style1.Setters.Add(__Microsoft_Maui_Controls_Setter6);
                // Every call returns a new style instance with its own triggers and setters.
                // Changes made to one returned style do not reach another.
                return __Microsoft_Maui_Controls_Style1;
            }
        }
    }
}
