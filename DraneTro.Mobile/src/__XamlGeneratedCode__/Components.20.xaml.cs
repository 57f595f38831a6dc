/*
 * Builds five Style objects, one per parameterless method, each returned typed as object so the
 * caller must cast it back to Style. Four target Label and one targets the DashedRule control.
 * Each method first sets fixed values, or in one case looks up a base style. It then runs two
 * StaticResource lookups by key, one for the light theme and one for the dark, and wraps both
 * results in an AppThemeBinding that becomes the style's last setter. All lookups share the
 * instance's cro value and __root object, and every call builds a new Style from scratch.
 */
namespace __XamlGeneratedCode__
{
    public partial class __Type50D2D500E00ADA5C : global::Microsoft.Maui.Controls.ResourceDictionary
    {
        private sealed partial class ab
        {
            /// <summary>
            /// Returns a Label style with font size 13 and a text color that follows the app theme,
            /// taken from the LpMutedLight resource in light mode and LpMutedDark in dark mode.
            /// </summary>
            internal object dab()
            {
                // Two static-resource lookups, one per theme, plus an AppThemeBindingExtension
                // that records both results and sits innermost in the parent chain while they run.
                var ext = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                var ext1 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                var ext2 = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
                // This setter is listed as a parent of both lookups, so the resource search walks
                // extension, setter, style, then root, in that order.
                var set = new global::Microsoft.Maui.Controls.Setter();
                var style = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label));
                var nameScope = new global::Microsoft.Maui.Controls.Internals.NameScope();
                var nameScope1 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                var nameScope2 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                // Only this scope is handed to the lookups, placed ahead of iNameScope in the
                // scope array.
                global::Microsoft.Maui.Controls.Internals.INameScope iNameScope1 = nameScope2;
                var setter2 = new global::Microsoft.Maui.Controls.Setter
                {
                    Property = global::Microsoft.Maui.Controls.Label.FontSizeProperty,
                    Value = 13d
                };
                // Fixed-value setters go in before the theme setter, so the theme-driven TextColor
                // ends up last in Setters.
                style.Setters.Add(setter2);
                set.Property = global::Microsoft.Maui.Controls.Label.TextColorProperty;
                ext.Key = "LpMutedLight";
                // Each lookup gets its own service provider built on cro, because the target
                // property it reports differs: Light for this one, Dark for the next.
                var serviceProvider = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
                // Parent objects are ordered innermost first. StaticResourceExtension searches
                // these parents' resources for the key before it falls back to application-wide
                // resources.
                var valueTargetProvider = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(
                            new object[] { ext2, set, style, __root },
                            typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"),
#pragma warning disable CS0612, CS0618
                            new global::Microsoft.Maui.Controls.Internals.INameScope[] { iNameScope1, iNameScope }, cro);
#pragma warning restore CS0612, CS0618

                serviceProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTargetProvider);
                serviceProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTargetProvider);
                // The source position registered here is attached to any error the lookup raises,
                // so both theme lookups for this setter report the same spot.
                serviceProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2668, 17)));
                // StaticResourceExtension throws when no resource exists under the key, so a
                // missing LpMutedLight stops the style from being built rather than leaving a null
                // color.
                object obj1 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)ext).ProvideValue(serviceProvider);
                ext2.Light = obj1;
                ext1.Key = "LpMutedDark";
                var serviceProvider1 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
                var valueTargetProvider1 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(
                            new object[] { ext2, set, style, __root },
                            typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"),
#pragma warning disable CS0612, CS0618
                            new global::Microsoft.Maui.Controls.Internals.INameScope[] { iNameScope1, iNameScope }, cro);
#pragma warning restore CS0612, CS0618

                serviceProvider1.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTargetProvider1);
                serviceProvider1.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTargetProvider1);
                serviceProvider1.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2668, 17)));
                // Same lookup as above with the Dark target. The result is kept as object, and no
                // type check on it happens here.
                object obj2 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)ext1).ProvideValue(serviceProvider1);
                ext2.Dark = obj2;
                // The binding holds both resolved values, and the current app theme picks one at
                // runtime. For example, switching the device to dark mode moves labels from the
                // LpMutedLight value to the LpMutedDark value without rebuilding the style.
                var appThemeBinding = new global::Microsoft.Maui.Controls.AppThemeBinding
                {
                    Light = obj1,
                    Dark = obj2
                };
                // set and the setter below hold the same binding instance, so both point to one
                // object.
                set.Value = appThemeBinding;
                // This setter, not set, is the one added to Setters, so it is what labels using
                // the style receive.
                var setter3 = new global::Microsoft.Maui.Controls.Setter
                {
                    Property = global::Microsoft.Maui.Controls.Label.TextColorProperty,
                    Value = appThemeBinding
                };
                style.Setters.Add(setter3);
                // The caller gets a fully populated Style as object; nothing is stored on the
                // instance.
                return style;
            }

            /// <summary>
            /// Returns a style for the DashedRule control: requested height 2, thickness 2,
            /// vertically centered, 60 percent opacity, and a color taken from LpAccentLight or
            /// LpAccentDark depending on the app theme.
            /// </summary>
            internal object dac()
            {
                var ext = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                var ext1 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                var ext2 = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
                var set = new global::Microsoft.Maui.Controls.Setter();
                var style = new global::Microsoft.Maui.Controls.Style(typeof(global::DraneTro.Mobile.Controls.DashedRule));
                var nameScope = new global::Microsoft.Maui.Controls.Internals.NameScope();
                var nameScope1 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                var nameScope2 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                var nameScope3 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                var nameScope4 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                var nameScope5 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                // As in the other methods, the last name scope created is the one passed to the
                // lookups ahead of iNameScope.
                global::Microsoft.Maui.Controls.Internals.INameScope iNameScope1 = nameScope5;
                var setter2 = new global::Microsoft.Maui.Controls.Setter
                {
                    // HeightRequest and Thickness both get 2, so changing one without the other
                    // makes the requested height and the thickness value disagree.
                    Property = global::Microsoft.Maui.Controls.VisualElement.HeightRequestProperty,
                    Value = 2d
                };
                style.Setters.Add(setter2);
                var setter3 = new global::Microsoft.Maui.Controls.Setter
                {
                    Property = global::DraneTro.Mobile.Controls.DashedRule.ThicknessProperty,
                    Value = 2d
                };
                style.Setters.Add(setter3);
                var setter4 = new global::Microsoft.Maui.Controls.Setter
                {
                    // LayoutOptions.Center places the rule in the middle of the vertical space its
                    // parent gives it, rather than at the top.
                    Property = global::Microsoft.Maui.Controls.View.VerticalOptionsProperty,
                    Value = global::Microsoft.Maui.Controls.LayoutOptions.Center
                };
                style.Setters.Add(setter4);
                var setter5 = new global::Microsoft.Maui.Controls.Setter
                {
                    // Opacity 0.6 makes the whole element 60 percent opaque, applied on top of any
                    // alpha already in the resolved color.
                    Property = global::Microsoft.Maui.Controls.VisualElement.OpacityProperty,
                    Value = 0.6d
                };
                style.Setters.Add(setter5);
                // The theme lookups below report DashedRule.ColorProperty as their setter target.
                // The values they return are stored as plain objects with no type check here.
                set.Property = global::DraneTro.Mobile.Controls.DashedRule.ColorProperty;
                ext.Key = "LpAccentLight";
                var serviceProvider = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
                // The parent chain puts the DashedRule style in third position, so resources
                // reachable from that style, then from __root, are searched for LpAccentLight.
                var valueTargetProvider = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(
                            new object[] { ext2, set, style, __root },
                            typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"),
#pragma warning disable CS0612, CS0618
                            new global::Microsoft.Maui.Controls.Internals.INameScope[] { iNameScope1, iNameScope }, cro);
#pragma warning restore CS0612, CS0618

                serviceProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTargetProvider);
                serviceProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTargetProvider);
                serviceProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2680, 17)));
                // A missing LpAccentLight key throws here, before any later setter is built, and
                // the style is never returned.
                object obj1 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)ext).ProvideValue(serviceProvider);
                ext2.Light = obj1;
                ext1.Key = "LpAccentDark";
                var serviceProvider1 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
                var valueTargetProvider1 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(
                            new object[] { ext2, set, style, __root },
                            typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"),
#pragma warning disable CS0612, CS0618
                            new global::Microsoft.Maui.Controls.Internals.INameScope[] { iNameScope1, iNameScope }, cro);
#pragma warning restore CS0612, CS0618

                serviceProvider1.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTargetProvider1);
                serviceProvider1.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTargetProvider1);
                serviceProvider1.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2680, 17)));
                // The dark accent value is resolved second, with its own provider that reports the
                // Dark property as target.
                object obj2 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)ext1).ProvideValue(serviceProvider1);
                ext2.Dark = obj2;
                // At runtime the binding switches the rule's color between the two accent values
                // whenever the app theme changes.
                var appThemeBinding = new global::Microsoft.Maui.Controls.AppThemeBinding
                {
                    Light = obj1,
                    Dark = obj2
                };
                set.Value = appThemeBinding;
                var setter6 = new global::Microsoft.Maui.Controls.Setter
                {
                    Property = global::DraneTro.Mobile.Controls.DashedRule.ColorProperty,
                    Value = appThemeBinding
                };
                // Added last, so the color setter follows the four fixed-value setters in the
                // collection.
                style.Setters.Add(setter6);
                return style;
            }

            /// <summary>
            /// Returns a Label style for uppercase text in the InterBold font family at size 12
            /// with slight character spacing, vertically centered, and colored from LpAccentLight
            /// or LpAccentDark by theme.
            /// </summary>
            internal object dae()
            {
                var ext = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                var ext1 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                var ext2 = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
                var set = new global::Microsoft.Maui.Controls.Setter();
                var style = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label));
                var nameScope = new global::Microsoft.Maui.Controls.Internals.NameScope();
                var nameScope1 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                var nameScope2 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                var nameScope3 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                var nameScope4 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                var nameScope5 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                var nameScope6 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                global::Microsoft.Maui.Controls.Internals.INameScope iNameScope1 = nameScope6;
                var setter2 = new global::Microsoft.Maui.Controls.Setter
                {
                    // The font family is a plain string alias, so it only takes effect if a font
                    // is available under exactly that name.
                    Property = global::Microsoft.Maui.Controls.Label.FontFamilyProperty,
                    Value = "InterBold"
                };
                style.Setters.Add(setter2);
                var setter3 = new global::Microsoft.Maui.Controls.Setter
                {
                    Property = global::Microsoft.Maui.Controls.Label.FontSizeProperty,
                    Value = 12d
                };
                style.Setters.Add(setter3);
                var setter4 = new global::Microsoft.Maui.Controls.Setter
                {
                    // 0.47999999999999998 is the double nearest to 0.48, the spacing value stored
                    // for the property.
                    Property = global::Microsoft.Maui.Controls.Label.CharacterSpacingProperty,
                    Value = 0.47999999999999998d
                };
                style.Setters.Add(setter4);
                var setter5 = new global::Microsoft.Maui.Controls.Setter
                {
                    // TextTransform.Uppercase affects only the displayed text; the Label's Text
                    // value keeps the case it was given.
                    Property = global::Microsoft.Maui.Controls.Label.TextTransformProperty,
                    Value = global::Microsoft.Maui.TextTransform.Uppercase
                };
                style.Setters.Add(setter5);
                var setter6 = new global::Microsoft.Maui.Controls.Setter
                {
                    Property = global::Microsoft.Maui.Controls.View.VerticalOptionsProperty,
                    Value = global::Microsoft.Maui.Controls.LayoutOptions.Center
                };
                style.Setters.Add(setter6);
                // The text color uses the same accent resource pair as the DashedRule style above,
                // so labels with this style and those rules switch colors together.
                set.Property = global::Microsoft.Maui.Controls.Label.TextColorProperty;
                ext.Key = "LpAccentLight";
                var serviceProvider = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
                var valueTargetProvider = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(
                            new object[] { ext2, set, style, __root },
                            typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"),
#pragma warning disable CS0612, CS0618
                            new global::Microsoft.Maui.Controls.Internals.INameScope[] { iNameScope1, iNameScope }, cro);
#pragma warning restore CS0612, CS0618

                serviceProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTargetProvider);
                serviceProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTargetProvider);
                serviceProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2700, 17)));
                // The light accent lookup comes first and fills ext2.Light before the dark lookup
                // is set up.
                object obj1 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)ext).ProvideValue(serviceProvider);
                ext2.Light = obj1;
                ext1.Key = "LpAccentDark";
                var serviceProvider1 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
                var valueTargetProvider1 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(
                            new object[] { ext2, set, style, __root },
                            typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"),
#pragma warning disable CS0612, CS0618
                            new global::Microsoft.Maui.Controls.Internals.INameScope[] { iNameScope1, iNameScope }, cro);
#pragma warning restore CS0612, CS0618

                serviceProvider1.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTargetProvider1);
                serviceProvider1.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTargetProvider1);
                serviceProvider1.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2700, 17)));
                // Resolving the dark value throws if LpAccentDark is absent, just like the light
                // lookup.
                object obj2 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)ext1).ProvideValue(serviceProvider1);
                ext2.Dark = obj2;
                // The binding picks the light or dark accent from the current app theme each time
                // the theme changes.
                var appThemeBinding = new global::Microsoft.Maui.Controls.AppThemeBinding
                {
                    Light = obj1,
                    Dark = obj2
                };
                set.Value = appThemeBinding;
                var setter7 = new global::Microsoft.Maui.Controls.Setter
                {
                    Property = global::Microsoft.Maui.Controls.Label.TextColorProperty,
                    Value = appThemeBinding
                };
                style.Setters.Add(setter7);
                // Each call returns a new Style with five fixed setters followed by the
                // theme-dependent color setter.
                return style;
            }

            /// <summary>
            /// Returns a Label style that builds on the style stored under CheckCourseLabel and
            /// adds a text color taken from LpMutedLight or LpMutedDark depending on the app theme.
            /// </summary>
            internal object daf()
            {
                var ext = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                var ext1 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                // Three lookups here: one for the base style and one for each theme color, with
                // ext3 collecting the two color results.
                var ext2 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                var ext3 = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
                var set = new global::Microsoft.Maui.Controls.Setter();
                var style = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label));
                var nameScope = new global::Microsoft.Maui.Controls.Internals.NameScope();
                var nameScope1 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                global::Microsoft.Maui.Controls.Internals.INameScope iNameScope1 = nameScope1;
                var nameScope2 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                // The base style is resolved first, and its lookup's parent chain starts at the
                // style itself rather than at a setter.
                ext.Key = "CheckCourseLabel";
                var serviceProvider = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
                var valueTargetProvider = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(
                            new object[] { style, __root },
                            typeof(global::Microsoft.Maui.Controls.Style).GetProperty("BasedOn"),
#pragma warning disable CS0612, CS0618
                            new global::Microsoft.Maui.Controls.Internals.INameScope[] { iNameScope1, iNameScope }, cro);
#pragma warning restore CS0612, CS0618

                serviceProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTargetProvider);
                serviceProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTargetProvider);
                serviceProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2703, 60)));
                object obj1 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)ext).ProvideValue(serviceProvider);
                // The cast throws InvalidCastException if the CheckCourseLabel resource is not a
                // Style. Base-style setters apply first and this style's own setters win for the
                // same property, so a TextColor in the base is replaced by the theme binding
                // below.
                style.BasedOn = (global::Microsoft.Maui.Controls.Style)obj1;
                set.Property = global::Microsoft.Maui.Controls.Label.TextColorProperty;
                ext1.Key = "LpMutedLight";
                var serviceProvider1 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
                // These two color lookups pass nameScope2 as the first scope, while the BasedOn
                // lookup used iNameScope1.
                var valueTargetProvider1 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(
                            new object[] { ext3, set, style, __root },
                            typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"),
#pragma warning disable CS0612, CS0618
                            new global::Microsoft.Maui.Controls.Internals.INameScope[] { nameScope2, iNameScope }, cro);
#pragma warning restore CS0612, CS0618

                serviceProvider1.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTargetProvider1);
                serviceProvider1.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTargetProvider1);
                // Both color lookups report the same source position, which differs from the
                // BasedOn lookup's position.
                serviceProvider1.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2705, 17)));
                object obj2 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)ext1).ProvideValue(serviceProvider1);
                ext3.Light = obj2;
                ext2.Key = "LpMutedDark";
                var serviceProvider2 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
                var valueTargetProvider2 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(
                            new object[] { ext3, set, style, __root },
                            typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"),
#pragma warning disable CS0612, CS0618
                            new global::Microsoft.Maui.Controls.Internals.INameScope[] { nameScope2, iNameScope }, cro);
#pragma warning restore CS0612, CS0618

                serviceProvider2.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTargetProvider2);
                serviceProvider2.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTargetProvider2);
                serviceProvider2.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2705, 17)));
                // The dark muted value resolves second, and a missing key throws here.
                object obj3 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)ext2).ProvideValue(serviceProvider2);
                ext3.Dark = obj3;
                var appThemeBinding = new global::Microsoft.Maui.Controls.AppThemeBinding
                {
                    Light = obj2,
                    Dark = obj3
                };
                set.Value = appThemeBinding;
                var setter1 = new global::Microsoft.Maui.Controls.Setter
                {
                    Property = global::Microsoft.Maui.Controls.Label.TextColorProperty,
                    Value = appThemeBinding
                };
                // This is the only setter added directly to this style; every other property comes
                // from the base style.
                style.Setters.Add(setter1);
                return style;
            }

            /// <summary>
            /// Returns a Label style for single-line centered text: the InterSemiBold font family
            /// at size 13, text centered horizontally, the label centered vertically, no wrapping,
            /// and a muted color chosen by theme.
            /// </summary>
            internal object dah()
            {
                var ext = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                var ext1 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
                var ext2 = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
                var set = new global::Microsoft.Maui.Controls.Setter();
                var style = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label));
                var nameScope = new global::Microsoft.Maui.Controls.Internals.NameScope();
                var nameScope1 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                var nameScope2 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                var nameScope3 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                var nameScope4 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                var nameScope5 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                var nameScope6 = new global::Microsoft.Maui.Controls.Internals.NameScope();
                global::Microsoft.Maui.Controls.Internals.INameScope iNameScope1 = nameScope6;
                var setter2 = new global::Microsoft.Maui.Controls.Setter
                {
                    Property = global::Microsoft.Maui.Controls.Label.FontFamilyProperty,
                    Value = "InterSemiBold"
                };
                style.Setters.Add(setter2);
                var setter3 = new global::Microsoft.Maui.Controls.Setter
                {
                    Property = global::Microsoft.Maui.Controls.Label.FontSizeProperty,
                    Value = 13d
                };
                style.Setters.Add(setter3);
                var setter4 = new global::Microsoft.Maui.Controls.Setter
                {
                    // HorizontalTextAlignment centers the text within the label's own bounds,
                    // while the VerticalOptions setter below positions the label within its
                    // parent. The two act on different things.
                    Property = global::Microsoft.Maui.Controls.Label.HorizontalTextAlignmentProperty,
                    Value = global::Microsoft.Maui.TextAlignment.Center
                };
                style.Setters.Add(setter4);
                var setter5 = new global::Microsoft.Maui.Controls.Setter
                {
                    Property = global::Microsoft.Maui.Controls.View.VerticalOptionsProperty,
                    Value = global::Microsoft.Maui.Controls.LayoutOptions.Center
                };
                style.Setters.Add(setter5);
                var setter6 = new global::Microsoft.Maui.Controls.Setter
                {
                    // NoWrap keeps the text on one line, so text wider than the available width is
                    // cut off rather than moved to a new line.
                    Property = global::Microsoft.Maui.Controls.Label.LineBreakModeProperty,
                    Value = global::Microsoft.Maui.LineBreakMode.NoWrap
                };
                style.Setters.Add(setter6);
                // The color lookups that follow use the same muted resource keys as the first
                // method, so both label styles change color together when the theme switches.
                set.Property = global::Microsoft.Maui.Controls.Label.TextColorProperty;
                ext.Key = "LpMutedLight";
                var serviceProvider = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
                var valueTargetProvider = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(
                            new object[] { ext2, set, style, __root },
                            typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"),
#pragma warning disable CS0612, CS0618
                            new global::Microsoft.Maui.Controls.Internals.INameScope[] { iNameScope1, iNameScope }, cro);
#pragma warning restore CS0612, CS0618

                serviceProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTargetProvider);
                serviceProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTargetProvider);
                serviceProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2727, 17)));
                // A missing LpMutedLight key throws here and stops the style from being built.
                object obj1 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)ext).ProvideValue(serviceProvider);
                ext2.Light = obj1;
                ext1.Key = "LpMutedDark";
                var serviceProvider1 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
                var valueTargetProvider1 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(
                            new object[] { ext2, set, style, __root },
                            typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"),
#pragma warning disable CS0612, CS0618
                            new global::Microsoft.Maui.Controls.Internals.INameScope[] { iNameScope1, iNameScope }, cro);
#pragma warning restore CS0612, CS0618

                serviceProvider1.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), valueTargetProvider1);
                serviceProvider1.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), valueTargetProvider1);
                serviceProvider1.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2727, 17)));
                object obj2 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)ext1).ProvideValue(serviceProvider1);
                ext2.Dark = obj2;
                // The binding carries both muted values; the current app theme decides which one
                // the label shows.
                var appThemeBinding = new global::Microsoft.Maui.Controls.AppThemeBinding
                {
                    Light = obj1,
                    Dark = obj2
                };
                set.Value = appThemeBinding;
                var setter7 = new global::Microsoft.Maui.Controls.Setter
                {
                    Property = global::Microsoft.Maui.Controls.Label.TextColorProperty,
                    Value = appThemeBinding
                };
                style.Setters.Add(setter7);
                // Returns the style with five fixed setters followed by the theme color setter, as
                // a new instance on every call.
                return style;
            }
        }
    }
}
