/*
 * Builds the Style objects for four entries of a MAUI ResourceDictionary: one styles ContentPage
 * and three style Button. Each method creates a Style for its target type, adds its setters in
 * order, and returns the finished Style as object. Values that depend on the platform or on other
 * resources are resolved inside the method. OnPlatformExtension and StaticResourceExtension each
 * receive a XamlServiceProvider whose target provider lists the enclosing objects out to __root,
 * plus the name scopes and a source position. Theme colors become AppThemeBinding objects that
 * hold a light and a dark value, and the running app theme picks between them later.
 */
namespace __XamlGeneratedCode__ {
    // Generated from Resources\Styles\Components.xaml
    // Original XAML type: Microsoft.Maui.Controls.ResourceDictionary
    public partial class __Type50D2D500E00ADA5C : global::Microsoft.Maui.Controls.ResourceDictionary {
        
        private sealed partial class ab
        {
            /// <summary>
            /// Builds the ContentPage style from three setters: safe-area edges and tap-to-hide
            /// keyboard, both chosen per platform, and a background color that follows the light or
            /// dark theme. Every platform and resource value is resolved during this call, so the
            /// keys LpBgLight and LpBgDark must already be resolvable from this dictionary or its
            /// parents when it runs.
            /// </summary>
            internal object ctz()
            {
                // OnPlatform777 and OnPlatform781 hold raw strings for each platform. Only the
                // platforms set on them, plus Default, can supply a value.
                global::Microsoft.Maui.Controls.Xaml.OnPlatformExtension OnPlatform777 = new global::Microsoft.Maui.Controls.Xaml.OnPlatformExtension();
                // Setter779 is listed as the innermost target when OnPlatform777 is resolved, so
                // the extension can see which property the value is for.
                global::Microsoft.Maui.Controls.Setter Setter779 = new global::Microsoft.Maui.Controls.Setter();
                global::Microsoft.Maui.Controls.Xaml.OnPlatformExtension OnPlatform781 = new global::Microsoft.Maui.Controls.Xaml.OnPlatformExtension();
                global::Microsoft.Maui.Controls.Setter Setter783 = new global::Microsoft.Maui.Controls.Setter();
                global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension AppThemeBindingExtension795 = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension StaticResourceExtension788 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension StaticResourceExtension796 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                global::Microsoft.Maui.Controls.Setter Setter797 = new global::Microsoft.Maui.Controls.Setter();
                // Style774 gathers the three setters below and is the method's return value. Its
                // target type is ContentPage.
                global::Microsoft.Maui.Controls.Style Style774 = new global::Microsoft.Maui.Controls.Style(typeof (global::Microsoft.Maui.Controls.ContentPage));
                _ = new global::Microsoft.Maui.Controls.Internals.NameScope();
                global::Microsoft.Maui.Controls.Internals.INameScope __nameScopeStyle0 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                global::Microsoft.Maui.Controls.Internals.INameScope __nameScopeStyle1 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                global::Microsoft.Maui.Controls.Internals.INameScope __nameScopeStyle2 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                // Property is set before ProvideValue runs. The target provider points at this
                // setter's Value, and the extension reads the setter's property to learn which
                // type the chosen string must become.
                Setter779.Property = global::Microsoft.Maui.Controls.ContentPage.SafeAreaEdgesProperty;
                // Worked case: on Android the Android entry "All" is picked. On iOS or any other
                // platform no entry is set, so Default "SoftInput" is used. Either string is then
                // converted for SafeAreaEdgesProperty.
                OnPlatform777.Android = (object)"All";
                OnPlatform777.Default = (object)"SoftInput";
                // cro is passed unchanged to every XamlServiceProvider and target provider in this
                // class. The provider gathers the services that the markup extension asks for.
                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider ServiceProvider778 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
                // The object array runs from the innermost parent, the setter, out to __root. The
                // name-scope array runs from the style's own scope out to iNameScope. Lookups walk
                // both arrays in that order.
                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider myProvider780 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{Setter779, Style774, __root}, typeof (global::Microsoft.Maui.Controls.Setter).GetProperty("Value"), new global::Microsoft.Maui.Controls.Internals.INameScope[]{__nameScopeStyle0, iNameScope}, cro);
                ServiceProvider778.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), myProvider780);
                ServiceProvider778.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), myProvider780);
                // This gives the source position of the markup expression, so a failure inside
                // ProvideValue can report where it came from.
                ServiceProvider778.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(769, 42)));
                // ProvideValue returns a value already converted for the current platform rather
                // than a deferred binding, so the choice is fixed once this Style is built.
                object OnPlatformValue777 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)OnPlatform777).ProvideValue(ServiceProvider778);
                Setter779.Value = OnPlatformValue777;
                // st5 repeats Setter779's property and value, and st5 is the setter placed in the
                // style. Setter779 is the target object that the extension saw.
                global::Microsoft.Maui.Controls.Setter st5 = new global::Microsoft.Maui.Controls.Setter { 
                    
                    Property = global::Microsoft.Maui.Controls.ContentPage.SafeAreaEdgesProperty
                    
                    , 
                    
                    Value = 
                    OnPlatformValue777
                    
                };
                // Setters are added in markup order. Each property appears only once in this
                // style, so the order does not decide which value wins.
                Style774.Setters.Add(st5);
                // As with Setter779, the property is assigned first so the extension knows the
                // target type when it resolves.
                Setter783.Property = global::Microsoft.Maui.Controls.ContentPage.HideSoftInputOnTappedProperty;
                // Worked case: on iOS this yields "True", so tapping the page hides the soft
                // keyboard. On Android and other platforms Default "False" applies. The string
                // becomes a bool for HideSoftInputOnTappedProperty.
                OnPlatform781.iOS = (object)"True";
                OnPlatform781.Default = (object)"False";
                // Each markup expression gets its own service provider, so the target and position
                // it reports belong to that one expression.
                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider ServiceProvider782 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider myProvider784 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{Setter783, Style774, __root}, typeof (global::Microsoft.Maui.Controls.Setter).GetProperty("Value"), new global::Microsoft.Maui.Controls.Internals.INameScope[]{__nameScopeStyle1, iNameScope}, cro);
                ServiceProvider782.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), myProvider784);
                ServiceProvider782.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), myProvider784);
                ServiceProvider782.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(771, 50)));
                // This value is resolved for the current platform before st6 is built, so st6
                // carries a plain value.
                object OnPlatformValue781 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)OnPlatform781).ProvideValue(ServiceProvider782);
                Setter783.Value = OnPlatformValue781;
                global::Microsoft.Maui.Controls.Setter st6 = new global::Microsoft.Maui.Controls.Setter { 
                    
                    Property = global::Microsoft.Maui.Controls.ContentPage.HideSoftInputOnTappedProperty
                    
                    , 
                    
                    Value = 
                    OnPlatformValue781
                    
                };
                Style774.Setters.Add(st6);
                // BackgroundColorProperty is declared on VisualElement, which ContentPage derives
                // from, so this setter fits the style's target type.
                Setter797.Property = global::Microsoft.Maui.Controls.VisualElement.BackgroundColorProperty;
                // StaticResource reads the key once, now. A later change to the LpBgLight entry
                // does not reach this setter, and a key that cannot be found makes ProvideValue
                // fail at this point.
                StaticResourceExtension788.Key = "LpBgLight";
                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider ServiceProvider787 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
                // The parent chain starts at AppThemeBindingExtension795 and names its Light
                // property, because this lookup supplies the light half of the theme value.
                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider myProvider789 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{AppThemeBindingExtension795, Setter797, Style774, __root}, typeof (global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[]{__nameScopeStyle2, iNameScope}, cro);
                ServiceProvider787.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), myProvider789);
                ServiceProvider787.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), myProvider789);
                ServiceProvider787.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(773, 17)));
                // The returned object is whatever resource is stored under the key. It is not
                // converted here, so it must already suit BackgroundColorProperty.
                object StaticResourceValue788 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)StaticResourceExtension788).ProvideValue(ServiceProvider787);
                AppThemeBindingExtension795.Light = StaticResourceValue788;
                StaticResourceExtension796.Key = "LpBgDark";
                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider ServiceProvider791 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
                // Same chain as the light lookup, but the target is the Dark property.
                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider myProvider792 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{AppThemeBindingExtension795, Setter797, Style774, __root}, typeof (global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[]{__nameScopeStyle2, iNameScope}, cro);
                ServiceProvider791.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), myProvider792);
                ServiceProvider791.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), myProvider792);
                // This shares the light lookup's source position, so an error from either key
                // points to the same place.
                ServiceProvider791.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(773, 17)));
                object StaticResourceValue791 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)StaticResourceExtension796).ProvideValue(ServiceProvider791);
                AppThemeBindingExtension795.Dark = StaticResourceValue791;
                // AppThemeBinding keeps both resolved values and supplies Light or Dark according
                // to the app's current theme. It switches when the theme changes at runtime.
                global::Microsoft.Maui.Controls.AppThemeBinding AppThemeBinding794 = new global::Microsoft.Maui.Controls.AppThemeBinding {
                    
                    Light = StaticResourceValue788
                    
                    , 
                    
                    Dark = StaticResourceValue791
                    
                };
                // The setter's Value is the binding object itself, not a color. The style applies
                // it as a binding to each page it styles.
                Setter797.Value = (object)AppThemeBinding794;
                global::Microsoft.Maui.Controls.Setter st7 = new global::Microsoft.Maui.Controls.Setter { 
                    
                    Property = global::Microsoft.Maui.Controls.VisualElement.BackgroundColorProperty
                    
                    , 
                    
                    Value = (object)AppThemeBinding794
                    
                };
                // This is the style's third and last setter.
                Style774.Setters.Add(st7);
                // The return type is object, so the result needs a cast before it can be used as a
                // Style.
                return Style774;
            }

            /// <summary>
            /// Builds a Button style that shows a flat button: transparent background, no border,
            /// zero padding, and centered on both axes. It adds visual states in which Pressed
            /// switches the text to a theme accent color, Disabled lowers opacity to 0.4, and
            /// Normal brings back the style's own values. The keys LpAccentLight and LpAccentDark
            /// must be resolvable when it runs.
            /// </summary>
            internal object cub()
            {
                global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension AppThemeBindingExtension859 = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension StaticResourceExtension852 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension StaticResourceExtension862 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                global::Microsoft.Maui.Controls.Setter Setter877 = new global::Microsoft.Maui.Controls.Setter();
                // The states and their group are created up front so they can be registered by
                // name and listed in the parent chain before their contents are filled.
                global::Microsoft.Maui.Controls.VisualState NormalState896 = new global::Microsoft.Maui.Controls.VisualState();
                global::Microsoft.Maui.Controls.VisualState PressedState907 = new global::Microsoft.Maui.Controls.VisualState();
                global::Microsoft.Maui.Controls.VisualState DisabledState = new global::Microsoft.Maui.Controls.VisualState();
                global::Microsoft.Maui.Controls.VisualStateGroup CommonStatesGroup = new global::Microsoft.Maui.Controls.VisualStateGroup();
                global::Microsoft.Maui.Controls.VisualStateGroupList groups = new global::Microsoft.Maui.Controls.VisualStateGroupList();
                global::Microsoft.Maui.Controls.Setter Setter916 = new global::Microsoft.Maui.Controls.Setter();
                // Style848 is the return value. Its direct setters apply in every state, and the
                // state setters change values on top of them.
                global::Microsoft.Maui.Controls.Style Style848 = new global::Microsoft.Maui.Controls.Style(typeof (global::Microsoft.Maui.Controls.Button));
                _ = new global::Microsoft.Maui.Controls.Internals.NameScope();
                _ = new global::Microsoft.Maui.Controls.Internals.NameScope();
                _ = new global::Microsoft.Maui.Controls.Internals.NameScope();
                _ = new global::Microsoft.Maui.Controls.Internals.NameScope();
                _ = new global::Microsoft.Maui.Controls.Internals.NameScope();
                _ = new global::Microsoft.Maui.Controls.Internals.NameScope();
                _ = new global::Microsoft.Maui.Controls.Internals.NameScope();
                _ = new global::Microsoft.Maui.Controls.Internals.NameScope();
                // __nameScopeStyle3 is the only name scope this method passes to its providers,
                // and it also holds the state names.
                global::Microsoft.Maui.Controls.Internals.INameScope __nameScopeStyle3 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                // The names registered here match the Name values assigned further down.
                // VisualStateManager moves between states by these names.
                __nameScopeStyle3.RegisterName("CommonStates", (object)CommonStatesGroup);
                __nameScopeStyle3.RegisterName("Normal", (object)NormalState896);
                __nameScopeStyle3.RegisterName("Pressed", (object)PressedState907);
                __nameScopeStyle3.RegisterName("Disabled", (object)DisabledState);
                // A transparent background, together with zero border width and zero padding
                // below, leaves only the button's text visible.
                global::Microsoft.Maui.Controls.Setter st9 = new global::Microsoft.Maui.Controls.Setter { 
                    
                    Property = global::Microsoft.Maui.Controls.VisualElement.BackgroundColorProperty
                    
                    , 
                    
                    Value = 
                    global::Microsoft.Maui.Graphics.Colors.Transparent
                    
                };
                Style848.Setters.Add(st9);
                // 0d is a double because BorderWidthProperty holds a double.
                global::Microsoft.Maui.Controls.Setter st90 = new global::Microsoft.Maui.Controls.Setter { 
                    
                    Property = global::Microsoft.Maui.Controls.Button.BorderWidthProperty
                    
                    , 
                    
                    Value = 
                    0d
                    
                };
                Style848.Setters.Add(st90);
                // 8 is an int, which matches the int type of Button's CornerRadius.
                global::Microsoft.Maui.Controls.Setter st91 = new global::Microsoft.Maui.Controls.Setter { 
                    
                    Property = global::Microsoft.Maui.Controls.Button.CornerRadiusProperty
                    
                    , 
                    
                    Value = 
                    8
                    
                };
                Style848.Setters.Add(st91);
                // Thickness(0d) sets all four sides to zero.
                global::Microsoft.Maui.Controls.Setter st92 = new global::Microsoft.Maui.Controls.Setter { 
                    
                    Property = global::Microsoft.Maui.Controls.Button.PaddingProperty
                    
                    , 
                    
                    Value = 
                    new global::Microsoft.Maui.Thickness(0d)
                    
                };
                Style848.Setters.Add(st92);
                // Center on both axes keeps the button at its own size inside its parent instead
                // of stretching it.
                global::Microsoft.Maui.Controls.Setter st93 = new global::Microsoft.Maui.Controls.Setter { 
                    
                    Property = global::Microsoft.Maui.Controls.View.VerticalOptionsProperty
                    
                    , 
                    
                    Value = 
                    global::Microsoft.Maui.Controls.LayoutOptions.Center
                    
                };
                Style848.Setters.Add(st93);
                global::Microsoft.Maui.Controls.Setter st94 = new global::Microsoft.Maui.Controls.Setter { 
                    
                    Property = global::Microsoft.Maui.Controls.View.HorizontalOptionsProperty
                    
                    , 
                    
                    Value = 
                    global::Microsoft.Maui.Controls.LayoutOptions.Center
                    
                };
                Style848.Setters.Add(st94);
                // Setter877 applies the whole group list as a single value of the attached
                // VisualStateGroups property.
                Setter877.Property = global::Microsoft.Maui.Controls.VisualStateManager.VisualStateGroupsProperty;
                CommonStatesGroup.Name = "CommonStates";
                // Normal has no setters. When the button goes back to Normal, the Pressed or
                // Disabled values are removed and the style's own values show again.
                NormalState896.Name = "Normal";
                // States are added in the order Normal, Pressed, Disabled. Only one state of a
                // group is active at a time.
                CommonStatesGroup.States.Add(NormalState896);
                PressedState907.Name = "Pressed";
                // A press changes only the text color. The background stays transparent.
                Setter916.Property = global::Microsoft.Maui.Controls.Button.TextColorProperty;
                StaticResourceExtension852.Key = "LpAccentLight";
                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider ServiceProvider851 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
                // This is the deepest chain in the document. It runs from the theme extension
                // through the setter, the Pressed state, its group, the group list, the outer
                // setter and the style, out to __root.
                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider myProvider853 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{AppThemeBindingExtension859, Setter916, PressedState907, CommonStatesGroup, groups, Setter877, Style848, __root}, typeof (global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[]{__nameScopeStyle3, iNameScope}, cro);
                ServiceProvider851.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), myProvider853);
                ServiceProvider851.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), myProvider853);
                ServiceProvider851.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(830, 37)));
                // The accent lookup runs once, while the style is being built, and not on each
                // press.
                object StaticResourceValue852 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)StaticResourceExtension852).ProvideValue(ServiceProvider851);
                AppThemeBindingExtension859.Light = StaticResourceValue852;
                StaticResourceExtension862.Key = "LpAccentDark";
                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider ServiceProvider861 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider myProvider863 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{AppThemeBindingExtension859, Setter916, PressedState907, CommonStatesGroup, groups, Setter877, Style848, __root}, typeof (global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[]{__nameScopeStyle3, iNameScope}, cro);
                ServiceProvider861.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), myProvider863);
                ServiceProvider861.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), myProvider863);
                ServiceProvider861.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(830, 37)));
                // If LpAccentDark cannot be found, building this style fails here, even if the
                // dark theme is never used.
                object StaticResourceValue861 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)StaticResourceExtension862).ProvideValue(ServiceProvider861);
                AppThemeBindingExtension859.Dark = StaticResourceValue861;
                // Worked case: when the button is pressed under the dark theme, its text takes the
                // LpAccentDark value; under the light theme it takes LpAccentLight. On release the
                // button returns to Normal and the text color reverts.
                global::Microsoft.Maui.Controls.AppThemeBinding AppThemeBinding864 = new global::Microsoft.Maui.Controls.AppThemeBinding {
                    
                    Light = StaticResourceValue852
                    
                    , 
                    
                    Dark = StaticResourceValue861
                    
                };
                Setter916.Value = (object)AppThemeBinding864;
                global::Microsoft.Maui.Controls.Setter st95 = new global::Microsoft.Maui.Controls.Setter { 
                    
                    Property = global::Microsoft.Maui.Controls.Button.TextColorProperty
                    
                    , 
                    
                    Value = (object)AppThemeBinding864
                    
                };
                // This setter goes into the Pressed state's setters, not the style's, so it
                // applies only while the button is in that state.
                PressedState907.Setters.Add(st95);
                // Pressed is added only after its setter is in place, so the state is complete
                // when it joins the group.
                CommonStatesGroup.States.Add(PressedState907);
                DisabledState.Name = "Disabled";
                // 0.4 is a double that matches OpacityProperty, so a disabled button is drawn at
                // 40 percent opacity.
                global::Microsoft.Maui.Controls.Setter st96 = new global::Microsoft.Maui.Controls.Setter { 
                    
                    Property = global::Microsoft.Maui.Controls.VisualElement.OpacityProperty
                    
                    , 
                    
                    Value = 
                    0.4
                    
                };
                DisabledState.Setters.Add(st96);
                CommonStatesGroup.States.Add(DisabledState);
                // groups receives its single group only after all three states are filled.
                groups.Add(CommonStatesGroup);
                // The list is assigned after it is complete. st97 carries the same list object
                // into the style.
                Setter877.Value = (object)groups;
                global::Microsoft.Maui.Controls.Setter st97 = new global::Microsoft.Maui.Controls.Setter { 
                    
                    Property = global::Microsoft.Maui.Controls.VisualStateManager.VisualStateGroupsProperty
                    
                    , 
                    
                    Value = (object)groups
                    
                };
                // The visual-state setter is added last, after the layout setters.
                Style848.Setters.Add(st97);
                return Style848;
            }

            /// <summary>
            /// Builds a Button style that starts from the style stored under HeaderHitButton. It
            /// then sets corner radius 8, height 44, horizontal Fill and a muted text color that
            /// follows the theme.
            /// </summary>
            internal object cuc()
            {
                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension StaticResourceExtension978 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension StaticResourceExtension979 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension StaticResourceExtension989 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension AppThemeBindingExtension988 = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
                global::Microsoft.Maui.Controls.Setter Setter992 = new global::Microsoft.Maui.Controls.Setter();
                // Style975 is the return value. Its setters are added on top of whatever the base
                // style supplies.
                global::Microsoft.Maui.Controls.Style Style975 = new global::Microsoft.Maui.Controls.Style(typeof (global::Microsoft.Maui.Controls.Button));
                _ = new global::Microsoft.Maui.Controls.Internals.NameScope();
                global::Microsoft.Maui.Controls.Internals.INameScope __nameScopeStyle4 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                _ = new global::Microsoft.Maui.Controls.Internals.NameScope();
                _ = new global::Microsoft.Maui.Controls.Internals.NameScope();
                _ = new global::Microsoft.Maui.Controls.Internals.NameScope();
                global::Microsoft.Maui.Controls.Internals.INameScope __nameScopeStyle5 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                // BasedOn is resolved by key before any of this style's own setters are added.
                StaticResourceExtension978.Key = "HeaderHitButton";
                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider ServiceProvider977 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
                // The target is Style975's BasedOn property, with only the style and __root as
                // parents, because the base is looked up outside any setter.
                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider myProvider980 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{Style975, __root}, typeof (global::Microsoft.Maui.Controls.Style).GetProperty("BasedOn"), new global::Microsoft.Maui.Controls.Internals.INameScope[]{__nameScopeStyle4, iNameScope}, cro);
                ServiceProvider977.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), myProvider980);
                ServiceProvider977.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), myProvider980);
                ServiceProvider977.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(847, 53)));
                object StaticResourceValue978 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)StaticResourceExtension978).ProvideValue(ServiceProvider977);
                // If the found resource is not a Style, this cast throws InvalidCastException.
                // Base setters apply first, and a setter here for the same property replaces the
                // base value; for example, HorizontalOptions Fill replaces any Center set in the
                // base.
                Style975.BasedOn = (global::Microsoft.Maui.Controls.Style)StaticResourceValue978;
                global::Microsoft.Maui.Controls.Setter st98 = new global::Microsoft.Maui.Controls.Setter { 
                    
                    Property = global::Microsoft.Maui.Controls.Button.CornerRadiusProperty
                    
                    , 
                    
                    Value = 
                    8
                    
                };
                // This sets the corner radius again, so it holds even if the base style uses a
                // different value.
                Style975.Setters.Add(st98);
                global::Microsoft.Maui.Controls.Setter st99 = new global::Microsoft.Maui.Controls.Setter { 
                    
                    // 44d is a double that matches HeightRequestProperty. It asks for a height of
                    // 44 device-independent units, and layout may still limit it.
                    Property = global::Microsoft.Maui.Controls.VisualElement.HeightRequestProperty
                    
                    , 
                    
                    Value = 
                    44d
                    
                };
                Style975.Setters.Add(st99);
                global::Microsoft.Maui.Controls.Setter st100 = new global::Microsoft.Maui.Controls.Setter { 
                    
                    // Fill stretches the button across the width its parent gives it.
                    Property = global::Microsoft.Maui.Controls.View.HorizontalOptionsProperty
                    
                    , 
                    
                    Value = 
                    global::Microsoft.Maui.Controls.LayoutOptions.Fill
                    
                };
                Style975.Setters.Add(st100);
                // The text-color setter's property is assigned before its two theme lookups run.
                Setter992.Property = global::Microsoft.Maui.Controls.Button.TextColorProperty;
                // LpMutedLight and LpMutedDark are each looked up once while this style is built.
                StaticResourceExtension979.Key = "LpMutedLight";
                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider ServiceProvider981 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
                // __nameScopeStyle5 serves the text-color lookups, and __nameScopeStyle4 served
                // the BasedOn lookup.
                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider myProvider982 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{AppThemeBindingExtension988, Setter992, Style975, __root}, typeof (global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[]{__nameScopeStyle5, iNameScope}, cro);
                ServiceProvider981.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), myProvider982);
                ServiceProvider981.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), myProvider982);
                ServiceProvider981.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(852, 17)));
                object StaticResourceValue979 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)StaticResourceExtension979).ProvideValue(ServiceProvider981);
                AppThemeBindingExtension988.Light = StaticResourceValue979;
                StaticResourceExtension989.Key = "LpMutedDark";
                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider ServiceProvider984 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider myProvider985 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{AppThemeBindingExtension988, Setter992, Style975, __root}, typeof (global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[]{__nameScopeStyle5, iNameScope}, cro);
                ServiceProvider984.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), myProvider985);
                ServiceProvider984.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), myProvider985);
                ServiceProvider984.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(852, 17)));
                object StaticResourceValue984 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)StaticResourceExtension989).ProvideValue(ServiceProvider984);
                AppThemeBindingExtension988.Dark = StaticResourceValue984;
                // Worked case: under the light theme the text takes the LpMutedLight value, and it
                // switches to LpMutedDark when the app theme changes to dark.
                global::Microsoft.Maui.Controls.AppThemeBinding AppThemeBinding987 = new global::Microsoft.Maui.Controls.AppThemeBinding {
                    
                    Light = StaticResourceValue979
                    
                    , 
                    
                    Dark = StaticResourceValue984
                    
                };
                Setter992.Value = (object)AppThemeBinding987;
                global::Microsoft.Maui.Controls.Setter st101 = new global::Microsoft.Maui.Controls.Setter { 
                    
                    Property = global::Microsoft.Maui.Controls.Button.TextColorProperty
                    
                    , 
                    
                    Value = (object)AppThemeBinding987
                    
                };
                // Because text color is set here, it replaces any text color set in the base style
                // for buttons using this style.
                Style975.Setters.Add(st101);
                return Style975;
            }

            /// <summary>
            /// Builds a Button style based on the resource under NavHitButton. Its only own setting
            /// is a text color that follows the theme, taken from LpDangerTextLight and
            /// LpDangerTextDark, and everything else comes from the base.
            /// </summary>
            internal object cud()
            {
                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension StaticResourceExtension1071 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension StaticResourceExtension1072 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension StaticResourceExtension1082 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension AppThemeBindingExtension1081 = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
                global::Microsoft.Maui.Controls.Setter Setter1085 = new global::Microsoft.Maui.Controls.Setter();
                global::Microsoft.Maui.Controls.Style Style1068 = new global::Microsoft.Maui.Controls.Style(typeof (global::Microsoft.Maui.Controls.Button));
                _ = new global::Microsoft.Maui.Controls.Internals.NameScope();
                // __nameScopeStyle6 serves the BasedOn lookup and __nameScopeStyle7 serves the
                // text-color lookups.
                global::Microsoft.Maui.Controls.Internals.INameScope __nameScopeStyle6 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                global::Microsoft.Maui.Controls.Internals.INameScope __nameScopeStyle7 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                // The base is resolved first, so NavHitButton must be resolvable when this method
                // runs.
                StaticResourceExtension1071.Key = "NavHitButton";
                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider ServiceProvider1070 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider myProvider1073 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{Style1068, __root}, typeof (global::Microsoft.Maui.Controls.Style).GetProperty("BasedOn"), new global::Microsoft.Maui.Controls.Internals.INameScope[]{__nameScopeStyle6, iNameScope}, cro);
                ServiceProvider1070.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), myProvider1073);
                ServiceProvider1070.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), myProvider1073);
                ServiceProvider1070.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(856, 57)));
                object StaticResourceValue1071 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)StaticResourceExtension1071).ProvideValue(ServiceProvider1070);
                // If the NavHitButton resource is not a Style, this cast throws
                // InvalidCastException.
                Style1068.BasedOn = (global::Microsoft.Maui.Controls.Style)StaticResourceValue1071;
                Setter1085.Property = global::Microsoft.Maui.Controls.Button.TextColorProperty;
                // Only this one property differs from the base, so this style is the base with its
                // text color replaced.
                StaticResourceExtension1072.Key = "LpDangerTextLight";
                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider ServiceProvider1074 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider myProvider1075 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{AppThemeBindingExtension1081, Setter1085, Style1068, __root}, typeof (global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[]{__nameScopeStyle7, iNameScope}, cro);
                ServiceProvider1074.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), myProvider1075);
                ServiceProvider1074.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), myProvider1075);
                ServiceProvider1074.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(858, 17)));
                // The light lookup resolves now. A missing key makes building the whole style
                // fail.
                object StaticResourceValue1072 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)StaticResourceExtension1072).ProvideValue(ServiceProvider1074);
                AppThemeBindingExtension1081.Light = StaticResourceValue1072;
                StaticResourceExtension1082.Key = "LpDangerTextDark";
                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider ServiceProvider1077 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider myProvider1078 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{AppThemeBindingExtension1081, Setter1085, Style1068, __root}, typeof (global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[]{__nameScopeStyle7, iNameScope}, cro);
                ServiceProvider1077.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), myProvider1078);
                ServiceProvider1077.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), myProvider1078);
                ServiceProvider1077.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(858, 17)));
                object StaticResourceValue1077 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)StaticResourceExtension1082).ProvideValue(ServiceProvider1077);
                AppThemeBindingExtension1081.Dark = StaticResourceValue1077;
                // Worked case: under the dark theme the text uses the LpDangerTextDark value, and
                // under the light theme it uses LpDangerTextLight.
                global::Microsoft.Maui.Controls.AppThemeBinding AppThemeBinding1080 = new global::Microsoft.Maui.Controls.AppThemeBinding {
                    
                    Light = StaticResourceValue1072
                    
                    , 
                    
                    Dark = StaticResourceValue1077
                    
                };
                Setter1085.Value = (object)AppThemeBinding1080;
                global::Microsoft.Maui.Controls.Setter st102 = new global::Microsoft.Maui.Controls.Setter { 
                    
                    Property = global::Microsoft.Maui.Controls.Button.TextColorProperty
                    
                    , 
                    
                    Value = (object)AppThemeBinding1080
                    
                };
                // This is the style's only own setter, and it overrides a text color set in the
                // base.
                Style1068.Setters.Add(st102);
                return Style1068;
            }
        }
    }
}
