/*
 * Builds three MAUI Style objects in code, one per method, each returning a new Style on every
 * call. dch targets Entry and dci targets Label: both set a theme-dependent text color, a
 * transparent background, the InterRegular font at size 14, and a CommonStates group whose
 * Disabled state switches the text to a grey. dch also sets a placeholder color and a minimum
 * size. dcj targets Label with a larger, centered heading look and no visual states. Every color
 * comes from a StaticResource lookup whose service provider is built from dbx and whose parent
 * chain ends in __root, with iNameScope as the last name scope. Each Light and Dark pair is then
 * combined into an AppThemeBinding.
 */
namespace __XamlGeneratedCode__
{
    public partial class __Type3C204BD6F953FE0A : global::Microsoft.Maui.Controls.ResourceDictionary
    {
        private sealed partial class ai
        {
            /// <summary>
            /// Builds the Entry style as a straight sequence of steps: resolve two colors, build
            /// one setter, and repeat. The lookups run in this order: Black, White, Gray200,
            /// Gray500, Gray300, Gray600. Nothing catches the exceptions, so if any lookup throws,
            /// the exception leaves the method and no style is returned. The style ends with eight
            /// setters in this order: TextColor, BackgroundColor, FontFamily, FontSize,
            /// PlaceholderColor, MinimumHeightRequest, MinimumWidthRequest and VisualStateGroups.
            /// </summary>
            internal global::Microsoft.Maui.Controls.Style dch()
            {
                //  <Style TargetType="Entry">
                var style = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Entry));
                // Empty name scope, passed ahead of iNameScope to both TextColor lookups. Nothing
                // is ever registered in it.
                global::Microsoft.Maui.Controls.Internals.INameScope textColorScope = new global::Microsoft.Maui.Controls.Internals.NameScope();
                // A second empty scope for the placeholder lookups. It keeps the PlaceholderColor
                // subtree apart from the TextColor subtree.
                global::Microsoft.Maui.Controls.Internals.INameScope placeholderColorScope = new global::Microsoft.Maui.Controls.Internals.NameScope();

                //    <Setter Property="TextColor">
                var textColorSetter = new global::Microsoft.Maui.Controls.Setter();
                // This setter is filled in, and it appears in the parent chain of the Black and
                // White lookups. The setter that actually enters the style is a separate instance
                // built after the lookups.
                textColorSetter.Property = global::Microsoft.Maui.Controls.Entry.TextColorProperty;
                //        <AppThemeBinding Light="{StaticResource Black}" Dark="{StaticResource White}" />
                var textColorBinding = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
                // StaticResource lookup for key "Black". ProvideValue searches the resource
                // dictionaries it can reach from the parent objects supplied below, and throws
                // when no dictionary holds the key.
                var blackResource = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                blackResource.Key = "Black";
                // Kept as object. The resolved value is used as-is for AppThemeBinding.Light, with
                // no conversion in between.
                object black;
                {
                    // Each lookup gets its own fresh service provider, so its target information
                    // describes only this one property. dbx is handed unchanged to both this
                    // provider and the target provider.
                    var valueProvider = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(dbx);
                    // Parent chain, innermost first: the binding extension being filled, its
                    // setter, the style and __root. "Light" names the property that receives the
                    // value. The resource search looks through these parents, so a dictionary
                    // reachable only through style or __root would be missed if they were left
                    // out.
                    var valueTarget = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] { textColorBinding, textColorSetter, style, __root }, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[] { textColorScope, iNameScope }, dbx);
                    // The same target object is registered as IReferenceProvider, so name
                    // references resolve through the scope array.
                    valueProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTarget);
                    // Also registered as IProvideValueTarget, which gives the extension the parent
                    // objects and the target property.
                    valueProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTarget);
                    // Source position used in error messages. The Light and Dark lookups carry the
                    // same position because both come from the one AppThemeBinding element.
                    valueProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(125, 38)));
                    // Calls ProvideValue through the IMarkupExtension interface. It either returns
                    // the resolved resource or throws.
                    black = (blackResource as global::Microsoft.Maui.Controls.Xaml.IMarkupExtension).ProvideValue(valueProvider);
                }
                // Recorded on the binding extension before the White lookup, which lists that same
                // extension as the innermost parent.
                textColorBinding.Light = black;
                // Dark-theme counterpart of the Black lookup.
                var whiteResource = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                whiteResource.Key = "White";
                object white;
                {
                    // A fresh provider, so the Dark target information does not reuse the Light
                    // lookup's objects.
                    var valueProvider = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(dbx);
                    // Same chain and scopes as the Black lookup. Only the target property differs:
                    // "Dark".
                    var valueTarget = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] { textColorBinding, textColorSetter, style, __root }, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[] { textColorScope, iNameScope }, dbx);
                    valueProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTarget);
                    valueProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTarget);
                    // Same source position as the Light lookup.
                    valueProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(125, 38)));
                    white = (whiteResource as global::Microsoft.Maui.Controls.Xaml.IMarkupExtension).ProvideValue(valueProvider);
                }
                textColorBinding.Dark = white;
                // The theme-aware value is built directly from the two resolved colors. Under the
                // Light app theme it yields the Black resource and under Dark the White one, and
                // it changes when the app theme changes.
                var textColor = new global::Microsoft.Maui.Controls.AppThemeBinding { Light = black, Dark = white };
                textColorSetter.Value = textColor;
                // A new Setter carrying the same AppThemeBinding instance that textColorSetter
                // just received. Only this one is added to the style's Setters.
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.Entry.TextColorProperty, Value = textColor });
                //    <Setter Property="BackgroundColor" Value="Transparent" />
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.VisualElement.BackgroundColorProperty, Value = global::Microsoft.Maui.Graphics.Colors.Transparent });
                //    <Setter Property="FontFamily" Value="InterRegular" />
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.Entry.FontFamilyProperty, Value = "InterRegular" });
                //    <Setter Property="FontSize" Value="14" />
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.Entry.FontSizeProperty, Value = 14d });

                //    <Setter Property="PlaceholderColor">
                var placeholderColorSetter = new global::Microsoft.Maui.Controls.Setter();
                // Serves as the parent of the Gray200 and Gray500 lookups.
                placeholderColorSetter.Property = global::Microsoft.Maui.Controls.Entry.PlaceholderColorProperty;
                //        <AppThemeBinding Light="{StaticResource Gray200}" Dark="{StaticResource Gray500}" />
                var placeholderColorBinding = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
                // Light-theme placeholder color.
                var gray200Resource = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                gray200Resource.Key = "Gray200";
                object gray200;
                {
                    // A fresh provider for the Gray200 lookup.
                    var valueProvider = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(dbx);
                    // The chain uses placeholderColorBinding and placeholderColorSetter with
                    // placeholderColorScope, not the TextColor objects. Each setter's lookups see
                    // only their own subtree.
                    var valueTarget = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] { placeholderColorBinding, placeholderColorSetter, style, __root }, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[] { placeholderColorScope, iNameScope }, dbx);
                    valueProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTarget);
                    valueProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTarget);
                    // The shared position of both placeholder lookups.
                    valueProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(129, 45)));
                    gray200 = (gray200Resource as global::Microsoft.Maui.Controls.Xaml.IMarkupExtension).ProvideValue(valueProvider);
                }
                // Stored before the Gray500 lookup, whose parent chain starts at this binding
                // extension.
                placeholderColorBinding.Light = gray200;
                // Dark-theme placeholder color.
                var gray500Resource = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                gray500Resource.Key = "Gray500";
                object gray500;
                {
                    var valueProvider = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(dbx);
                    // Same as the Gray200 lookup except the target property, which is "Dark".
                    var valueTarget = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] { placeholderColorBinding, placeholderColorSetter, style, __root }, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[] { placeholderColorScope, iNameScope }, dbx);
                    valueProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTarget);
                    valueProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTarget);
                    valueProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(129, 45)));
                    gray500 = (gray500Resource as global::Microsoft.Maui.Controls.Xaml.IMarkupExtension).ProvideValue(valueProvider);
                }
                placeholderColorBinding.Dark = gray500;
                // Example: the placeholder shows the Gray200 resource under the Light theme and
                // Gray500 under Dark.
                var placeholderColor = new global::Microsoft.Maui.Controls.AppThemeBinding { Light = gray200, Dark = gray500 };
                placeholderColorSetter.Value = placeholderColor;
                // Fifth setter in the style. It is placed after TextColor, BackgroundColor,
                // FontFamily and FontSize.
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.Entry.PlaceholderColorProperty, Value = placeholderColor });
                //    <Setter Property="MinimumHeightRequest" Value="44" />
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.VisualElement.MinimumHeightRequestProperty, Value = 44d });
                //    <Setter Property="MinimumWidthRequest" Value="44" />
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.VisualElement.MinimumWidthRequestProperty, Value = 44d });

                //    <Setter Property="VisualStateManager.VisualStateGroups">
                var stateGroupsSetter = new global::Microsoft.Maui.Controls.Setter();
                // Setter for the attached VisualStateGroups property. VisualStateManager looks up
                // states in this list by name when the control's state changes.
                stateGroupsSetter.Property = global::Microsoft.Maui.Controls.VisualStateManager.VisualStateGroupsProperty;
                // The list ends up holding one group, CommonStates.
                var stateGroups = new global::Microsoft.Maui.Controls.VisualStateGroupList();
                //          <VisualStateGroup x:Name="CommonStates">
                var commonStates = new global::Microsoft.Maui.Controls.VisualStateGroup();
                // Both states are created up front because they are registered in the name scope
                // before being configured.
                var normalState = new global::Microsoft.Maui.Controls.VisualState();
                var disabledState = new global::Microsoft.Maui.Controls.VisualState();
                // Name scope for the state tree. It is passed ahead of iNameScope to the Disabled
                // lookups, so those lookups see these three names first.
                global::Microsoft.Maui.Controls.Internals.INameScope nameScope = new global::Microsoft.Maui.Controls.Internals.NameScope();
                // NameScope throws on a duplicate name, so each of the three names is registered
                // exactly once.
                nameScope.RegisterName("CommonStates", commonStates);
                nameScope.RegisterName("Normal", normalState);
                nameScope.RegisterName("Disabled", disabledState);
                // The group is named explicitly, on top of its registration in the scope.
                commonStates.Name = "CommonStates";
                //            <VisualState x:Name="Normal">
                normalState.Name = "Normal";
                // Normal has no setters. Moving from Disabled back to Normal drops the Disabled
                // setter, and TextColor returns to the style's Black/White binding.
                commonStates.States.Add(normalState);
                //            <VisualState x:Name="Disabled">
                disabledState.Name = "Disabled";
                //                <Setter Property="TextColor">
                var disabledTextColorSetter = new global::Microsoft.Maui.Controls.Setter();
                // Same property as the style's own TextColor setter. While Disabled is active, the
                // state's value takes precedence over the style's.
                disabledTextColorSetter.Property = global::Microsoft.Maui.Controls.Entry.TextColorProperty;
                //                    <AppThemeBinding Light="{StaticResource Gray300}" Dark="{StaticResource Gray600}" />
                var disabledColorBinding = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
                // Light-theme disabled text color.
                var gray300Resource = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                gray300Resource.Key = "Gray300";
                object gray300;
                {
                    var valueProvider = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(dbx);
                    // The longest parent chain: binding extension, setter, Disabled state,
                    // CommonStates group, group list, group-list setter, style, __root. The scope
                    // array starts with nameScope.
                    var valueTarget = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] { disabledColorBinding, disabledTextColorSetter, disabledState, commonStates, stateGroups, stateGroupsSetter, style, __root }, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[] { nameScope, iNameScope }, dbx);
                    valueProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTarget);
                    valueProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTarget);
                    // The shared position of both Disabled lookups.
                    valueProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(138, 58)));
                    gray300 = (gray300Resource as global::Microsoft.Maui.Controls.Xaml.IMarkupExtension).ProvideValue(valueProvider);
                }
                // Stored before the Gray600 lookup, which names this binding extension as its
                // innermost parent.
                disabledColorBinding.Light = gray300;
                // Dark-theme disabled text color.
                var gray600Resource = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                gray600Resource.Key = "Gray600";
                object gray600;
                {
                    var valueProvider = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(dbx);
                    // Same as the Gray300 lookup except the target property, which is "Dark".
                    var valueTarget = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] { disabledColorBinding, disabledTextColorSetter, disabledState, commonStates, stateGroups, stateGroupsSetter, style, __root }, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[] { nameScope, iNameScope }, dbx);
                    valueProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTarget);
                    valueProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTarget);
                    valueProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(138, 58)));
                    gray600 = (gray600Resource as global::Microsoft.Maui.Controls.Xaml.IMarkupExtension).ProvideValue(valueProvider);
                }
                disabledColorBinding.Dark = gray600;
                // Example: a disabled Entry shows Gray300 text under the Light theme and Gray600
                // under Dark. Re-enabling it returns the text to Black or White.
                var disabledTextColor = new global::Microsoft.Maui.Controls.AppThemeBinding { Light = gray300, Dark = gray600 };
                disabledTextColorSetter.Value = disabledTextColor;
                // Added to the state's Setters, not the style's, so it applies only while the
                // control is in the Disabled state.
                disabledState.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.Entry.TextColorProperty, Value = disabledTextColor });
                // Added after Normal, so the group lists Normal first and Disabled second.
                commonStates.States.Add(disabledState);
                // The group is added only after both states are complete.
                stateGroups.Add(commonStates);
                stateGroupsSetter.Value = stateGroups;
                // Last setter. Its value is the same list instance stored on stateGroupsSetter.
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.VisualStateManager.VisualStateGroupsProperty, Value = stateGroups });
                // A new Style is returned on each call, so repeated calls never share setter,
                // binding or state objects.
                return style;
            }

            /// <summary>
            /// The same construction as the Entry style, but with Label's own properties and
            /// without the placeholder and minimum-size setters. The lookups run in this order:
            /// Black, White, Gray300, Gray600. Nothing catches the exceptions, so a lookup that
            /// throws ends the call. The style gets five setters: TextColor, BackgroundColor,
            /// FontFamily, FontSize and VisualStateGroups.
            /// </summary>
            internal global::Microsoft.Maui.Controls.Style dci()
            {
                //  <Style TargetType="Label">
                var style = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label));
                // The only scope outside the state tree, because only one theme-bound setter sits
                // directly on the style.
                global::Microsoft.Maui.Controls.Internals.INameScope textColorScope = new global::Microsoft.Maui.Controls.Internals.NameScope();

                //    <Setter Property="TextColor">
                var textColorSetter = new global::Microsoft.Maui.Controls.Setter();
                // Uses Label.TextColorProperty. Each setter here names a property of the Label
                // type the style targets.
                textColorSetter.Property = global::Microsoft.Maui.Controls.Label.TextColorProperty;
                //        <AppThemeBinding Light="{StaticResource Black}" Dark="{StaticResource White}" />
                var textColorBinding = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
                // Light-theme text color for Label.
                var blackResource = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                blackResource.Key = "Black";
                object black;
                {
                    var valueProvider = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(dbx);
                    // Parent chain: binding extension, setter, style, __root. The target property
                    // is "Light".
                    var valueTarget = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] { textColorBinding, textColorSetter, style, __root }, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[] { textColorScope, iNameScope }, dbx);
                    valueProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTarget);
                    valueProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTarget);
                    // The shared position of the Black and White lookups in this style.
                    valueProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(169, 38)));
                    black = (blackResource as global::Microsoft.Maui.Controls.Xaml.IMarkupExtension).ProvideValue(valueProvider);
                }
                // Stored before the White lookup, which lists this binding extension as its
                // innermost parent.
                textColorBinding.Light = black;
                // Dark-theme text color for Label.
                var whiteResource = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                whiteResource.Key = "White";
                object white;
                {
                    var valueProvider = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(dbx);
                    // Identical to the Black lookup except the target property, which is "Dark".
                    var valueTarget = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] { textColorBinding, textColorSetter, style, __root }, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[] { textColorScope, iNameScope }, dbx);
                    valueProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTarget);
                    valueProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTarget);
                    valueProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(169, 38)));
                    white = (whiteResource as global::Microsoft.Maui.Controls.Xaml.IMarkupExtension).ProvideValue(valueProvider);
                }
                textColorBinding.Dark = white;
                // Example: Label text shows the Black resource under the Light theme and White
                // under Dark.
                var textColor = new global::Microsoft.Maui.Controls.AppThemeBinding { Light = black, Dark = white };
                textColorSetter.Value = textColor;
                // First setter of this style.
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.Label.TextColorProperty, Value = textColor });
                //    <Setter Property="BackgroundColor" Value="Transparent" />
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.VisualElement.BackgroundColorProperty, Value = global::Microsoft.Maui.Graphics.Colors.Transparent });
                //    <Setter Property="FontFamily" Value="InterRegular" />
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.Label.FontFamilyProperty, Value = "InterRegular" });
                //    <Setter Property="FontSize" Value="14" />
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.Label.FontSizeProperty, Value = 14d });

                //    <Setter Property="VisualStateManager.VisualStateGroups">
                var stateGroupsSetter = new global::Microsoft.Maui.Controls.Setter();
                // Attached VisualStateGroups setter, built the same way as in the Entry style.
                stateGroupsSetter.Property = global::Microsoft.Maui.Controls.VisualStateManager.VisualStateGroupsProperty;
                var stateGroups = new global::Microsoft.Maui.Controls.VisualStateGroupList();
                //          <VisualStateGroup x:Name="CommonStates">
                var commonStates = new global::Microsoft.Maui.Controls.VisualStateGroup();
                var normalState = new global::Microsoft.Maui.Controls.VisualState();
                var disabledState = new global::Microsoft.Maui.Controls.VisualState();
                // A new scope on each call, so these registrations never meet the names from the
                // Entry style or from earlier calls.
                global::Microsoft.Maui.Controls.Internals.INameScope nameScope = new global::Microsoft.Maui.Controls.Internals.NameScope();
                nameScope.RegisterName("CommonStates", commonStates);
                nameScope.RegisterName("Normal", normalState);
                nameScope.RegisterName("Disabled", disabledState);
                commonStates.Name = "CommonStates";
                //            <VisualState x:Name="Normal">
                normalState.Name = "Normal";
                // Normal has no setters. Leaving Disabled restores the style's TextColor binding.
                commonStates.States.Add(normalState);
                //            <VisualState x:Name="Disabled">
                disabledState.Name = "Disabled";
                //                <Setter Property="TextColor">
                var disabledTextColorSetter = new global::Microsoft.Maui.Controls.Setter();
                // Overrides Label.TextColorProperty only while Disabled is the active state.
                disabledTextColorSetter.Property = global::Microsoft.Maui.Controls.Label.TextColorProperty;
                //                    <AppThemeBinding Light="{StaticResource Gray300}" Dark="{StaticResource Gray600}" />
                var disabledColorBinding = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
                // Light-theme disabled text color for Label.
                var gray300Resource = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                gray300Resource.Key = "Gray300";
                object gray300;
                {
                    var valueProvider = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(dbx);
                    // Same eight-object chain as the Entry style's Disabled lookups, with
                    // nameScope searched first.
                    var valueTarget = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] { disabledColorBinding, disabledTextColorSetter, disabledState, commonStates, stateGroups, stateGroupsSetter, style, __root }, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[] { nameScope, iNameScope }, dbx);
                    valueProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTarget);
                    valueProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTarget);
                    valueProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(179, 58)));
                    gray300 = (gray300Resource as global::Microsoft.Maui.Controls.Xaml.IMarkupExtension).ProvideValue(valueProvider);
                }
                disabledColorBinding.Light = gray300;
                var gray600Resource = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                gray600Resource.Key = "Gray600";
                object gray600;
                {
                    var valueProvider = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(dbx);
                    // Same as the Gray300 lookup except the target property, which is "Dark".
                    var valueTarget = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] { disabledColorBinding, disabledTextColorSetter, disabledState, commonStates, stateGroups, stateGroupsSetter, style, __root }, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[] { nameScope, iNameScope }, dbx);
                    valueProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTarget);
                    valueProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTarget);
                    valueProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(179, 58)));
                    gray600 = (gray600Resource as global::Microsoft.Maui.Controls.Xaml.IMarkupExtension).ProvideValue(valueProvider);
                }
                disabledColorBinding.Dark = gray600;
                // Example: a disabled Label shows Gray300 text under the Light theme and Gray600
                // under Dark.
                var disabledTextColor = new global::Microsoft.Maui.Controls.AppThemeBinding { Light = gray300, Dark = gray600 };
                disabledTextColorSetter.Value = disabledTextColor;
                // Added to the Disabled state's Setters, not to the style's.
                disabledState.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.Label.TextColorProperty, Value = disabledTextColor });
                // Appended after Normal. The group holds exactly these two states.
                commonStates.States.Add(disabledState);
                stateGroups.Add(commonStates);
                stateGroupsSetter.Value = stateGroups;
                // Fifth and last setter of this style.
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.VisualStateManager.VisualStateGroupsProperty, Value = stateGroups });
                return style;
            }

            /// <summary>
            /// Builds a heading-like Label style. The return type is object, although the value is
            /// always a Style. It sets no font family, background or visual states, so those come
            /// from whatever else applies to the label.
            /// </summary>
            internal object dcj()
            {
                //  <Style TargetType="Label">
                var style = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label));
                // Empty scope for the one theme-bound setter. Nothing is registered in it.
                global::Microsoft.Maui.Controls.Internals.INameScope textColorScope = new global::Microsoft.Maui.Controls.Internals.NameScope();

                //    <Setter Property="TextColor">
                var textColorSetter = new global::Microsoft.Maui.Controls.Setter();
                // The same Label.TextColorProperty as in dci, but with different colors.
                textColorSetter.Property = global::Microsoft.Maui.Controls.Label.TextColorProperty;
                //        <AppThemeBinding Light="{StaticResource MidnightBlue}" Dark="{StaticResource White}" />
                var textColorBinding = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
                // Light-theme heading color. It differs from dci's Black.
                var midnightBlueResource = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                midnightBlueResource.Key = "MidnightBlue";
                object midnightBlue;
                {
                    var valueProvider = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(dbx);
                    // Parent chain: binding extension, setter, style, __root. The target property
                    // is "Light".
                    var valueTarget = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] { textColorBinding, textColorSetter, style, __root }, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[] { textColorScope, iNameScope }, dbx);
                    valueProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTarget);
                    valueProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTarget);
                    // The shared position of both lookups in this style.
                    valueProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(188, 38)));
                    midnightBlue = (midnightBlueResource as global::Microsoft.Maui.Controls.Xaml.IMarkupExtension).ProvideValue(valueProvider);
                }
                // Stored before the White lookup, which lists this binding extension as its
                // innermost parent.
                textColorBinding.Light = midnightBlue;
                // The Dark-theme color matches dci's.
                var whiteResource = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                whiteResource.Key = "White";
                object white;
                {
                    var valueProvider = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(dbx);
                    // Identical to the MidnightBlue lookup except the target property, which is
                    // "Dark".
                    var valueTarget = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] { textColorBinding, textColorSetter, style, __root }, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[] { textColorScope, iNameScope }, dbx);
                    valueProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTarget);
                    valueProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTarget);
                    valueProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(188, 38)));
                    white = (whiteResource as global::Microsoft.Maui.Controls.Xaml.IMarkupExtension).ProvideValue(valueProvider);
                }
                textColorBinding.Dark = white;
                // Example: the heading shows MidnightBlue under the Light theme and White under
                // Dark.
                var textColor = new global::Microsoft.Maui.Controls.AppThemeBinding { Light = midnightBlue, Dark = white };
                textColorSetter.Value = textColor;
                // First of four setters.
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.Label.TextColorProperty, Value = textColor });
                //    <Setter Property="FontSize" Value="32" />
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.Label.FontSizeProperty, Value = 32d });
                //    <Setter Property="HorizontalOptions" Value="Center" />
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.View.HorizontalOptionsProperty, Value = global::Microsoft.Maui.Controls.LayoutOptions.Center });
                //    <Setter Property="HorizontalTextAlignment" Value="Center" />
                style.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.Label.HorizontalTextAlignmentProperty, Value = global::Microsoft.Maui.TextAlignment.Center });
                // The style has four setters: TextColor, FontSize 32, HorizontalOptions Center and
                // HorizontalTextAlignment Center. HorizontalOptions centers the label within its
                // parent, while HorizontalTextAlignment centers each line within the label's own
                // width. Together they keep wrapped text centered as well.
                return style;
            }
        }
    }
}
