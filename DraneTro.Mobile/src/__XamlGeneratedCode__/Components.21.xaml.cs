/*
 * Builds two Button styles in code, each a Style whose setters read brushes and colors from
 * resources by key and wrap paired light and dark values in AppThemeBinding so they follow the app
 * theme. dal builds a full style: fixed size, font, border and padding values, theme-bound border
 * and text colors, and a CommonStates visual state group whose Pressed and Disabled states change
 * background, border and opacity. dam builds a smaller style. It sets BasedOn to the style stored
 * under "PayKey", then overrides the font and recolors text and border from the danger keys. Each
 * resource lookup runs through its own XamlServiceProvider, which describes the object and
 * property that will receive the value. Every key named here must therefore be reachable when the
 * methods run, or the lookup fails.
 */
namespace __XamlGeneratedCode__ {
    public partial class __Type50D2D500E00ADA5C : global::Microsoft.Maui.Controls.ResourceDictionary {
        private sealed partial class ab {
            /// <summary>
            /// Returns the finished Style as object. The steps run in a set order: each resource is
            /// resolved before the setter that carries it is built and added, and the visual states
            /// are filled before the group list is attached. The style is complete when returned
            /// and is not touched again here.
            /// </summary>
            internal object dal() {
                // All helper objects are created up front. The extension, setter, state and group
                // instances declared here act as targets and parent-chain entries for the lookups
                // below. The setters actually added to the style or its states are separate
                // instances, built after each lookup from the resolved value.
                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension hoverBgResource = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                global::Microsoft.Maui.Controls.Setter backgroundSetter = new global::Microsoft.Maui.Controls.Setter();
                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension borderLightResource = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension borderDarkResource = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension borderColorTheme = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
                global::Microsoft.Maui.Controls.Setter borderColorSetter = new global::Microsoft.Maui.Controls.Setter();
                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension textLightResource = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension textDarkResource = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension textColorTheme = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
                global::Microsoft.Maui.Controls.Setter textColorSetter = new global::Microsoft.Maui.Controls.Setter();
                // Normal, Pressed and Disabled are declared here but filled and added to the group
                // only after the base setters are done, in that order.
                global::Microsoft.Maui.Controls.VisualState normalState = new global::Microsoft.Maui.Controls.VisualState();
                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension pressedBgResource = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                global::Microsoft.Maui.Controls.Setter pressedBackgroundSetter = new global::Microsoft.Maui.Controls.Setter();
                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension accentLightResource = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension accentDarkResource = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension pressedBorderTheme = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
                global::Microsoft.Maui.Controls.Setter pressedBorderSetter = new global::Microsoft.Maui.Controls.Setter();
                global::Microsoft.Maui.Controls.VisualState pressedState = new global::Microsoft.Maui.Controls.VisualState();
                global::Microsoft.Maui.Controls.VisualState disabledState = new global::Microsoft.Maui.Controls.VisualState();
                global::Microsoft.Maui.Controls.VisualStateGroup commonStates = new global::Microsoft.Maui.Controls.VisualStateGroup();
                // stateGroups is the list that finally becomes the VisualStateGroups value.
                // stateGroupsSetter only appears as a parent-chain entry for the pressed-state
                // lookups until its Value is set near the end.
                global::Microsoft.Maui.Controls.VisualStateGroupList stateGroups = new global::Microsoft.Maui.Controls.VisualStateGroupList();
                global::Microsoft.Maui.Controls.Setter stateGroupsSetter = new global::Microsoft.Maui.Controls.Setter();
                // Targeting Button lets the setters use Button-specific bindable properties such
                // as BorderColor, CornerRadius and Padding alongside VisualElement ones like
                // Background and HeightRequest.
                global::Microsoft.Maui.Controls.Style style = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Button));
                // Each lookup gets a scope array that starts with one of these fresh scopes and
                // ends with iNameScope. The three pressed-state lookups all share stateGroupsScope
                // instead of having one each.
                global::Microsoft.Maui.Controls.Internals.INameScope backgroundScope = new global::Microsoft.Maui.Controls.Internals.NameScope();
                global::Microsoft.Maui.Controls.Internals.INameScope borderColorScope = new global::Microsoft.Maui.Controls.Internals.NameScope();
                global::Microsoft.Maui.Controls.Internals.INameScope textColorScope = new global::Microsoft.Maui.Controls.Internals.NameScope();
                global::Microsoft.Maui.Controls.Internals.INameScope stateGroupsScope = new global::Microsoft.Maui.Controls.Internals.NameScope();
                // Despite the key's wording, the brush from LpHoverBgBrush goes into the style's
                // own setters, not into a state. It is therefore the button's background whenever
                // no visual state overrides it.
                backgroundSetter.Property = global::Microsoft.Maui.Controls.VisualElement.BackgroundProperty;
                hoverBgResource.Key = "LpHoverBgBrush";
                // A new provider is made for every lookup, so the target description of one lookup
                // never leaks into another; cro is handed unchanged to both the provider and its
                // target.
                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider backgroundProvider = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
                // The object array lists the owners from the innermost outward: this setter, the
                // style, then __root. The PropertyInfo names Setter.Value as the receiving
                // property, so the extension is told exactly where its result will be stored.
                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider backgroundTarget = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                            backgroundSetter,
                            style,
                            __root}, typeof(global::Microsoft.Maui.Controls.Setter).GetProperty("Value"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {
                            backgroundScope,
                            iNameScope}, cro);
                // One target object answers both IReferenceProvider and IProvideValueTarget
                // requests, so reference lookups and target queries see the same parent chain and
                // scopes.
                backgroundProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), backgroundTarget);
                backgroundProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), backgroundTarget);
                // The line info only matters for error reporting: if this lookup fails, the error
                // points at this position in the markup source.
                backgroundProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2766, 39)));
                // ProvideValue searches the reachable resources for the key. If LpHoverBgBrush
                // cannot be found, the call fails and the rest of the method does not run, so no
                // partly built style comes back.
                object hoverBg = hoverBgResource.ProvideValue(backgroundProvider);
                backgroundSetter.Value = hoverBg;
                // This new Setter, with the same property and value, is the one the style
                // receives. backgroundSetter above only served as the reported lookup target.
                global::Microsoft.Maui.Controls.Setter backgroundStyleSetter = new global::Microsoft.Maui.Controls.Setter() {
                    Property = global::Microsoft.Maui.Controls.VisualElement.BackgroundProperty,
                    Value = hoverBg
                };
                style.Setters.Add(backgroundStyleSetter);
                // Border color needs two lookups, one per theme. Their results are stored on the
                // extension's Light and Dark for lookup context and then combined into a runtime
                // AppThemeBinding.
                borderColorSetter.Property = global::Microsoft.Maui.Controls.Button.BorderColorProperty;
                borderLightResource.Key = "LpBorderLight";
                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider borderLightProvider = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
                // Here the chain starts one level deeper, at the AppThemeBindingExtension, and the
                // receiving property is its Light member instead of Setter.Value.
                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider borderLightTarget = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                            borderColorTheme,
                            borderColorSetter,
                            style,
                            __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {
                            borderColorScope,
                            iNameScope}, cro);
                borderLightProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), borderLightTarget);
                borderLightProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), borderLightTarget);
                borderLightProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2768, 17)));
                object borderLight = borderLightResource.ProvideValue(borderLightProvider);
                borderColorTheme.Light = borderLight;
                borderDarkResource.Key = "LpBorderDark";
                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider borderDarkProvider = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
                // The Dark lookup mirrors the Light one with the same chain and scopes; only the
                // key and the receiving property Dark differ.
                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider borderDarkTarget = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                            borderColorTheme,
                            borderColorSetter,
                            style,
                            __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {
                            borderColorScope,
                            iNameScope}, cro);
                borderDarkProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), borderDarkTarget);
                borderDarkProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), borderDarkTarget);
                // The Dark lookup reports the same position as the Light one, so a missing key in
                // either is reported at the same place.
                borderDarkProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2768, 17)));
                object borderDark = borderDarkResource.ProvideValue(borderDarkProvider);
                borderColorTheme.Dark = borderDark;
                // AppThemeBinding holds both resolved values and applies Light or Dark according
                // to the current app theme, switching when the theme changes. One setter therefore
                // covers both themes.
                global::Microsoft.Maui.Controls.AppThemeBinding borderColorBinding = new global::Microsoft.Maui.Controls.AppThemeBinding() {
                    Light = borderLight,
                    Dark = borderDark
                };
                // The binding is stored on the context setter too, but the style only receives the
                // fresh setter built next.
                borderColorSetter.Value = borderColorBinding;
                global::Microsoft.Maui.Controls.Setter borderColorStyleSetter = new global::Microsoft.Maui.Controls.Setter() {
                    Property = global::Microsoft.Maui.Controls.Button.BorderColorProperty,
                    Value = borderColorBinding
                };
                style.Setters.Add(borderColorStyleSetter);
                // The literals are typed to match each property: double for BorderWidth,
                // HeightRequest and FontSize (1d, 48d, 20d) and int for CornerRadius (10).
                global::Microsoft.Maui.Controls.Setter borderWidthSetter = new global::Microsoft.Maui.Controls.Setter() {
                    Property = global::Microsoft.Maui.Controls.Button.BorderWidthProperty,
                    Value = 1d
                };
                style.Setters.Add(borderWidthSetter);
                global::Microsoft.Maui.Controls.Setter cornerRadiusSetter = new global::Microsoft.Maui.Controls.Setter() {
                    Property = global::Microsoft.Maui.Controls.Button.CornerRadiusProperty,
                    Value = 10
                };
                style.Setters.Add(cornerRadiusSetter);
                // HeightRequest is a request to layout, not a fixed height, so a parent layout can
                // still give the button a different size.
                global::Microsoft.Maui.Controls.Setter heightSetter = new global::Microsoft.Maui.Controls.Setter() {
                    Property = global::Microsoft.Maui.Controls.VisualElement.HeightRequestProperty,
                    Value = 48d
                };
                style.Setters.Add(heightSetter);
                // Thickness(0d) is a uniform thickness: zero padding on left, top, right and
                // bottom alike.
                global::Microsoft.Maui.Controls.Setter paddingSetter = new global::Microsoft.Maui.Controls.Setter() {
                    Property = global::Microsoft.Maui.Controls.Button.PaddingProperty,
                    Value = new global::Microsoft.Maui.Thickness(0d)
                };
                style.Setters.Add(paddingSetter);
                // The font is chosen by the alias string "InterSemiBold"; dam later replaces it
                // with "InterBold" for buttons that use its style.
                global::Microsoft.Maui.Controls.Setter fontFamilySetter = new global::Microsoft.Maui.Controls.Setter() {
                    Property = global::Microsoft.Maui.Controls.Button.FontFamilyProperty,
                    Value = "InterSemiBold"
                };
                style.Setters.Add(fontFamilySetter);
                global::Microsoft.Maui.Controls.Setter fontSizeSetter = new global::Microsoft.Maui.Controls.Setter() {
                    Property = global::Microsoft.Maui.Controls.Button.FontSizeProperty,
                    Value = 20d
                };
                style.Setters.Add(fontSizeSetter);
                // Text color follows the same two-lookup pattern as border color, reading
                // LpTextLight and LpTextDark into its own extension, setter and scope.
                textColorSetter.Property = global::Microsoft.Maui.Controls.Button.TextColorProperty;
                textLightResource.Key = "LpTextLight";
                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider textLightProvider = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider textLightTarget = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                            textColorTheme,
                            textColorSetter,
                            style,
                            __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {
                            textColorScope,
                            iNameScope}, cro);
                textLightProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), textLightTarget);
                textLightProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), textLightTarget);
                textLightProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2776, 17)));
                // Like every lookup here, a missing LpTextLight stops the method at this call.
                object textLight = textLightResource.ProvideValue(textLightProvider);
                textColorTheme.Light = textLight;
                textDarkResource.Key = "LpTextDark";
                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider textDarkProvider = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider textDarkTarget = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                            textColorTheme,
                            textColorSetter,
                            style,
                            __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {
                            textColorScope,
                            iNameScope}, cro);
                textDarkProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), textDarkTarget);
                textDarkProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), textDarkTarget);
                textDarkProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2776, 17)));
                object textDark = textDarkResource.ProvideValue(textDarkProvider);
                textColorTheme.Dark = textDark;
                // A second, independent AppThemeBinding, so text and border colors switch with the
                // theme separately but at the same moment.
                global::Microsoft.Maui.Controls.AppThemeBinding textColorBinding = new global::Microsoft.Maui.Controls.AppThemeBinding() {
                    Light = textLight,
                    Dark = textDark
                };
                textColorSetter.Value = textColorBinding;
                global::Microsoft.Maui.Controls.Setter textColorStyleSetter = new global::Microsoft.Maui.Controls.Setter() {
                    Property = global::Microsoft.Maui.Controls.Button.TextColorProperty,
                    Value = textColorBinding
                };
                style.Setters.Add(textColorStyleSetter);
                // Visual states are attached as a setter on
                // VisualStateManager.VisualStateGroupsProperty, so they reach every button this
                // style is applied to.
                stateGroupsSetter.Property = global::Microsoft.Maui.Controls.VisualStateManager.VisualStateGroupsProperty;
                // CommonStates with Normal, Pressed and Disabled are the group and state names the
                // visual state manager switches a button between. A misspelt name would simply
                // never be entered.
                commonStates.Name = "CommonStates";
                // Normal has no setters. When a button leaves Pressed or Disabled, the state's
                // setters are dropped and the base style values above apply again.
                normalState.Name = "Normal";
                commonStates.States.Add(normalState);
                pressedState.Name = "Pressed";
                pressedBackgroundSetter.Property = global::Microsoft.Maui.Controls.VisualElement.BackgroundProperty;
                // Pressed swaps the background for the brush under LpHoverBgStrongBrush. Its
                // target chain runs from this setter up through the state, group, list, group
                // setter and style to __root, one entry per nesting level.
                pressedBgResource.Key = "LpHoverBgStrongBrush";
                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider pressedBgProvider = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider pressedBgTarget = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                            pressedBackgroundSetter,
                            pressedState,
                            commonStates,
                            stateGroups,
                            stateGroupsSetter,
                            style,
                            __root}, typeof(global::Microsoft.Maui.Controls.Setter).GetProperty("Value"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {
                            stateGroupsScope,
                            iNameScope}, cro);
                pressedBgProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), pressedBgTarget);
                pressedBgProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), pressedBgTarget);
                pressedBgProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2783, 59)));
                object pressedBg = pressedBgResource.ProvideValue(pressedBgProvider);
                // As with the base background, the context setter gets the value, but the state
                // receives the new setter built next.
                pressedBackgroundSetter.Value = pressedBg;
                global::Microsoft.Maui.Controls.Setter pressedBackgroundStyleSetter = new global::Microsoft.Maui.Controls.Setter() {
                    Property = global::Microsoft.Maui.Controls.VisualElement.BackgroundProperty,
                    Value = pressedBg
                };
                // State setters go into pressedState.Setters, not the style, so they apply only
                // while the button is pressed.
                pressedState.Setters.Add(pressedBackgroundStyleSetter);
                // Pressed also switches the border color to the accent pair, again bound to the
                // theme so light and dark each get their own accent.
                pressedBorderSetter.Property = global::Microsoft.Maui.Controls.Button.BorderColorProperty;
                accentLightResource.Key = "LpAccentLight";
                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider accentLightProvider = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
                // The accent lookups share stateGroupsScope with the pressed background lookup
                // instead of getting a scope of their own.
                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider accentLightTarget = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                            pressedBorderTheme,
                            pressedBorderSetter,
                            pressedState,
                            commonStates,
                            stateGroups,
                            stateGroupsSetter,
                            style,
                            __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {
                            stateGroupsScope,
                            iNameScope}, cro);
                accentLightProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), accentLightTarget);
                accentLightProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), accentLightTarget);
                accentLightProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2785, 37)));
                object accentLight = accentLightResource.ProvideValue(accentLightProvider);
                pressedBorderTheme.Light = accentLight;
                accentDarkResource.Key = "LpAccentDark";
                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider accentDarkProvider = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider accentDarkTarget = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                            pressedBorderTheme,
                            pressedBorderSetter,
                            pressedState,
                            commonStates,
                            stateGroups,
                            stateGroupsSetter,
                            style,
                            __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {
                            stateGroupsScope,
                            iNameScope}, cro);
                accentDarkProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), accentDarkTarget);
                accentDarkProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), accentDarkTarget);
                accentDarkProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2785, 37)));
                object accentDark = accentDarkResource.ProvideValue(accentDarkProvider);
                pressedBorderTheme.Dark = accentDark;
                // While pressed, this binding replaces the LpBorderLight/LpBorderDark binding set
                // on the style. On release, Normal restores the base binding.
                global::Microsoft.Maui.Controls.AppThemeBinding pressedBorderBinding = new global::Microsoft.Maui.Controls.AppThemeBinding() {
                    Light = accentLight,
                    Dark = accentDark
                };
                pressedBorderSetter.Value = pressedBorderBinding;
                global::Microsoft.Maui.Controls.Setter pressedBorderStyleSetter = new global::Microsoft.Maui.Controls.Setter() {
                    Property = global::Microsoft.Maui.Controls.Button.BorderColorProperty,
                    Value = pressedBorderBinding
                };
                pressedState.Setters.Add(pressedBorderStyleSetter);
                // Pressed joins the group only after both of its setters are in place, after
                // Normal and before Disabled.
                commonStates.States.Add(pressedState);
                // Disabled changes only opacity, to 0.45. The base background, border and text
                // colors stay, so a disabled button shows them at a little under half strength.
                disabledState.Name = "Disabled";
                global::Microsoft.Maui.Controls.Setter disabledOpacitySetter = new global::Microsoft.Maui.Controls.Setter() {
                    Property = global::Microsoft.Maui.Controls.VisualElement.OpacityProperty,
                    Value = 0.45
                };
                disabledState.Setters.Add(disabledOpacitySetter);
                commonStates.States.Add(disabledState);
                // CommonStates is the only group in the list. The same list then becomes the value
                // of the context setter and of the setter added to the style.
                stateGroups.Add(commonStates);
                stateGroupsSetter.Value = stateGroups;
                global::Microsoft.Maui.Controls.Setter stateGroupsStyleSetter = new global::Microsoft.Maui.Controls.Setter() {
                    Property = global::Microsoft.Maui.Controls.VisualStateManager.VisualStateGroupsProperty,
                    Value = stateGroups
                };
                // This is the last setter added; the style's other setters were all added before
                // it.
                style.Setters.Add(stateGroupsStyleSetter);
                return style;
            }
            /// <summary>
            /// Returns a Button style derived from the one under "PayKey". It resolves BasedOn
            /// first, then adds four setters that override font family, font size, text color and
            /// border color. Every other value, including any visual states, comes from the base
            /// style. If the base style's states set TextColor or BorderColor, those state values
            /// take effect while the state is active.
            /// </summary>
            internal object dam() {
                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension baseStyleResource = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension dangerTextLightResource = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension dangerTextDarkResource = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension textColorTheme = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
                global::Microsoft.Maui.Controls.Setter textColorSetter = new global::Microsoft.Maui.Controls.Setter();
                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension dangerBorderLightResource = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension dangerBorderDarkResource = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension borderColorTheme = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
                global::Microsoft.Maui.Controls.Setter borderColorSetter = new global::Microsoft.Maui.Controls.Setter();
                // This style also targets Button, so the four overrides can use Button properties.
                global::Microsoft.Maui.Controls.Style style = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Button));
                // Three fresh scopes, one for the BasedOn lookup and one for each color pair, each
                // paired with iNameScope.
                global::Microsoft.Maui.Controls.Internals.INameScope basedOnScope = new global::Microsoft.Maui.Controls.Internals.NameScope();
                global::Microsoft.Maui.Controls.Internals.INameScope textColorScope = new global::Microsoft.Maui.Controls.Internals.NameScope();
                global::Microsoft.Maui.Controls.Internals.INameScope borderColorScope = new global::Microsoft.Maui.Controls.Internals.NameScope();
                // The BasedOn lookup targets Style.BasedOn on the new style itself, with a chain
                // holding only the style and __root.
                baseStyleResource.Key = "PayKey";
                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider basedOnProvider = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider basedOnTarget = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                            style,
                            __root}, typeof(global::Microsoft.Maui.Controls.Style).GetProperty("BasedOn"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {
                            basedOnScope,
                            iNameScope}, cro);
                basedOnProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), basedOnTarget);
                basedOnProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), basedOnTarget);
                basedOnProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2796, 52)));
                // As in dal, a missing "PayKey" stops the method here, before any setter is added.
                object baseStyle = baseStyleResource.ProvideValue(basedOnProvider);
                // The cast requires the resource under "PayKey" to be a Style; any other type
                // makes it throw InvalidCastException. Setting BasedOn before the setters means
                // the base is in place however the overrides below are ordered.
                style.BasedOn = ((global::Microsoft.Maui.Controls.Style)(baseStyle));
                // Font family and size replace the base style's values for the same properties.
                // The size becomes 16, whatever the base set.
                global::Microsoft.Maui.Controls.Setter fontFamilySetter = new global::Microsoft.Maui.Controls.Setter() {
                    Property = global::Microsoft.Maui.Controls.Button.FontFamilyProperty,
                    Value = "InterBold"
                };
                style.Setters.Add(fontFamilySetter);
                global::Microsoft.Maui.Controls.Setter fontSizeSetter = new global::Microsoft.Maui.Controls.Setter() {
                    Property = global::Microsoft.Maui.Controls.Button.FontSizeProperty,
                    Value = 16d
                };
                style.Setters.Add(fontSizeSetter);
                // The text color reads LpDangerLight and LpDangerDark, the same keys the border
                // uses below. In either theme, text and border share one color.
                textColorSetter.Property = global::Microsoft.Maui.Controls.Button.TextColorProperty;
                dangerTextLightResource.Key = "LpDangerLight";
                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider textLightProvider = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
                // The chain and scope follow the dal pattern, with this method's extension and
                // setter as the innermost entries.
                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider textLightTarget = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                            textColorTheme,
                            textColorSetter,
                            style,
                            __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {
                            textColorScope,
                            iNameScope}, cro);
                textLightProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), textLightTarget);
                textLightProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), textLightTarget);
                textLightProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2800, 17)));
                object textLight = dangerTextLightResource.ProvideValue(textLightProvider);
                textColorTheme.Light = textLight;
                dangerTextDarkResource.Key = "LpDangerDark";
                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider textDarkProvider = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider textDarkTarget = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                            textColorTheme,
                            textColorSetter,
                            style,
                            __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {
                            textColorScope,
                            iNameScope}, cro);
                textDarkProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), textDarkTarget);
                textDarkProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), textDarkTarget);
                textDarkProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2800, 17)));
                object textDark = dangerTextDarkResource.ProvideValue(textDarkProvider);
                textColorTheme.Dark = textDark;
                // The runtime binding combines both danger colors so the text follows the app
                // theme.
                global::Microsoft.Maui.Controls.AppThemeBinding textColorBinding = new global::Microsoft.Maui.Controls.AppThemeBinding() {
                    Light = textLight,
                    Dark = textDark
                };
                // As in dal, the context setter gets the binding but the style receives the
                // separate setter built next.
                textColorSetter.Value = textColorBinding;
                global::Microsoft.Maui.Controls.Setter textColorStyleSetter = new global::Microsoft.Maui.Controls.Setter() {
                    Property = global::Microsoft.Maui.Controls.Button.TextColorProperty,
                    Value = textColorBinding
                };
                style.Setters.Add(textColorStyleSetter);
                borderColorSetter.Property = global::Microsoft.Maui.Controls.Button.BorderColorProperty;
                // These are the same keys as the text lookups, resolved a second time, so the
                // border gets its own AppThemeBinding instance holding the same values.
                dangerBorderLightResource.Key = "LpDangerLight";
                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider borderLightProvider = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider borderLightTarget = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                            borderColorTheme,
                            borderColorSetter,
                            style,
                            __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {
                            borderColorScope,
                            iNameScope}, cro);
                borderLightProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), borderLightTarget);
                borderLightProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), borderLightTarget);
                borderLightProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2802, 17)));
                // The border lookups report their own position in the source, separate from the
                // text lookups.
                object borderLight = dangerBorderLightResource.ProvideValue(borderLightProvider);
                borderColorTheme.Light = borderLight;
                dangerBorderDarkResource.Key = "LpDangerDark";
                global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider borderDarkProvider = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
                global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider borderDarkTarget = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                            borderColorTheme,
                            borderColorSetter,
                            style,
                            __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {
                            borderColorScope,
                            iNameScope}, cro);
                borderDarkProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), borderDarkTarget);
                borderDarkProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), borderDarkTarget);
                borderDarkProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2802, 17)));
                object borderDark = dangerBorderDarkResource.ProvideValue(borderDarkProvider);
                borderColorTheme.Dark = borderDark;
                // Border color, like text color, switches between the two danger values when the
                // app theme changes.
                global::Microsoft.Maui.Controls.AppThemeBinding borderColorBinding = new global::Microsoft.Maui.Controls.AppThemeBinding() {
                    Light = borderLight,
                    Dark = borderDark
                };
                borderColorSetter.Value = borderColorBinding;
                global::Microsoft.Maui.Controls.Setter borderColorStyleSetter = new global::Microsoft.Maui.Controls.Setter() {
                    Property = global::Microsoft.Maui.Controls.Button.BorderColorProperty,
                    Value = borderColorBinding
                };
                // This is the last override. The returned style holds four setters plus its
                // BasedOn link.
                style.Setters.Add(borderColorStyleSetter);
                return style;
            }
        }
    }
}
