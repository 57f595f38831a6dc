/*
 * Builds six reusable styles for a ResourceDictionary: a compact button style layered on the style
 * stored under SegmentButton, a thin divider for BoxView, and four Label styles for titles, accent
 * captions and body text. Each Create method constructs a new Style, adds its Setters one by one
 * and returns it typed as object. Colours that depend on the theme are fetched by key with
 * StaticResourceExtension. Each fetch gets a service provider that names the property being
 * filled, the chain of parent objects and the name scopes to search, and the light and dark
 * results are paired in an AppThemeBinding so the colour follows the app theme. The methods do not
 * call each other and keep no state between calls, but every key they reference has to be
 * reachable in the resources when a method runs.
 */
namespace __XamlGeneratedCode__ {
    public partial class __Type50D2D500E00ADA5C : global::Microsoft.Maui.Controls.ResourceDictionary {
        private sealed partial class ResourceBuilder {
            /// <summary>
            /// Builds a Button style that inherits the setters of the style stored under
            /// SegmentButton and then overrides size, padding and corner radius. Setters declared
            /// on a style take precedence over setters for the same property inherited through
            /// BasedOn. A button using this style therefore requests 44 by 38 units with no
            /// padding, whatever SegmentButton sets for those four properties.
            /// </summary>
            internal object CreateCompactSegmentButtonStyle() {
                        // Markup extension that resolves the base style by key; its result becomes
                        // BasedOn further down.
                        Microsoft.Maui.Controls.Xaml.StaticResourceExtension pro_1 = new Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
// Style aimed at Button; every setter below uses a Button or VisualElement property, both of which
// a Button has.
Microsoft.Maui.Controls.Style pro_2 = new Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Button));
                        Microsoft.Maui.Controls.Internals.INameScope scope_44 = new Microsoft.Maui.Controls.Internals.NameScope();
Microsoft.Maui.Controls.Internals.INameScope scope_2 = new Microsoft.Maui.Controls.Internals.NameScope();
Microsoft.Maui.Controls.Internals.INameScope scope_7 = new Microsoft.Maui.Controls.Internals.NameScope();
Microsoft.Maui.Controls.Internals.INameScope scope_20 = new Microsoft.Maui.Controls.Internals.NameScope();
Microsoft.Maui.Controls.Internals.INameScope scope_30 = new Microsoft.Maui.Controls.Internals.NameScope();
Microsoft.Maui.Controls.Internals.INameScope scope_38 = new Microsoft.Maui.Controls.Internals.NameScope();
// The key lookup needs a service provider. Its value target names the BasedOn property of this
// style, and its parent objects are listed innermost first, the style and then __root, so the
// search for SegmentButton starts at the style and moves outward.
pro_1.Key = "SegmentButton";Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider pro_3 = new Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)cro);
Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider pro_4 = new Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(
	new object[]{(object)pro_2, (object)__root},
	(object)typeof(global::Microsoft.Maui.Controls.Style).GetProperty("BasedOn"),
	new global::Microsoft.Maui.Controls.Internals.INameScope[]{scope_44, iNameScope},
	(object)cro);
pro_3.Add(typeof(Microsoft.Maui.Controls.Xaml.IReferenceProvider), (object)pro_4);
pro_3.Add(typeof(Microsoft.Maui.Controls.Xaml.IProvideValueTarget), (object)pro_4);
// Position in the markup that the extension reports if the lookup fails, so an error points at the
// reference rather than at this method.
pro_3.Add(typeof(Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), (object)new Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo)new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2009, 58)));
// ProvideValue returns the resource found under SegmentButton. If no resource dictionary in reach
// holds that key, the extension throws instead of returning null, and the method never reaches the
// setters.
object cro_55 = ((Microsoft.Maui.Controls.Xaml.IMarkupExtension)pro_1).ProvideValue((global::System.IServiceProvider)pro_3);
// Explicit cast: a resource under SegmentButton that is not a Style raises an InvalidCastException
// here rather than producing a style with no base.
pro_2.BasedOn = (Microsoft.Maui.Controls.Style)cro_55;
// WidthRequest and HeightRequest are requests that the parent layout weighs; the layout can still
// assign a different size when space is short.
Microsoft.Maui.Controls.Setter pro_5 = new global::Microsoft.Maui.Controls.Setter {
	Property = Microsoft.Maui.Controls.VisualElement.WidthRequestProperty,
	Value = 44d
};
pro_2.Setters.Add((global::Microsoft.Maui.Controls.Setter)pro_5);
Microsoft.Maui.Controls.Setter pro_6 = new global::Microsoft.Maui.Controls.Setter {
	Property = Microsoft.Maui.Controls.VisualElement.HeightRequestProperty,
	Value = 38d
};
pro_2.Setters.Add((global::Microsoft.Maui.Controls.Setter)pro_6);
// Zero thickness on all four sides lets the button content use the whole 44 by 38 area instead of
// losing space to any padding from the base style.
Microsoft.Maui.Controls.Setter pro_7 = new global::Microsoft.Maui.Controls.Setter {
	Property = Microsoft.Maui.Controls.Button.PaddingProperty,
	Value = new Microsoft.Maui.Thickness(0, 0, 0, 0)
};
pro_2.Setters.Add((global::Microsoft.Maui.Controls.Setter)pro_7);
// The value is an int to match the type of Button.CornerRadius, while the size values above are
// doubles to match WidthRequest and HeightRequest.
Microsoft.Maui.Controls.Setter pro_8 = new global::Microsoft.Maui.Controls.Setter {
	Property = Microsoft.Maui.Controls.Button.CornerRadiusProperty,
	Value = 8
};
pro_2.Setters.Add((global::Microsoft.Maui.Controls.Setter)pro_8);
// Returned as object; a caller has to cast it to Style before using its members.
return pro_2;
            }
            /// <summary>
            /// Builds a BoxView style for a rule one unit tall whose colour switches between the
            /// LpBorderLight and LpBorderDark resources as the app theme changes.
            /// </summary>
            internal object CreateDividerStyle() {
                        Microsoft.Maui.Controls.Xaml.StaticResourceExtension pro_9 = new Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
Microsoft.Maui.Controls.Xaml.StaticResourceExtension pro_10 = new Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
// The extension and the bare setter after it are built first so both can be listed as parent
// objects for the two colour lookups below.
Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension pro_11 = new Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
Microsoft.Maui.Controls.Setter pro_12 = new Microsoft.Maui.Controls.Setter();
Microsoft.Maui.Controls.Style pro_13 = new Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.BoxView));
                        Microsoft.Maui.Controls.Internals.INameScope scope_2 = new Microsoft.Maui.Controls.Internals.NameScope();
Microsoft.Maui.Controls.Internals.INameScope scope_3 = new Microsoft.Maui.Controls.Internals.NameScope();
Microsoft.Maui.Controls.Internals.INameScope scope_4 = new Microsoft.Maui.Controls.Internals.NameScope();
// Only the height is set; the width is not set here and comes from the BoxView's own layout
// options in whatever container uses the style.
Microsoft.Maui.Controls.Setter pro_14 = new global::Microsoft.Maui.Controls.Setter {
	Property = Microsoft.Maui.Controls.VisualElement.HeightRequestProperty,
	Value = 1d
};
pro_13.Setters.Add((global::Microsoft.Maui.Controls.Setter)pro_14);
// pro_12 names ColorProperty and sits in the parent chain of both lookups, between the theme
// extension and the style.
pro_12.Property = Microsoft.Maui.Controls.BoxView.ColorProperty;
// Light-theme lookup: the value target names the extension's Light property, and the parent chain
// runs extension, setter, style, __root, so LpBorderLight is searched from the innermost object
// outward.
pro_9.Key = "LpBorderLight";Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider pro_15 = new Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)cro);
Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider pro_16 = new Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(
	new object[]{(object)pro_11, (object)pro_12, (object)pro_13, (object)__root},
	(object)typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"),
	new global::Microsoft.Maui.Controls.Internals.INameScope[]{scope_2, iNameScope},
	(object)cro);
pro_15.Add(typeof(Microsoft.Maui.Controls.Xaml.IReferenceProvider), (object)pro_16);
pro_15.Add(typeof(Microsoft.Maui.Controls.Xaml.IProvideValueTarget), (object)pro_16);
pro_15.Add(typeof(Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), (object)new Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo)new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2056, 17)));
// Resolved light colour; the same object is stored on the extension and later placed in the
// AppThemeBinding, so both carry one value.
object cro_61 = ((Microsoft.Maui.Controls.Xaml.IMarkupExtension)pro_9).ProvideValue((global::System.IServiceProvider)pro_15);
pro_11.Light = cro_61;
// Dark-theme lookup mirrors the light one and differs only in its key and in targeting the Dark
// property.
pro_10.Key = "LpBorderDark";Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider pro_17 = new Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)cro);
Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider pro_18 = new Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(
	new object[]{(object)pro_11, (object)pro_12, (object)pro_13, (object)__root},
	(object)typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"),
	new global::Microsoft.Maui.Controls.Internals.INameScope[]{scope_2, iNameScope},
	(object)cro);
pro_17.Add(typeof(Microsoft.Maui.Controls.Xaml.IReferenceProvider), (object)pro_18);
pro_17.Add(typeof(Microsoft.Maui.Controls.Xaml.IProvideValueTarget), (object)pro_18);
pro_17.Add(typeof(Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), (object)new Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo)new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2056, 17)));
// Throws, as above, when LpBorderDark cannot be found; the light colour has already been resolved
// by then, but nothing has been added to the style yet.
object cro_68 = ((Microsoft.Maui.Controls.Xaml.IMarkupExtension)pro_10).ProvideValue((global::System.IServiceProvider)pro_17);
pro_11.Dark = (object)cro_68;
// AppThemeBinding holds both resolved colours and yields the Light or Dark one according to the
// current app theme. It updates when the theme changes, so one style instance serves both modes
// without being rebuilt.
Microsoft.Maui.Controls.AppThemeBinding pro_19 = new global::Microsoft.Maui.Controls.AppThemeBinding {
	Light = cro_61,
	Dark = (object)cro_68
};
pro_12.Value = pro_19;
// The style receives this setter, which carries the same AppThemeBinding instance that pro_12
// holds.
Microsoft.Maui.Controls.Setter pro_20 = new global::Microsoft.Maui.Controls.Setter {
	Property = Microsoft.Maui.Controls.BoxView.ColorProperty,
	Value = pro_19
};
pro_13.Setters.Add((global::Microsoft.Maui.Controls.Setter)pro_20);
return pro_13;
            }
            /// <summary>
            /// Label style for a single-line title in the accent colour. TextColor follows
            /// LpAccentLight or LpAccentDark with the theme, and the text is 14 units in the
            /// semibold family named in its setter, kept to one line, truncated at the end and
            /// centred vertically.
            /// </summary>
            internal object CreateAccentTitleLabelStyle() {
                        Microsoft.Maui.Controls.Xaml.StaticResourceExtension pro_21 = new Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
Microsoft.Maui.Controls.Xaml.StaticResourceExtension pro_22 = new Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension pro_23 = new Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
Microsoft.Maui.Controls.Setter pro_24 = new Microsoft.Maui.Controls.Setter();
Microsoft.Maui.Controls.Style pro_25 = new Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label));
                        Microsoft.Maui.Controls.Internals.INameScope scope_3 = new Microsoft.Maui.Controls.Internals.NameScope();
Microsoft.Maui.Controls.Internals.INameScope scope_6 = new Microsoft.Maui.Controls.Internals.NameScope();
Microsoft.Maui.Controls.Internals.INameScope scope_9 = new Microsoft.Maui.Controls.Internals.NameScope();
Microsoft.Maui.Controls.Internals.INameScope scope_32 = new Microsoft.Maui.Controls.Internals.NameScope();
Microsoft.Maui.Controls.Internals.INameScope scope_39 = new Microsoft.Maui.Controls.Internals.NameScope();
// The colour setter and the two lookups follow the divider pattern, here aimed at
// Label.TextColorProperty.
pro_24.Property = Microsoft.Maui.Controls.Label.TextColorProperty;
// Light accent lookup with parent chain extension, setter, Label style, __root; its service
// provider is built fresh rather than reused, because the value target differs for each lookup.
pro_21.Key = "LpAccentLight";Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider pro_26 = new Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)cro);
Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider pro_27 = new Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(
	new object[]{(object)pro_23, (object)pro_24, (object)pro_25, (object)__root},
	(object)typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"),
	new global::Microsoft.Maui.Controls.Internals.INameScope[]{scope_3, iNameScope},
	(object)cro);
pro_26.Add(typeof(Microsoft.Maui.Controls.Xaml.IReferenceProvider), (object)pro_27);
pro_26.Add(typeof(Microsoft.Maui.Controls.Xaml.IProvideValueTarget), (object)pro_27);
pro_26.Add(typeof(Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), (object)new Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo)new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2062, 17)));
// Throws if LpAccentLight is not reachable, so a missing colour key stops the whole style from
// being built.
object cro_25 = ((Microsoft.Maui.Controls.Xaml.IMarkupExtension)pro_21).ProvideValue((global::System.IServiceProvider)pro_26);
pro_23.Light = cro_25;
// Dark accent lookup, identical except for the key and the Dark target property.
pro_22.Key = "LpAccentDark";Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider pro_28 = new Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)cro);
Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider pro_29 = new Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(
	new object[]{(object)pro_23, (object)pro_24, (object)pro_25, (object)__root},
	(object)typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"),
	new global::Microsoft.Maui.Controls.Internals.INameScope[]{scope_3, iNameScope},
	(object)cro);
pro_28.Add(typeof(Microsoft.Maui.Controls.Xaml.IReferenceProvider), (object)pro_29);
pro_28.Add(typeof(Microsoft.Maui.Controls.Xaml.IProvideValueTarget), (object)pro_29);
pro_28.Add(typeof(Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), (object)new Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo)new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2062, 17)));
object cro_52 = ((Microsoft.Maui.Controls.Xaml.IMarkupExtension)pro_22).ProvideValue((global::System.IServiceProvider)pro_28);
pro_23.Dark = cro_52;
// Pairs the two accent colours so the title colour switches with the theme at run time.
Microsoft.Maui.Controls.AppThemeBinding pro_30 = new global::Microsoft.Maui.Controls.AppThemeBinding {
	Light = cro_25,
	Dark = cro_52
};
pro_24.Value = pro_30;
// Only this setter goes into the style; it shares its binding object with pro_24.
Microsoft.Maui.Controls.Setter pro_31 = new global::Microsoft.Maui.Controls.Setter {
	Property = Microsoft.Maui.Controls.Label.TextColorProperty,
	Value = pro_30
};
pro_25.Setters.Add((global::Microsoft.Maui.Controls.Setter)pro_31);
// The font is chosen by the alias string in the setter, which is matched against fonts registered
// with the app.
Microsoft.Maui.Controls.Setter pro_32 = new global::Microsoft.Maui.Controls.Setter {
	Property = Microsoft.Maui.Controls.Label.FontFamilyProperty,
	Value = "InterSemiBold"
};
pro_25.Setters.Add((global::Microsoft.Maui.Controls.Setter)pro_32);
// 14 units, the same size used by the title and body styles, so only weight and colour set those
// apart.
Microsoft.Maui.Controls.Setter pro_33 = new global::Microsoft.Maui.Controls.Setter {
	Property = Microsoft.Maui.Controls.Label.FontSizeProperty,
	Value = 14d
};
pro_25.Setters.Add((global::Microsoft.Maui.Controls.Setter)pro_33);
// MaxLines 1 together with TailTruncation: a title wider than its space shows as one line that
// ends in an ellipsis. For example, a long name in a narrow header keeps its start and loses its
// tail.
Microsoft.Maui.Controls.Setter pro_34 = new global::Microsoft.Maui.Controls.Setter {
	Property = Microsoft.Maui.Controls.Label.MaxLinesProperty,
	Value = 1
};
pro_25.Setters.Add((global::Microsoft.Maui.Controls.Setter)pro_34);
Microsoft.Maui.Controls.Setter pro_35 = new global::Microsoft.Maui.Controls.Setter {
	Property = Microsoft.Maui.Controls.Label.LineBreakModeProperty,
	Value = Microsoft.Maui.LineBreakMode.TailTruncation
};
pro_25.Setters.Add((global::Microsoft.Maui.Controls.Setter)pro_35);
// Center keeps the one-line label vertically centred when its row is taller than the text, instead
// of sitting at the top.
Microsoft.Maui.Controls.Setter pro_36 = new global::Microsoft.Maui.Controls.Setter {
	Property = Microsoft.Maui.Controls.View.VerticalOptionsProperty,
	Value = Microsoft.Maui.Controls.LayoutOptions.Center
};
pro_25.Setters.Add((global::Microsoft.Maui.Controls.Setter)pro_36);
return pro_25;
            }
            /// <summary>
            /// Same setters and values as the accent title style except for colour, which comes
            /// from LpTextLight and LpTextDark, so the two title styles differ only in their
            /// TextColor.
            /// </summary>
            internal object CreateTitleLabelStyle() {
                        Microsoft.Maui.Controls.Xaml.StaticResourceExtension pro_37 = new Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
Microsoft.Maui.Controls.Xaml.StaticResourceExtension pro_38 = new Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension pro_39 = new Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
Microsoft.Maui.Controls.Setter pro_40 = new Microsoft.Maui.Controls.Setter();
Microsoft.Maui.Controls.Style pro_41 = new Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label));
                        Microsoft.Maui.Controls.Internals.INameScope scope_2 = new Microsoft.Maui.Controls.Internals.NameScope();
Microsoft.Maui.Controls.Internals.INameScope scope_5 = new Microsoft.Maui.Controls.Internals.NameScope();
Microsoft.Maui.Controls.Internals.INameScope scope_8 = new Microsoft.Maui.Controls.Internals.NameScope();
Microsoft.Maui.Controls.Internals.INameScope scope_31 = new Microsoft.Maui.Controls.Internals.NameScope();
Microsoft.Maui.Controls.Internals.INameScope scope_38 = new Microsoft.Maui.Controls.Internals.NameScope();
pro_40.Property = Microsoft.Maui.Controls.Label.TextColorProperty;
// Light text colour lookup; same parent chain order as the other styles: extension, setter, style,
// __root.
pro_37.Key = "LpTextLight";Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider pro_42 = new Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)cro);
Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider pro_43 = new Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(
	new object[]{(object)pro_39, (object)pro_40, (object)pro_41, (object)__root},
	(object)typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"),
	new global::Microsoft.Maui.Controls.Internals.INameScope[]{scope_2, iNameScope},
	(object)cro);
pro_42.Add(typeof(Microsoft.Maui.Controls.Xaml.IReferenceProvider), (object)pro_43);
pro_42.Add(typeof(Microsoft.Maui.Controls.Xaml.IProvideValueTarget), (object)pro_43);
pro_42.Add(typeof(Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), (object)new Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo)new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2073, 17)));
// Throws if LpTextLight is missing; nothing has been added to the style at that point.
object cro_35 = ((Microsoft.Maui.Controls.Xaml.IMarkupExtension)pro_37).ProvideValue((global::System.IServiceProvider)pro_42);
pro_39.Light = cro_35;
// Dark text colour lookup, differing only in key and target property.
pro_38.Key = "LpTextDark";Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider pro_44 = new Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)cro);
Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider pro_45 = new Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(
	new object[]{(object)pro_39, (object)pro_40, (object)pro_41, (object)__root},
	(object)typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"),
	new global::Microsoft.Maui.Controls.Internals.INameScope[]{scope_2, iNameScope},
	(object)cro);
pro_44.Add(typeof(Microsoft.Maui.Controls.Xaml.IReferenceProvider), (object)pro_45);
pro_44.Add(typeof(Microsoft.Maui.Controls.Xaml.IProvideValueTarget), (object)pro_45);
pro_44.Add(typeof(Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), (object)new Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo)new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2073, 17)));
object cro_61 = ((Microsoft.Maui.Controls.Xaml.IMarkupExtension)pro_38).ProvideValue((global::System.IServiceProvider)pro_44);
pro_39.Dark = (object)cro_61;
// Both text colours are paired here; the label then shows the one matching the current theme and
// changes when the theme changes.
Microsoft.Maui.Controls.AppThemeBinding pro_46 = new global::Microsoft.Maui.Controls.AppThemeBinding {
	Light = cro_35,
	Dark = (object)cro_61
};
pro_40.Value = pro_46;
// This is the setter the style keeps; pro_40 holds the same binding.
Microsoft.Maui.Controls.Setter pro_47 = new global::Microsoft.Maui.Controls.Setter {
	Property = Microsoft.Maui.Controls.Label.TextColorProperty,
	Value = pro_46
};
pro_41.Setters.Add((global::Microsoft.Maui.Controls.Setter)pro_47);
Microsoft.Maui.Controls.Setter pro_48 = new global::Microsoft.Maui.Controls.Setter {
	Property = Microsoft.Maui.Controls.Label.FontFamilyProperty,
	Value = "InterSemiBold"
};
pro_41.Setters.Add((global::Microsoft.Maui.Controls.Setter)pro_48);
Microsoft.Maui.Controls.Setter pro_49 = new global::Microsoft.Maui.Controls.Setter {
	Property = Microsoft.Maui.Controls.Label.FontSizeProperty,
	Value = 14d
};
pro_41.Setters.Add((global::Microsoft.Maui.Controls.Setter)pro_49);
// One line with tail truncation, as in the accent title style, so either title style can be
// swapped for the other without changing layout.
Microsoft.Maui.Controls.Setter pro_50 = new global::Microsoft.Maui.Controls.Setter {
	Property = Microsoft.Maui.Controls.Label.MaxLinesProperty,
	Value = 1
};
pro_41.Setters.Add((global::Microsoft.Maui.Controls.Setter)pro_50);
Microsoft.Maui.Controls.Setter pro_51 = new global::Microsoft.Maui.Controls.Setter {
	Property = Microsoft.Maui.Controls.Label.LineBreakModeProperty,
	Value = Microsoft.Maui.LineBreakMode.TailTruncation
};
pro_41.Setters.Add((global::Microsoft.Maui.Controls.Setter)pro_51);
// Vertical centring matches the accent title style, keeping the two titles aligned when placed in
// the same row.
Microsoft.Maui.Controls.Setter pro_52 = new global::Microsoft.Maui.Controls.Setter {
	Property = Microsoft.Maui.Controls.View.VerticalOptionsProperty,
	Value = Microsoft.Maui.Controls.LayoutOptions.Center
};
pro_41.Setters.Add((global::Microsoft.Maui.Controls.Setter)pro_52);
return pro_41;
            }
            /// <summary>
            /// Small accent-coloured label: 11 units in the semibold family, with no line limit,
            /// truncation mode or vertical option set, so a caption wraps freely and keeps the
            /// Label defaults for those properties.
            /// </summary>
            internal object CreateAccentCaptionLabelStyle() {
                        Microsoft.Maui.Controls.Xaml.StaticResourceExtension pro_53 = new Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
Microsoft.Maui.Controls.Xaml.StaticResourceExtension pro_54 = new Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension pro_55 = new Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
Microsoft.Maui.Controls.Setter pro_56 = new Microsoft.Maui.Controls.Setter();
Microsoft.Maui.Controls.Style pro_57 = new Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label));
                        Microsoft.Maui.Controls.Internals.INameScope scope_10 = new Microsoft.Maui.Controls.Internals.NameScope();
Microsoft.Maui.Controls.Internals.INameScope scope_33 = new Microsoft.Maui.Controls.Internals.NameScope();
Microsoft.Maui.Controls.Internals.INameScope scope_40 = new Microsoft.Maui.Controls.Internals.NameScope();
Microsoft.Maui.Controls.Internals.INameScope scope_45 = new Microsoft.Maui.Controls.Internals.NameScope();
// The font setters are added before the colour setter. Each setter targets a different property,
// so this order does not change the resulting appearance.
Microsoft.Maui.Controls.Setter pro_58 = new global::Microsoft.Maui.Controls.Setter {
	Property = Microsoft.Maui.Controls.Label.FontFamilyProperty,
	Value = "InterSemiBold"
};
pro_57.Setters.Add((global::Microsoft.Maui.Controls.Setter)pro_58);
Microsoft.Maui.Controls.Setter pro_59 = new global::Microsoft.Maui.Controls.Setter {
	Property = Microsoft.Maui.Controls.Label.FontSizeProperty,
	Value = 11d
};
pro_57.Setters.Add((global::Microsoft.Maui.Controls.Setter)pro_59);
// The colour setter is prepared only now, after the font setters, and then follows the same
// two-lookup pattern as the other styles.
pro_56.Property = Microsoft.Maui.Controls.Label.TextColorProperty;
// Light accent lookup using the same keys as the accent title style, so captions and titles share
// one accent colour in each theme.
pro_53.Key = "LpAccentLight";Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider pro_60 = new Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)cro);
Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider pro_61 = new Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(
	new object[]{(object)pro_55, (object)pro_56, (object)pro_57, (object)__root},
	(object)typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"),
	new global::Microsoft.Maui.Controls.Internals.INameScope[]{scope_10, iNameScope},
	(object)cro);
pro_60.Add(typeof(Microsoft.Maui.Controls.Xaml.IReferenceProvider), (object)pro_61);
pro_60.Add(typeof(Microsoft.Maui.Controls.Xaml.IProvideValueTarget), (object)pro_61);
pro_60.Add(typeof(Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), (object)new Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo)new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2088, 17)));
// Throws if LpAccentLight is unreachable, after the two font setters have already been added to
// this new style.
object cro_74 = ((Microsoft.Maui.Controls.Xaml.IMarkupExtension)pro_53).ProvideValue((global::System.IServiceProvider)pro_60);
pro_55.Light = cro_74;
// Dark accent lookup with the same parent chain; it differs only in key and target property.
pro_54.Key = "LpAccentDark";Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider pro_62 = new Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)cro);
Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider pro_63 = new Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(
	new object[]{(object)pro_55, (object)pro_56, (object)pro_57, (object)__root},
	(object)typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"),
	new global::Microsoft.Maui.Controls.Internals.INameScope[]{scope_10, iNameScope},
	(object)cro);
pro_62.Add(typeof(Microsoft.Maui.Controls.Xaml.IReferenceProvider), (object)pro_63);
pro_62.Add(typeof(Microsoft.Maui.Controls.Xaml.IProvideValueTarget), (object)pro_63);
pro_62.Add(typeof(Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), (object)new Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo)new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2088, 17)));
object cro_65 = ((Microsoft.Maui.Controls.Xaml.IMarkupExtension)pro_54).ProvideValue((global::System.IServiceProvider)pro_62);
pro_55.Dark = (object)cro_65;
// Theme-switching binding for the caption colour, built from the two resolved accent values.
Microsoft.Maui.Controls.AppThemeBinding pro_64 = new global::Microsoft.Maui.Controls.AppThemeBinding {
	Light = cro_74,
	Dark = (object)cro_65
};
pro_56.Value = pro_64;
// The added setter shares its binding instance with pro_56.
Microsoft.Maui.Controls.Setter pro_65 = new global::Microsoft.Maui.Controls.Setter {
	Property = Microsoft.Maui.Controls.Label.TextColorProperty,
	Value = pro_64
};
pro_57.Setters.Add((global::Microsoft.Maui.Controls.Setter)pro_65);
return pro_57;
            }
            /// <summary>
            /// Body text style: regular weight at 14 units in the text colours, allowed up to two
            /// lines before the end is cut. For example, text that would need three lines shows
            /// two, with the second ending in an ellipsis.
            /// </summary>
            internal object CreateBodyLabelStyle() {
                        Microsoft.Maui.Controls.Xaml.StaticResourceExtension pro_66 = new Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
Microsoft.Maui.Controls.Xaml.StaticResourceExtension pro_67 = new Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension pro_68 = new Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
Microsoft.Maui.Controls.Setter pro_69 = new Microsoft.Maui.Controls.Setter();
Microsoft.Maui.Controls.Style pro_70 = new Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label));
                        Microsoft.Maui.Controls.Internals.INameScope scope_11 = new Microsoft.Maui.Controls.Internals.NameScope();
Microsoft.Maui.Controls.Internals.INameScope scope_34 = new Microsoft.Maui.Controls.Internals.NameScope();
Microsoft.Maui.Controls.Internals.INameScope scope_41 = new Microsoft.Maui.Controls.Internals.NameScope();
Microsoft.Maui.Controls.Internals.INameScope scope_46 = new Microsoft.Maui.Controls.Internals.NameScope();
// Colour setter and lookups repeat the title pattern with LpTextLight and LpTextDark, so body text
// and plain titles share a colour in each theme.
pro_69.Property = Microsoft.Maui.Controls.Label.TextColorProperty;
pro_66.Key = "LpTextLight";Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider pro_71 = new Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)cro);
Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider pro_72 = new Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(
	new object[]{(object)pro_68, (object)pro_69, (object)pro_70, (object)__root},
	(object)typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"),
	new global::Microsoft.Maui.Controls.Internals.INameScope[]{scope_11, iNameScope},
	(object)cro);
pro_71.Add(typeof(Microsoft.Maui.Controls.Xaml.IReferenceProvider), (object)pro_72);
pro_71.Add(typeof(Microsoft.Maui.Controls.Xaml.IProvideValueTarget), (object)pro_72);
pro_71.Add(typeof(Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), (object)new Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo)new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2093, 17)));
// Resolved light text colour; a missing key throws here before any setter is added to the style.
object cro_84 = ((Microsoft.Maui.Controls.Xaml.IMarkupExtension)pro_66).ProvideValue((global::System.IServiceProvider)pro_71);
pro_68.Light = cro_84;
pro_67.Key = "LpTextDark";Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider pro_73 = new Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)cro);
Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider pro_74 = new Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(
	new object[]{(object)pro_68, (object)pro_69, (object)pro_70, (object)__root},
	(object)typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"),
	new global::Microsoft.Maui.Controls.Internals.INameScope[]{scope_11, iNameScope},
	(object)cro);
pro_73.Add(typeof(Microsoft.Maui.Controls.Xaml.IReferenceProvider), (object)pro_74);
pro_73.Add(typeof(Microsoft.Maui.Controls.Xaml.IProvideValueTarget), (object)pro_74);
pro_73.Add(typeof(Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), (object)new Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo)new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2093, 17)));
// Resolved dark text colour, used with the light one in the binding below.
object cro_85 = ((Microsoft.Maui.Controls.Xaml.IMarkupExtension)pro_67).ProvideValue((global::System.IServiceProvider)pro_73);
pro_68.Dark = (object)cro_85;
// The binding switches the body colour with the theme without rebuilding the style.
Microsoft.Maui.Controls.AppThemeBinding pro_75 = new global::Microsoft.Maui.Controls.AppThemeBinding {
	Light = cro_84,
	Dark = (object)cro_85
};
pro_69.Value = pro_75;
Microsoft.Maui.Controls.Setter pro_76 = new global::Microsoft.Maui.Controls.Setter {
	Property = Microsoft.Maui.Controls.Label.TextColorProperty,
	Value = pro_75
};
pro_70.Setters.Add((global::Microsoft.Maui.Controls.Setter)pro_76);
// The regular family alias sets body text apart from the semibold titles at the same 14-unit size.
Microsoft.Maui.Controls.Setter pro_77 = new global::Microsoft.Maui.Controls.Setter {
	Property = Microsoft.Maui.Controls.Label.FontFamilyProperty,
	Value = "InterRegular"
};
pro_70.Setters.Add((global::Microsoft.Maui.Controls.Setter)pro_77);
Microsoft.Maui.Controls.Setter pro_78 = new global::Microsoft.Maui.Controls.Setter {
	Property = Microsoft.Maui.Controls.Label.FontSizeProperty,
	Value = 14d
};
pro_70.Setters.Add((global::Microsoft.Maui.Controls.Setter)pro_78);
// MaxLines 2 instead of the titles' 1 lets body text wrap once before truncation applies.
Microsoft.Maui.Controls.Setter pro_79 = new global::Microsoft.Maui.Controls.Setter {
	Property = Microsoft.Maui.Controls.Label.MaxLinesProperty,
	Value = 2
};
pro_70.Setters.Add((global::Microsoft.Maui.Controls.Setter)pro_79);
// TailTruncation cuts text that overflows the two allowed lines at its end.
Microsoft.Maui.Controls.Setter pro_80 = new global::Microsoft.Maui.Controls.Setter {
	Property = Microsoft.Maui.Controls.Label.LineBreakModeProperty,
	Value = Microsoft.Maui.LineBreakMode.TailTruncation
};
pro_70.Setters.Add((global::Microsoft.Maui.Controls.Setter)pro_80);
// Returns the finished Label style as object, the same way every other factory here returns its
// style.
return pro_70;
            }
        }
    }
}
