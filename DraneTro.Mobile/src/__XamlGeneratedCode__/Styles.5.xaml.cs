/*
 * Builds two theme-aware styles, one for Slider and one for SwipeItem, each returned by a method
 * on the nested class ai. Every color is fetched by key through a StaticResourceExtension, whose
 * ProvideValue receives a service provider carrying three things: the chain of parent objects, the
 * name scopes to search and a position for error reporting. The light and dark results are then
 * paired in an AppThemeBinding, so the control changes color when the app theme changes without
 * the style being reapplied. The Slider style also installs a CommonStates visual state group
 * whose Disabled state swaps in gray track and thumb colors. Both methods read dbx, __root and
 * iNameScope from the enclosing instance and create all their objects inside the call, so each
 * call returns a new Style instance.
 */
namespace __XamlGeneratedCode__
{
    public partial class __Type3C204BD6F953FE0A : Microsoft.Maui.Controls.ResourceDictionary
    {
        private sealed partial class ai
        {
            /// <summary>
            /// Returns a Style for Slider with four setters: minimum track color, maximum track
            /// color, thumb color and the visual state groups. Every object is declared up front so
            /// that each resource lookup can be handed its complete parent chain before anything is
            /// wired together. The body then repeats one sequence per color: set the key, build a
            /// provider, resolve the key, store the result on the theme extension, wrap both
            /// results in an AppThemeBinding and add a setter.
            /// </summary>
            internal Microsoft.Maui.Controls.Style dcs()
            {
                // The light lookup, dark lookup, theme pair and setter declared here serve the
                // minimum track color. The same four-object shape repeats for the maximum track
                // and the thumb, and then again for the three disabled-state colors.
                Microsoft.Maui.Controls.Xaml.StaticResourceExtension
                    minimumTrackLightResource =
                        new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                Microsoft.Maui.Controls.Xaml.StaticResourceExtension minimumTrackDarkResource = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension
                    minimumTrackTheme =
                        new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
                // This setter is not added to any collection. It appears only as a parent in the
                // target chain of the two lookups below, while the style receives a separate
                // Setter with the same property and the same binding instance.
                Microsoft.Maui.Controls.Setter
                    minimumTrackSetter =
                        new global::Microsoft.Maui.Controls.Setter();
                Microsoft.Maui.Controls.Xaml.StaticResourceExtension maximumTrackLightResource = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                Microsoft.Maui.Controls.Xaml.StaticResourceExtension maximumTrackDarkResource = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension
                    maximumTrackTheme =
                        new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
                Microsoft.Maui.Controls.Setter
                    maximumTrackSetter =
                        new global::Microsoft.Maui.Controls.Setter();
                Microsoft.Maui.Controls.Xaml.StaticResourceExtension thumbLightResource = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                Microsoft.Maui.Controls.Xaml.StaticResourceExtension thumbDarkResource = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension
                    thumbTheme =
                        new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
                Microsoft.Maui.Controls.Setter
                    thumbSetter =
                        new global::Microsoft.Maui.Controls.Setter();
                // The Normal state is given a name but no setters. Entering it removes the
                // Disabled overrides, so the slider falls back to the three base color setters of
                // the style.
                Microsoft.Maui.Controls.VisualState
                    normalState =
                        new global::Microsoft.Maui.Controls.VisualState();
                Microsoft.Maui.Controls.Xaml.StaticResourceExtension disabledMinimumTrackLightResource = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                Microsoft.Maui.Controls.Xaml.StaticResourceExtension disabledMinimumTrackDarkResource = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension
                    disabledMinimumTrackTheme =
                        new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
                Microsoft.Maui.Controls.Setter
                    disabledMinimumTrackSetter =
                        new global::Microsoft.Maui.Controls.Setter();
                Microsoft.Maui.Controls.Xaml.StaticResourceExtension disabledMaximumTrackLightResource = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                Microsoft.Maui.Controls.Xaml.StaticResourceExtension disabledMaximumTrackDarkResource = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension
                    disabledMaximumTrackTheme =
                        new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
                Microsoft.Maui.Controls.Setter
                    disabledMaximumTrackSetter =
                        new global::Microsoft.Maui.Controls.Setter();
                Microsoft.Maui.Controls.Xaml.StaticResourceExtension disabledThumbLightResource = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                Microsoft.Maui.Controls.Xaml.StaticResourceExtension disabledThumbDarkResource = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension
                    disabledThumbTheme =
                        new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
                Microsoft.Maui.Controls.Setter
                    disabledThumbSetter =
                        new global::Microsoft.Maui.Controls.Setter();
                // Holds the three gray overrides that apply only while the slider is in the
                // Disabled state.
                Microsoft.Maui.Controls.VisualState
                    disabledState =
                        new global::Microsoft.Maui.Controls.VisualState();
                // The single group in the list below; it ends up holding Normal first and then
                // Disabled.
                Microsoft.Maui.Controls.VisualStateGroup
                    commonStatesGroup =
                        new global::Microsoft.Maui.Controls.VisualStateGroup();
                Microsoft.Maui.Controls.VisualStateGroupList
                    visualStateGroups =
                        new global::Microsoft.Maui.Controls.VisualStateGroupList();
                // Targets VisualStateManager.VisualStateGroupsProperty so that a slider using this
                // style receives the state group along with its colors. Its Value is assigned only
                // near the end, after the group is complete.
                Microsoft.Maui.Controls.Setter
                    visualStateGroupsSetter =
                        new global::Microsoft.Maui.Controls.Setter();
                // Slider is the target type, matching the Slider bindable properties that each
                // color setter below uses.
                Microsoft.Maui.Controls.Style
                    sliderStyle =
                        new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Slider));
                // Each base color lookup gets its own empty scope. It is searched before
                // iNameScope, and nothing is ever registered in it.
                Microsoft.Maui.Controls.Internals.INameScope
                    minimumTrackScope =
                        new global::Microsoft.Maui.Controls.Internals.NameScope();
                Microsoft.Maui.Controls.Internals.INameScope
                    maximumTrackScope =
                        new global::Microsoft.Maui.Controls.Internals.NameScope();
                Microsoft.Maui.Controls.Internals.INameScope
                    thumbScope =
                        new global::Microsoft.Maui.Controls.Internals.NameScope();
                // This is the only local scope with registered names. All six disabled-state
                // lookups share it.
                Microsoft.Maui.Controls.Internals.INameScope
                    visualStatesScope =
                        new global::Microsoft.Maui.Controls.Internals.NameScope();
                // The strings registered here match the Name values assigned to the same objects
                // further down. If one is renamed, the other should be renamed with it so that
                // name lookups and the state machinery agree.
                visualStatesScope.RegisterName("CommonStates",
                    commonStatesGroup);
                visualStatesScope.RegisterName("Normal", normalState);
                visualStatesScope.RegisterName("Disabled",
                    disabledState);
                // Minimum track color: the light theme uses the resource under key Primary and the
                // dark theme the resource under White.
                minimumTrackSetter.Property =
                    global::Microsoft.Maui.Controls.Slider.MinimumTrackColorProperty;
                // ProvideValue reads Key, so the key is set before the lookup runs.
                minimumTrackLightResource.Key = "Primary";
                // A new service provider is built over dbx for each lookup and carries the three
                // services registered below.
                var
                    __ServiceProvider =
                        new Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(dbx);
                // The parent objects run from innermost to outermost: the
                // AppThemeBindingExtension, its setter, the style and finally __root. Resource
                // lookup walks this chain outward. The target property is
                // AppThemeBindingExtension.Light, obtained by reflection. Name scopes are searched
                // in the order given: the local empty scope first, then iNameScope.
                var
                    __ValueProvider =
                        new Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(
                            new object[]
                            { minimumTrackTheme, minimumTrackSetter,
                                sliderStyle,
                                __root },
                            typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"),
                            new Microsoft.Maui.Controls.Internals.INameScope[]
                            { minimumTrackScope,
                                iNameScope },
                            dbx);
                // The same provider object answers both IReferenceProvider and
                // IProvideValueTarget, so name lookups and parent-chain walks see the same objects
                // and scopes.
                __ServiceProvider.Add(
                    typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider),
                    __ValueProvider);
                __ServiceProvider.Add(
                    typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget),
                    __ValueProvider);
                // XmlLineInfo carries a line and column pair that a failed lookup can report. Both
                // lookups for one setter share the same pair because they come from one entry.
                __ServiceProvider.Add(
                    typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider),
                    new Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new
                            global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(318,
                            46)));
                // A StaticResource lookup is resolved once, here. Later replacement of that
                // dictionary entry does not reach this style, unlike a dynamic resource.
                var
                    __item =
                        ((Microsoft.Maui.Controls.Xaml.IMarkupExtension)minimumTrackLightResource).ProvideValue(__ServiceProvider);
                // The resolved value is also kept on the extension that heads the parent chain.
                // What the control actually receives comes through the AppThemeBinding built
                // below.
                minimumTrackTheme.Light = __item;
                // The dark value for the minimum track comes from key White, through a second
                // provider that differs from the first only in targeting the Dark property.
                minimumTrackDarkResource.Key = "White";
                var
                    __ServiceProvider1 =
                        new Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(dbx);
                var
                    __ValueProvider1 =
                        new Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(
                            new object[]
                            { minimumTrackTheme, minimumTrackSetter,
                                sliderStyle,
                                __root },
                            typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"),
                            new Microsoft.Maui.Controls.Internals.INameScope[]
                            { minimumTrackScope,
                                iNameScope },
                            dbx);
                __ServiceProvider1.Add(
                    typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider),
                    __ValueProvider1);
                __ServiceProvider1.Add(
                    typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget),
                    __ValueProvider1);
                __ServiceProvider1.Add(
                    typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider),
                    new Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new
                            global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(318,
                            46)));
                var
                    __item1 =
                        ((Microsoft.Maui.Controls.Xaml.IMarkupExtension)minimumTrackDarkResource).ProvideValue(__ServiceProvider1);
                // Both halves are now resolved. A failed lookup in either one would stop the
                // method before any setter is added for this color.
                minimumTrackTheme.Dark = __item1;
                // AppThemeBinding picks Light or Dark from the current app theme and re-evaluates
                // when the theme changes. For example, with the light theme active the minimum
                // track shows the Primary resource, and after a switch to dark it shows White.
                var
                    __AppThemeBinding =
                        new Microsoft.Maui.Controls.AppThemeBinding()
                        {
                            Light =
                            __item,
                            Dark =
                            __item1
                        };
                // The chained setter receives the same binding instance that the style's own
                // setter uses next.
                minimumTrackSetter.Value = __AppThemeBinding;
                // This fresh setter is the one the style applies. It shares its AppThemeBinding
                // with minimumTrackSetter, so both refer to one binding object.
                Microsoft.Maui.Controls.Setter __Setter =
                    new global::Microsoft.Maui.Controls.Setter()
                    {
                        Property =
                        global::Microsoft.Maui.Controls.Slider.MinimumTrackColorProperty,
                        Value = __AppThemeBinding
                    };
                // This is the first of four setters on the style. Each targets a different
                // property, so their order does not change the result.
                sliderStyle.Setters.Add(__Setter);
                // Maximum track color: Gray200 in the light theme and Gray600 in the dark theme,
                // following the same sequence as the minimum track.
                maximumTrackSetter.Property =
                    global::Microsoft.Maui.Controls.Slider.MaximumTrackColorProperty;
                maximumTrackLightResource.Key = "Gray200";
                var
                    __ServiceProvider2 =
                        new Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(dbx);
                // Same chain shape as before, with maximumTrackTheme and maximumTrackSetter at the
                // head and maximumTrackScope as the first scope searched.
                var
                    __ValueProvider2 =
                        new Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(
                            new object[]
                            { maximumTrackTheme, maximumTrackSetter,
                                sliderStyle,
                                __root },
                            typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"),
                            new Microsoft.Maui.Controls.Internals.INameScope[]
                            { maximumTrackScope,
                                iNameScope },
                            dbx);
                __ServiceProvider2.Add(
                    typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider),
                    __ValueProvider2);
                __ServiceProvider2.Add(
                    typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget),
                    __ValueProvider2);
                // This line and column pair differs from the one used for the minimum track, so an
                // error here points to its own entry.
                __ServiceProvider2.Add(
                    typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider),
                    new Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new
                            global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(319,
                            46)));
                // The light result for the maximum track; a missing Gray200 key would surface as
                // an error during this call.
                var
                    __item11 =
                        ((Microsoft.Maui.Controls.Xaml.IMarkupExtension)maximumTrackLightResource).ProvideValue(__ServiceProvider2);
                maximumTrackTheme.Light = __item11;
                // The dark maximum track key is Gray600, which is also the dark key of all three
                // disabled colors below.
                maximumTrackDarkResource.Key = "Gray600";
                var
                    __ServiceProvider11 =
                        new Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(dbx);
                var
                    __ValueProvider11 =
                        new Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(
                            new object[]
                            { maximumTrackTheme, maximumTrackSetter,
                                sliderStyle,
                                __root },
                            typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"),
                            new Microsoft.Maui.Controls.Internals.INameScope[]
                            { maximumTrackScope,
                                iNameScope },
                            dbx);
                __ServiceProvider11.Add(
                    typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider),
                    __ValueProvider11);
                __ServiceProvider11.Add(
                    typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget),
                    __ValueProvider11);
                __ServiceProvider11.Add(
                    typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider),
                    new Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new
                            global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(319,
                            46)));
                var
                    __item2 =
                        ((Microsoft.Maui.Controls.Xaml.IMarkupExtension)maximumTrackDarkResource).ProvideValue(__ServiceProvider11);
                maximumTrackTheme.Dark = __item2;
                // For example, in the light theme the unfilled part of the slider shows Gray200,
                // and in the dark theme it shows Gray600.
                var
                    __AppThemeBinding1 =
                        new Microsoft.Maui.Controls.AppThemeBinding()
                        {
                            Light =
                            __item11,
                            Dark =
                            __item2
                        };
                maximumTrackSetter.Value = __AppThemeBinding1;
                Microsoft.Maui.Controls.Setter __Setter1 =
                    new global::Microsoft.Maui.Controls.Setter()
                    {
                        Property =
                        global::Microsoft.Maui.Controls.Slider.MaximumTrackColorProperty,
                        Value = __AppThemeBinding1
                    };
                // Second setter on the style.
                sliderStyle.Setters.Add(__Setter1);
                // The thumb uses the same keys as the minimum track, Primary and White. In either
                // theme the thumb therefore matches the filled part of the track.
                thumbSetter.Property =
                    global::Microsoft.Maui.Controls.Slider.ThumbColorProperty;
                thumbLightResource.Key = "Primary";
                var
                    __ServiceProvider21 =
                        new Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(dbx);
                // Same chain again, now headed by thumbTheme and thumbSetter, with thumbScope
                // searched first.
                var
                    __ValueProvider21 =
                        new Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(
                            new object[]
                            { thumbTheme, thumbSetter,
                                sliderStyle,
                                __root },
                            typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"),
                            new Microsoft.Maui.Controls.Internals.INameScope[]
                            { thumbScope,
                                iNameScope },
                            dbx);
                __ServiceProvider21.Add(
                    typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider),
                    __ValueProvider21);
                __ServiceProvider21.Add(
                    typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget),
                    __ValueProvider21);
                __ServiceProvider21.Add(
                    typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider),
                    new Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new
                            global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(320,
                            39)));
                // The light thumb color, resolved from key Primary.
                var
                    __item12 =
                        ((Microsoft.Maui.Controls.Xaml.IMarkupExtension)thumbLightResource).ProvideValue(__ServiceProvider21);
                thumbTheme.Light = __item12;
                // The dark thumb color comes from key White.
                thumbDarkResource.Key = "White";
                var
                    __ServiceProvider12 =
                        new Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(dbx);
                var
                    __ValueProvider12 =
                        new Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(
                            new object[]
                            { thumbTheme, thumbSetter,
                                sliderStyle,
                                __root },
                            typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"),
                            new Microsoft.Maui.Controls.Internals.INameScope[]
                            { thumbScope,
                                iNameScope },
                            dbx);
                __ServiceProvider12.Add(
                    typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider),
                    __ValueProvider12);
                __ServiceProvider12.Add(
                    typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget),
                    __ValueProvider12);
                __ServiceProvider12.Add(
                    typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider),
                    new Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new
                            global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(320,
                            39)));
                var
                    __item21 =
                        ((Microsoft.Maui.Controls.Xaml.IMarkupExtension)thumbDarkResource).ProvideValue(__ServiceProvider12);
                thumbTheme.Dark = __item21;
                // The binding lets the thumb follow theme changes in the same way as the two track
                // colors.
                var
                    __AppThemeBinding11 =
                        new Microsoft.Maui.Controls.AppThemeBinding()
                        {
                            Light =
                            __item12,
                            Dark =
                            __item21
                        };
                thumbSetter.Value = __AppThemeBinding11;
                Microsoft.Maui.Controls.Setter __Setter2 =
                    new global::Microsoft.Maui.Controls.Setter()
                    {
                        Property =
                        global::Microsoft.Maui.Controls.Slider.ThumbColorProperty,
                        Value = __AppThemeBinding11
                    };
                // Third setter on the style. Together with the two track setters, this fixes the
                // colors that the Normal state falls back to.
                sliderStyle.Setters.Add(__Setter2);
                // The setter's property is set now, but its value waits until the group list is
                // filled at the end.
                visualStateGroupsSetter.Property =
                    global::Microsoft.Maui.Controls.VisualStateManager.VisualStateGroupsProperty;
                // CommonStates, Normal and Disabled are the names that VisualStateManager uses
                // when a control's enabled state changes. With a different spelling, disabling a
                // slider would not switch its colors.
                commonStatesGroup.Name = "CommonStates";
                normalState.Name = "Normal";
                // Normal is added to the group before Disabled, which is filled and added later.
                commonStatesGroup.States.Add(normalState);
                disabledState.Name = "Disabled";
                // Disabled minimum track color: Gray300 in the light theme and Gray600 in the dark
                // theme.
                disabledMinimumTrackSetter.Property =
                    global::Microsoft.Maui.Controls.Slider.MinimumTrackColorProperty;
                disabledMinimumTrackLightResource.Key = "Gray300";
                var
                    __ServiceProvider3 =
                        new Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(dbx);
                // This chain is deeper because the setter sits inside a state: theme extension,
                // setter, disabled state, group, group list, groups setter, style and then __root.
                // Resource search walks this whole path outward. The scopes are visualStatesScope
                // and then iNameScope, so the names registered above are reachable.
                var
                    __ValueProvider3 =
                        new Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(
                            new object[]
                            { disabledMinimumTrackTheme, disabledMinimumTrackSetter,
                                disabledState,
                                commonStatesGroup,
                                visualStateGroups,
                                visualStateGroupsSetter,
                                sliderStyle,
                                __root },
                            typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"),
                            new Microsoft.Maui.Controls.Internals.INameScope[]
                            { visualStatesScope,
                                iNameScope },
                            dbx);
                __ServiceProvider3.Add(
                    typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider),
                    __ValueProvider3);
                __ServiceProvider3.Add(
                    typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget),
                    __ValueProvider3);
                __ServiceProvider3.Add(
                    typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider),
                    new Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new
                            global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(327,
                            66)));
                // The light result for the disabled minimum track, resolved from key Gray300.
                var
                    __item13 =
                        ((Microsoft.Maui.Controls.Xaml.IMarkupExtension)disabledMinimumTrackLightResource).ProvideValue(__ServiceProvider3);
                disabledMinimumTrackTheme.Light = __item13;
                // The dark disabled minimum track key is Gray600, the same as the dark maximum
                // track key in the base style.
                disabledMinimumTrackDarkResource.Key = "Gray600";
                var
                    __ServiceProvider13 =
                        new Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(dbx);
                // Differs from the previous provider only in targeting the Dark property of
                // disabledMinimumTrackTheme.
                var
                    __ValueProvider13 =
                        new Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(
                            new object[]
                            { disabledMinimumTrackTheme, disabledMinimumTrackSetter,
                                disabledState,
                                commonStatesGroup,
                                visualStateGroups,
                                visualStateGroupsSetter,
                                sliderStyle,
                                __root },
                            typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"),
                            new Microsoft.Maui.Controls.Internals.INameScope[]
                            { visualStatesScope,
                                iNameScope },
                            dbx);
                __ServiceProvider13.Add(
                    typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider),
                    __ValueProvider13);
                __ServiceProvider13.Add(
                    typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget),
                    __ValueProvider13);
                __ServiceProvider13.Add(
                    typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider),
                    new Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new
                            global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(327,
                            66)));
                var
                    __item22 =
                        ((Microsoft.Maui.Controls.Xaml.IMarkupExtension)disabledMinimumTrackDarkResource).ProvideValue(__ServiceProvider13);
                disabledMinimumTrackTheme.Dark = __item22;
                // For example, a disabled slider in the dark theme shows Gray600 on the minimum
                // track, the maximum track and the thumb, because all three disabled dark keys are
                // Gray600. In the light theme all three show Gray300.
                var
                    __AppThemeBinding2 =
                        new Microsoft.Maui.Controls.AppThemeBinding()
                        {
                            Light =
                            __item13,
                            Dark =
                            __item22
                        };
                disabledMinimumTrackSetter.Value = __AppThemeBinding2;
                // This setter is added to disabledState and not to the style. It applies only
                // while the slider is disabled and is removed again when the state returns to
                // Normal.
                Microsoft.Maui.Controls.Setter __Setter3 =
                    new global::Microsoft.Maui.Controls.Setter()
                    {
                        Property =
                        global::Microsoft.Maui.Controls.Slider.MinimumTrackColorProperty,
                        Value = __AppThemeBinding2
                    };
                disabledState.Setters.Add(__Setter3);
                // Disabled maximum track color: Gray300 and Gray600, the same pair as the disabled
                // minimum track, so a disabled track looks uniform along its length.
                disabledMaximumTrackSetter.Property =
                    global::Microsoft.Maui.Controls.Slider.MaximumTrackColorProperty;
                disabledMaximumTrackLightResource.Key = "Gray300";
                var
                    __ServiceProvider4 =
                        new Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(dbx);
                // The chain and the scopes match those of the disabled minimum track lookups. Only
                // the extension and setter at the head differ.
                var
                    __ValueProvider4 =
                        new Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(
                            new object[]
                            { disabledMaximumTrackTheme, disabledMaximumTrackSetter,
                                disabledState,
                                commonStatesGroup,
                                visualStateGroups,
                                visualStateGroupsSetter,
                                sliderStyle,
                                __root },
                            typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"),
                            new Microsoft.Maui.Controls.Internals.INameScope[]
                            { visualStatesScope,
                                iNameScope },
                            dbx);
                __ServiceProvider4.Add(
                    typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider),
                    __ValueProvider4);
                __ServiceProvider4.Add(
                    typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget),
                    __ValueProvider4);
                __ServiceProvider4.Add(
                    typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider),
                    new Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new
                            global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(328,
                            66)));
                // The light result for the disabled maximum track.
                var
                    __item14 =
                        ((Microsoft.Maui.Controls.Xaml.IMarkupExtension)disabledMaximumTrackLightResource).ProvideValue(__ServiceProvider4);
                disabledMaximumTrackTheme.Light = __item14;
                // The dark disabled maximum track key is Gray600.
                disabledMaximumTrackDarkResource.Key = "Gray600";
                var
                    __ServiceProvider14 =
                        new Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(dbx);
                var
                    __ValueProvider14 =
                        new Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(
                            new object[]
                            { disabledMaximumTrackTheme, disabledMaximumTrackSetter,
                                disabledState,
                                commonStatesGroup,
                                visualStateGroups,
                                visualStateGroupsSetter,
                                sliderStyle,
                                __root },
                            typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"),
                            new Microsoft.Maui.Controls.Internals.INameScope[]
                            { visualStatesScope,
                                iNameScope },
                            dbx);
                __ServiceProvider14.Add(
                    typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider),
                    __ValueProvider14);
                __ServiceProvider14.Add(
                    typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget),
                    __ValueProvider14);
                __ServiceProvider14.Add(
                    typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider),
                    new Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new
                            global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(328,
                            66)));
                var
                    __item23 =
                        ((Microsoft.Maui.Controls.Xaml.IMarkupExtension)disabledMaximumTrackDarkResource).ProvideValue(__ServiceProvider14);
                disabledMaximumTrackTheme.Dark = __item23;
                // Pairs the two disabled maximum track results, so the gray follows the app theme
                // while the slider stays disabled.
                var
                    __AppThemeBinding3 =
                        new Microsoft.Maui.Controls.AppThemeBinding()
                        {
                            Light =
                            __item14,
                            Dark =
                            __item23
                        };
                disabledMaximumTrackSetter.Value = __AppThemeBinding3;
                // This setter goes into the Disabled state alongside the disabled minimum track
                // override.
                Microsoft.Maui.Controls.Setter __Setter4 =
                    new global::Microsoft.Maui.Controls.Setter()
                    {
                        Property =
                        global::Microsoft.Maui.Controls.Slider.MaximumTrackColorProperty,
                        Value = __AppThemeBinding3
                    };
                disabledState.Setters.Add(__Setter4);
                // Disabled thumb color: Gray300 and Gray600. This completes the gray set that
                // covers all three colored parts of the slider.
                disabledThumbSetter.Property =
                    global::Microsoft.Maui.Controls.Slider.ThumbColorProperty;
                disabledThumbLightResource.Key = "Gray300";
                var
                    __ServiceProvider5 =
                        new Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(dbx);
                // The same deep chain, headed this time by disabledThumbTheme and
                // disabledThumbSetter.
                var
                    __ValueProvider5 =
                        new Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(
                            new object[]
                            { disabledThumbTheme, disabledThumbSetter,
                                disabledState,
                                commonStatesGroup,
                                visualStateGroups,
                                visualStateGroupsSetter,
                                sliderStyle,
                                __root },
                            typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"),
                            new Microsoft.Maui.Controls.Internals.INameScope[]
                            { visualStatesScope,
                                iNameScope },
                            dbx);
                __ServiceProvider5.Add(
                    typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider),
                    __ValueProvider5);
                __ServiceProvider5.Add(
                    typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget),
                    __ValueProvider5);
                // This line and column pair is distinct from those of the two track overrides.
                __ServiceProvider5.Add(
                    typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider),
                    new Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new
                            global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(329,
                            59)));
                // The light result for the disabled thumb.
                var
                    __item15 =
                        ((Microsoft.Maui.Controls.Xaml.IMarkupExtension)disabledThumbLightResource).ProvideValue(__ServiceProvider5);
                disabledThumbTheme.Light = __item15;
                // The dark disabled thumb key is Gray600.
                disabledThumbDarkResource.Key = "Gray600";
                var
                    __ServiceProvider15 =
                        new Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(dbx);
                var
                    __ValueProvider15 =
                        new Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(
                            new object[]
                            { disabledThumbTheme, disabledThumbSetter,
                                disabledState,
                                commonStatesGroup,
                                visualStateGroups,
                                visualStateGroupsSetter,
                                sliderStyle,
                                __root },
                            typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"),
                            new Microsoft.Maui.Controls.Internals.INameScope[]
                            { visualStatesScope,
                                iNameScope },
                            dbx);
                __ServiceProvider15.Add(
                    typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider),
                    __ValueProvider15);
                __ServiceProvider15.Add(
                    typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget),
                    __ValueProvider15);
                __ServiceProvider15.Add(
                    typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider),
                    new Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new
                            global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(329,
                            59)));
                var
                    __item24 =
                        ((Microsoft.Maui.Controls.Xaml.IMarkupExtension)disabledThumbDarkResource).ProvideValue(__ServiceProvider15);
                disabledThumbTheme.Dark = __item24;
                // Pairs the two disabled thumb results.
                var
                    __AppThemeBinding4 =
                        new Microsoft.Maui.Controls.AppThemeBinding()
                        {
                            Light =
                            __item15,
                            Dark =
                            __item24
                        };
                disabledThumbSetter.Value = __AppThemeBinding4;
                Microsoft.Maui.Controls.Setter __Setter5 =
                    new global::Microsoft.Maui.Controls.Setter()
                    {
                        Property =
                        global::Microsoft.Maui.Controls.Slider.ThumbColorProperty,
                        Value = __AppThemeBinding4
                    };
                // This is the third and last override in the Disabled state.
                disabledState.Setters.Add(__Setter5);
                // Disabled is added only after its three setters are in place, leaving the group
                // as Normal then Disabled.
                commonStatesGroup.States.Add(disabledState);
                // The list holds just this one group.
                visualStateGroups.Add(commonStatesGroup);
                // The group list is assigned to both visualStateGroupsSetter and the setter
                // created next, so both refer to the same list instance.
                visualStateGroupsSetter.Value = visualStateGroups;
                // This is the setter the style actually applies for visual states. A slider that
                // takes the style gets CommonStates attached through it.
                Microsoft.Maui.Controls.Setter __Setter6 =
                    new global::Microsoft.Maui.Controls.Setter()
                    {
                        Property =
                        global::Microsoft.Maui.Controls.VisualStateManager.VisualStateGroupsProperty,
                        Value = visualStateGroups
                    };
                // Fourth and final setter on the style.
                sliderStyle.Setters.Add(__Setter6);
                // The returned style carries three theme-bound color setters and one visual state
                // setter. Nothing is cached, so each call builds and returns a new Style.
                return
                    sliderStyle;
            }
            /// <summary>
            /// Returns a Style for SwipeItem with a single background color setter: White in the
            /// light theme and Black in the dark theme. It uses the same lookup-and-bind sequence
            /// as the slider colors, with a shorter parent chain and no visual states.
            /// </summary>
            internal Microsoft.Maui.Controls.Style dct()
            {
                Microsoft.Maui.Controls.Xaml.StaticResourceExtension
                    backgroundLightResource =
                        new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                Microsoft.Maui.Controls.Xaml.StaticResourceExtension backgroundDarkResource = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension
                    backgroundTheme =
                        new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
                Microsoft.Maui.Controls.Setter
                    backgroundSetter =
                        new global::Microsoft.Maui.Controls.Setter();
                // SwipeItem is the target type, matching the SwipeItem.BackgroundColorProperty
                // used by the only setter.
                Microsoft.Maui.Controls.Style
                    swipeItemStyle =
                        new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.SwipeItem));
                // An empty local scope, searched before iNameScope by both lookups.
                Microsoft.Maui.Controls.Internals.INameScope
                    backgroundScope =
                        new global::Microsoft.Maui.Controls.Internals.NameScope();
                backgroundSetter.Property =
                    global::Microsoft.Maui.Controls.SwipeItem.BackgroundColorProperty;
                // The light background comes from key White.
                backgroundLightResource.Key = "White";
                var
                    __ServiceProvider =
                        new Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(dbx);
                // The chain is theme extension, setter, style and then __root, which mirrors the
                // base slider setters.
                var
                    __ValueProvider =
                        new Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(
                            new object[]
                            { backgroundTheme, backgroundSetter,
                                swipeItemStyle,
                                __root },
                            typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"),
                            new Microsoft.Maui.Controls.Internals.INameScope[]
                            { backgroundScope,
                                iNameScope },
                            dbx);
                __ServiceProvider.Add(
                    typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider),
                    __ValueProvider);
                __ServiceProvider.Add(
                    typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget),
                    __ValueProvider);
                // Both background lookups share this line and column pair.
                __ServiceProvider.Add(
                    typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider),
                    new Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new
                            global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(338,
                            44)));
                // The light result; an error from a missing key would surface here, before the
                // style has any setter.
                var
                    __item =
                        ((Microsoft.Maui.Controls.Xaml.IMarkupExtension)backgroundLightResource).ProvideValue(__ServiceProvider);
                backgroundTheme.Light = __item;
                // The dark background comes from key Black. For example, in the dark theme a
                // revealed swipe item shows the Black resource, and it switches to White if the
                // app moves to the light theme.
                backgroundDarkResource.Key = "Black";
                var
                    __ServiceProvider1 =
                        new Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(dbx);
                var
                    __ValueProvider1 =
                        new Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(
                            new object[]
                            { backgroundTheme, backgroundSetter,
                                swipeItemStyle,
                                __root },
                            typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"),
                            new Microsoft.Maui.Controls.Internals.INameScope[]
                            { backgroundScope,
                                iNameScope },
                            dbx);
                __ServiceProvider1.Add(
                    typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider),
                    __ValueProvider1);
                __ServiceProvider1.Add(
                    typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget),
                    __ValueProvider1);
                __ServiceProvider1.Add(
                    typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider),
                    new Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new
                            global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(338,
                            44)));
                var
                    __item1 =
                        ((Microsoft.Maui.Controls.Xaml.IMarkupExtension)backgroundDarkResource).ProvideValue(__ServiceProvider1);
                backgroundTheme.Dark = __item1;
                // Pairs the two results so the background follows theme changes without the style
                // being reapplied.
                var
                    __AppThemeBinding =
                        new Microsoft.Maui.Controls.AppThemeBinding()
                        {
                            Light =
                            __item,
                            Dark =
                            __item1
                        };
                // The chained setter receives the same binding instance that the style's setter
                // uses.
                backgroundSetter.Value = __AppThemeBinding;
                // This fresh setter is the one added to the style. It shares its binding with
                // backgroundSetter.
                Microsoft.Maui.Controls.Setter __Setter =
                    new global::Microsoft.Maui.Controls.Setter()
                    {
                        Property =
                        global::Microsoft.Maui.Controls.SwipeItem.BackgroundColorProperty,
                        Value = __AppThemeBinding
                    };
                // This single setter is the whole content of the SwipeItem style.
                swipeItemStyle.Setters.Add(__Setter);
                // Returns a new SwipeItem style on each call, like the Slider method.
                return
                    swipeItemStyle;
            }
        }
    }
}
