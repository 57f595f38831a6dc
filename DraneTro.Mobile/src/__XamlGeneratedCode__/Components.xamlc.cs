/*
 * Builds two theme-aware styles for a ResourceDictionary: cuz returns a Label style, and cvb
 * returns a Button style with Normal, Pressed and Disabled visual states. Every colour setter
 * follows one pattern. Two StaticResourceExtension lookups, one for a light-theme key and one for
 * a dark-theme key, are resolved through a service provider whose parent chain runs from the
 * innermost object out to __root. The two results are then wrapped in an AppThemeBinding that the
 * setter carries. Both methods read the enclosing fields cro, iNameScope and __root, and each call
 * builds and returns a new Style.
 */
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Controls;

namespace __XamlGeneratedCode__
{
    using Microsoft.Maui;
    using Microsoft.Maui.Controls;
    using Microsoft.Maui.Controls.Xaml;
    using Microsoft.Maui.Controls.Xaml.Diagnostics;
    using Microsoft.Maui.Graphics;
    
    public partial class __Type50D2D500E00ADA5C : global::Microsoft.Maui.Controls.ResourceDictionary
    {
        private sealed partial class ab
        {
            /// <summary>
            /// Returns a Label style with a theme-dependent text colour, semibold Inter text at
            /// size 22, a requested height of 28 and horizontal centring. The colour resources are
            /// looked up once, here, so editing LpTextLight or LpTextDark in a dictionary
            /// afterwards does not change a style that is already built.
            /// </summary>
            internal object cuz()
            {
				// The first two extensions resolve the light and dark text colours. The
				// AppThemeBindingExtension and Setter5 that follow serve as the nearest objects in
				// the lookup's parent chain.
				var __valueconverter2 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
				var __valueconverter3 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
				var __valueconverter4 = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
				var Setter5 = new global::Microsoft.Maui.Controls.Setter();
				var Style6 = new global::Microsoft.Maui.Controls.Style(typeof (global::Microsoft.Maui.Controls.Label));
				// A local name scope for the lookups, searched before the shared iNameScope.
				global::Microsoft.Maui.Controls.Internals.INameScope NameScope69 = new global::Microsoft.Maui.Controls.Internals.NameScope();
				Setter5.Property = global::Microsoft.Maui.Controls.Label.TextColorProperty;
				// The key must exist in a dictionary reachable from the parent chain or in
				// application resources, or ProvideValue below throws instead of returning null.
				__valueconverter2.Key = ("LpTextLight");
				global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider provider72 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
				// The parent array is ordered innermost first (extension, setter, style, __root),
				// and resource lookup walks it in that order. Light names the extension property
				// being filled, which is what IProvideValueTarget reports as the target property.
				global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider pvtp3 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object [] {__valueconverter4, Setter5, Style6, __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {NameScope69, iNameScope}, cro);
				provider72.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), pvtp3);
				provider72.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), pvtp3);
				// Records the markup position of this element, so a failed lookup can report where
				// it happened.
				provider72.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1126, 17)));
				// Resolves the light-theme colour now, at style construction time, not each time
				// the style is applied.
				var __value2 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)__valueconverter2).ProvideValue(provider72);
				__valueconverter4.Light = __value2;
				__valueconverter3.Key = ("LpTextDark");
				global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider provider73 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
				// Same setup as the light lookup, but the target property is Dark and the key is
				// LpTextDark.
				global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider pvtp4 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object [] {__valueconverter4, Setter5, Style6, __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {NameScope69, iNameScope}, cro);
				provider73.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), pvtp4);
				provider73.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), pvtp4);
				provider73.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1126, 17)));
				var __value3 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)__valueconverter3).ProvideValue(provider73);
				__valueconverter4.Dark = __value3;
				global::Microsoft.Maui.Controls.AppThemeBinding AppThemeBinding7;
				// The binding holds both resolved values and switches between them when the app
				// theme changes. For example, with the dark theme active, a label using this style
				// shows the LpTextDark colour.
				AppThemeBinding7 = new global::Microsoft.Maui.Controls.AppThemeBinding { Light = __value2, Dark = __value3 };
				Setter5.Value = AppThemeBinding7;
				global::Microsoft.Maui.Controls.Setter Setter8;
				// This setter is the one added to the style, and it reuses the same
				// AppThemeBinding instance as Setter5.
				Setter8 = new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.Label.TextColorProperty, Value = AppThemeBinding7 };
				Style6.Setters.Add(Setter8);
				global::Microsoft.Maui.Controls.Setter Setter9;
				// The font family is a plain string, so it must match an alias registered with the
				// app's font configuration to take effect.
				Setter9 = new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.Label.FontFamilyProperty, Value = "InterSemiBold" };
				Style6.Setters.Add(Setter9);
				global::Microsoft.Maui.Controls.Setter Setter10;
				// Label.FontSize is a double, so the literal is 22.0, not an int.
				Setter10 = new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.Label.FontSizeProperty, Value = 22.0 };
				Style6.Setters.Add(Setter10);
				global::Microsoft.Maui.Controls.Setter Setter11;
				// HeightRequest is 28 for text sized 22, leaving six units above the font size for
				// line spacing.
				Setter11 = new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.VisualElement.HeightRequestProperty, Value = 28.0 };
				Style6.Setters.Add(Setter11);
				global::Microsoft.Maui.Controls.Setter Setter12;
				// Centres the label inside its parent's width instead of stretching it.
				Setter12 = new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.View.HorizontalOptionsProperty, Value = global::Microsoft.Maui.Controls.LayoutOptions.Center };
				Style6.Setters.Add(Setter12);
				// The setters are applied in the order they were added, but each targets a
				// different property, so the order has no effect on the result.
				return Style6;
            }
            /// <summary>
            /// Returns a Button style. Its background and text colours depend on the theme, and it
            /// sets font, size 20, corner radius 12, no border, a requested height of 62 and zero
            /// padding. A CommonStates group restyles the button while it is pressed and fades it
            /// while it is disabled.
            /// </summary>
            internal object cvb()
            {
				// All extensions, setters, states, the state group and the group list are created
				// up front. Later provider calls can then list them as parents before they are
				// filled in or linked together.
				var __valueconverter5 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
				var __valueconverter6 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
				var __valueconverter7 = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
				var Setter13 = new global::Microsoft.Maui.Controls.Setter();
				var __valueconverter16 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
				var __valueconverter17 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
				var __valueconverter18 = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
				var Setter19 = new global::Microsoft.Maui.Controls.Setter();
				var VisualState20 = new global::Microsoft.Maui.Controls.VisualState();
				var __valueconverter21 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
				var __valueconverter22 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
				var __valueconverter23 = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
				var Setter24 = new global::Microsoft.Maui.Controls.Setter();
				var __valueconverter27 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
				var __valueconverter28 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
				var __valueconverter29 = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
				var Setter30 = new global::Microsoft.Maui.Controls.Setter();
				var VisualState31 = new global::Microsoft.Maui.Controls.VisualState();
				var VisualState32 = new global::Microsoft.Maui.Controls.VisualState();
				var VisualStateGroup33 = new global::Microsoft.Maui.Controls.VisualStateGroup();
				var VisualStateGroupList34 = new global::Microsoft.Maui.Controls.VisualStateGroupList();
				var Setter35 = new global::Microsoft.Maui.Controls.Setter();
				var Style36 = new global::Microsoft.Maui.Controls.Style(typeof (global::Microsoft.Maui.Controls.Button));
				// NameScope74 and NameScope78 serve the base background and text lookups.
				// nameScope37 serves the lookups nested inside the visual states.
				global::Microsoft.Maui.Controls.Internals.INameScope NameScope74 = new global::Microsoft.Maui.Controls.Internals.NameScope();
				global::Microsoft.Maui.Controls.Internals.INameScope NameScope78 = new global::Microsoft.Maui.Controls.Internals.NameScope();
				// The group and state names are registered in nameScope37, so references made from
				// within the visual-state subtree can find these objects by name. The Name
				// properties themselves are set later and separately.
				global::Microsoft.Maui.Controls.Internals.INameScope nameScope37 = new global::Microsoft.Maui.Controls.Internals.NameScope();
				nameScope37.RegisterName("CommonStates", VisualStateGroup33);
				nameScope37.RegisterName("Normal", VisualState20);
				nameScope37.RegisterName("Pressed", VisualState31);
				nameScope37.RegisterName("Disabled", VisualState32);
				// Base background: LpBgCardLight or LpBgCardDark, depending on theme. It is
				// resolved the same way as the Label text colour, with Style36 in place of the
				// Label style.
				Setter13.Property = global::Microsoft.Maui.Controls.VisualElement.BackgroundColorProperty;
				__valueconverter5.Key = ("LpBgCardLight");
				global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider provider74 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
				// The parent chain here is short (extension, setter, style, root) because this
				// setter sits directly on the style, not inside a visual state.
				global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider pvtp5 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object [] {__valueconverter7, Setter13, Style36, __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {NameScope74, iNameScope}, cro);
				provider74.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), pvtp5);
				provider74.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), pvtp5);
				provider74.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1154, 17)));
				var __value4 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)__valueconverter5).ProvideValue(provider74);
				__valueconverter7.Light = __value4;
				__valueconverter6.Key = ("LpBgCardDark");
				global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider provider75 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
				global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider pvtp6 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object [] {__valueconverter7, Setter13, Style36, __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {NameScope74, iNameScope}, cro);
				provider75.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), pvtp6);
				provider75.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), pvtp6);
				provider75.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1154, 17)));
				var __value5 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)__valueconverter6).ProvideValue(provider75);
				__valueconverter7.Dark = __value5;
				global::Microsoft.Maui.Controls.AppThemeBinding AppThemeBinding38;
				// This is the background shown in the Normal state. The Pressed state overrides it
				// with the accent colour.
				AppThemeBinding38 = new global::Microsoft.Maui.Controls.AppThemeBinding { Light = __value4, Dark = __value5 };
				Setter13.Value = AppThemeBinding38;
				global::Microsoft.Maui.Controls.Setter Setter39;
				Setter39 = new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.VisualElement.BackgroundColorProperty, Value = AppThemeBinding38 };
				Style36.Setters.Add(Setter39);
				// Base text colour reuses the same LpTextLight and LpTextDark keys as the Label
				// style, so labels and buttons share one text palette.
				Setter19.Property = global::Microsoft.Maui.Controls.Button.TextColorProperty;
				__valueconverter16.Key = ("LpTextLight");
				global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider provider76 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
				global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider pvtp7 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object [] {__valueconverter18, Setter19, Style36, __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {NameScope78, iNameScope}, cro);
				provider76.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), pvtp7);
				provider76.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), pvtp7);
				provider76.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1156, 17)));
				var __value6 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)__valueconverter16).ProvideValue(provider76);
				__valueconverter18.Light = __value6;
				__valueconverter17.Key = ("LpTextDark");
				global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider provider77 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
				global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider pvtp8 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object [] {__valueconverter18, Setter19, Style36, __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {NameScope78, iNameScope}, cro);
				provider77.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), pvtp8);
				provider77.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), pvtp8);
				provider77.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1156, 17)));
				var __value7 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)__valueconverter17).ProvideValue(provider77);
				__valueconverter18.Dark = __value7;
				global::Microsoft.Maui.Controls.AppThemeBinding AppThemeBinding40;
				AppThemeBinding40 = new global::Microsoft.Maui.Controls.AppThemeBinding { Light = __value6, Dark = __value7 };
				Setter19.Value = AppThemeBinding40;
				global::Microsoft.Maui.Controls.Setter Setter41;
				Setter41 = new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.Button.TextColorProperty, Value = AppThemeBinding40 };
				Style36.Setters.Add(Setter41);
				global::Microsoft.Maui.Controls.Setter Setter42;
				// Same font alias as the Label style. The size is 20, a little smaller than the
				// label's 22.
				Setter42 = new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.Button.FontFamilyProperty, Value = "InterSemiBold" };
				Style36.Setters.Add(Setter42);
				global::Microsoft.Maui.Controls.Setter Setter43;
				Setter43 = new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.Button.FontSizeProperty, Value = 20.0 };
				Style36.Setters.Add(Setter43);
				global::Microsoft.Maui.Controls.Setter Setter44;
				// Button.CornerRadius is an int property, so this value is the int 12. The
				// neighbouring size, border and height values are doubles because those properties
				// are doubles.
				Setter44 = new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.Button.CornerRadiusProperty, Value = 12 };
				Style36.Setters.Add(Setter44);
				global::Microsoft.Maui.Controls.Setter Setter45;
				// A border width of 0.0 means no outline is drawn, whatever the border colour.
				Setter45 = new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.Button.BorderWidthProperty, Value = 0.0 };
				Style36.Setters.Add(Setter45);
				global::Microsoft.Maui.Controls.Setter Setter46;
				// A requested height of 62 with zero padding means the text's vertical placement
				// inside the button comes from the control itself, not from padding.
				Setter46 = new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.VisualElement.HeightRequestProperty, Value = 62.0 };
				Style36.Setters.Add(Setter46);
				global::Microsoft.Maui.Controls.Setter Setter47;
				// Thickness(0.0) sets all four sides to zero.
				Setter47 = new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.Button.PaddingProperty, Value = new global::Microsoft.Maui.Thickness(0.0) };
				Style36.Setters.Add(Setter47);
				// The visual states are delivered through a Setter on
				// VisualStateManager.VisualStateGroupsProperty. Every button using this style
				// therefore receives the group list held by this style.
				Setter35.Property = global::Microsoft.Maui.Controls.VisualStateManager.VisualStateGroupsProperty;
				// The group name must be CommonStates and the state names Normal, Pressed and
				// Disabled, because these are the names the visual state manager switches between.
				VisualStateGroup33.Name = ("CommonStates");
				VisualState20.Name = ("Normal");
				// Normal has no setters. When the button leaves Pressed or Disabled, those states'
				// setters are removed and the base style values above show again.
				VisualStateGroup33.States.Add(VisualState20);
				VisualState31.Name = ("Pressed");
				// Pressed background: LpAccentLight or LpAccentDark, depending on theme.
				Setter24.Property = global::Microsoft.Maui.Controls.VisualElement.BackgroundColorProperty;
				__valueconverter21.Key = ("LpAccentLight");
				global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider provider78 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
				// The parent chain for lookups inside a state is longer. It runs from the
				// extension and its setter through the Pressed state, the group, the group list,
				// the VisualStateGroups setter and the style, out to __root. The name scopes start
				// with nameScope37.
				global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider pvtp9 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object [] {__valueconverter23, Setter24, VisualState31, VisualStateGroup33, VisualStateGroupList34, Setter35, Style36, __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {nameScope37, iNameScope}, cro);
				provider78.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), pvtp9);
				provider78.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), pvtp9);
				provider78.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1170, 37)));
				// A missing accent key makes ProvideValue throw here, so building the whole Button
				// style fails, not just the pressed look.
				var __value8 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)__valueconverter21).ProvideValue(provider78);
				__valueconverter23.Light = __value8;
				__valueconverter22.Key = ("LpAccentDark");
				global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider provider79 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
				global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider pvtp10 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object [] {__valueconverter23, Setter24, VisualState31, VisualStateGroup33, VisualStateGroupList34, Setter35, Style36, __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {nameScope37, iNameScope}, cro);
				provider79.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), pvtp10);
				provider79.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), pvtp10);
				provider79.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1170, 37)));
				var __value9 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)__valueconverter22).ProvideValue(provider79);
				__valueconverter23.Dark = __value9;
				global::Microsoft.Maui.Controls.AppThemeBinding AppThemeBinding48;
				// While pressed in the light theme the background is LpAccentLight, and in the
				// dark theme it is LpAccentDark. Both values are fixed at this point.
				AppThemeBinding48 = new global::Microsoft.Maui.Controls.AppThemeBinding { Light = __value8, Dark = __value9 };
				Setter24.Value = AppThemeBinding48;
				global::Microsoft.Maui.Controls.Setter Setter49;
				Setter49 = new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.VisualElement.BackgroundColorProperty, Value = AppThemeBinding48 };
				VisualState31.Setters.Add(Setter49);
				// Pressed text colour switches to the OnAccentText pair so the text stays readable
				// on the accent background.
				Setter30.Property = global::Microsoft.Maui.Controls.Button.TextColorProperty;
				__valueconverter27.Key = ("OnAccentTextLight");
				global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider provider80 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
				global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider pvtp11 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object [] {__valueconverter29, Setter30, VisualState31, VisualStateGroup33, VisualStateGroupList34, Setter35, Style36, __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {nameScope37, iNameScope}, cro);
				provider80.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), pvtp11);
				provider80.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), pvtp11);
				provider80.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1171, 58)));
				var __value10 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)__valueconverter27).ProvideValue(provider80);
				__valueconverter29.Light = __value10;
				__valueconverter28.Key = ("OnAccentTextDark");
				global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider provider81 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
				global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider pvtp12 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object [] {__valueconverter29, Setter30, VisualState31, VisualStateGroup33, VisualStateGroupList34, Setter35, Style36, __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {nameScope37, iNameScope}, cro);
				provider81.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), pvtp12);
				provider81.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), pvtp12);
				provider81.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(1171, 58)));
				var __value11 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)__valueconverter28).ProvideValue(provider81);
				__valueconverter29.Dark = __value11;
				global::Microsoft.Maui.Controls.AppThemeBinding AppThemeBinding50;
				// Paired with the accent background above. Changing one pair of keys without the
				// other can leave text and background in mismatched colours while pressed.
				AppThemeBinding50 = new global::Microsoft.Maui.Controls.AppThemeBinding { Light = __value10, Dark = __value11 };
				Setter30.Value = AppThemeBinding50;
				global::Microsoft.Maui.Controls.Setter Setter51;
				Setter51 = new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.Button.TextColorProperty, Value = AppThemeBinding50 };
				VisualState31.Setters.Add(Setter51);
				// Pressed is added to the group only after both of its setters are in place.
				VisualStateGroup33.States.Add(VisualState31);
				// Disabled changes only opacity and sets no colour of its own, so the base
				// background and text colours stay, shown at reduced opacity.
				VisualState32.Name = ("Disabled");
				global::Microsoft.Maui.Controls.Setter Setter52;
				// An opacity of 0.4 applies to the whole button, text included. A disabled button
				// is drawn at 40% opacity over whatever lies behind it.
				Setter52 = new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.VisualElement.OpacityProperty, Value = 0.4 };
				VisualState32.Setters.Add(Setter52);
				VisualStateGroup33.States.Add(VisualState32);
				// The group is added to the list after all three states have been added to the
				// group.
				VisualStateGroupList34.Add(VisualStateGroup33);
				Setter35.Value = VisualStateGroupList34;
				global::Microsoft.Maui.Controls.Setter Setter53;
				// This setter, not Setter35, is the one added to the style. Both carry the same
				// VisualStateGroupList instance.
				Setter53 = new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.VisualStateManager.VisualStateGroupsProperty, Value = VisualStateGroupList34 };
				Style36.Setters.Add(Setter53);
				// Returns the style as object. The caller decides how it is stored or applied,
				// since this method does not add it to any dictionary itself.
				return Style36;
            }
        }
    }
}
