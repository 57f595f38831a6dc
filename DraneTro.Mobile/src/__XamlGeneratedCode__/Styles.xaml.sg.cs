/*
 * Builds the styles for a resource dictionary in code. Each method of the two nested classes
 * creates a new Style for one control type, fills its Setters and returns it as object. The
 * methods of ab look up colour keys through StaticResourceExtension and wrap each Light/Dark pair
 * in an AppThemeBinding, so they need the cro, __root and iNameScope fields to be set and those
 * keys to be reachable when they run. The methods of aa use only constant values. Every lookup
 * gets its own XamlServiceProvider, whose target chain runs from the value's owner out to __root;
 * this chain is how each lookup finds the enclosing dictionary.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Devices;
using DraneTro.Mobile;
using DraneTro.Mobile.Controls.TintedImage;
using System;

namespace __XamlGeneratedCode__
{
	public partial class __Type50D2D500E00ADA5C : global::Microsoft.Maui.Controls.ResourceDictionary
	{
		private sealed partial class ab
		{
			/// <summary>
			/// Passed both as the root object of every XamlServiceProvider and as the root argument
			/// of every SimpleValueTargetProvider in this class, so it must be set before crp, crq,
			/// crr or crs runs.
			/// </summary>
			public global::__XamlGeneratedCode__.__Type50D2D500E00ADA5C cro;
			/// <summary>
			/// Added as the outermost entry of each target chain, after the Style, so resource
			/// lookups walking outwards reach this dictionary last.
			/// </summary>
			public global::__XamlGeneratedCode__.__Type50D2D500E00ADA5C __root;
			/// <summary>
			/// Outer name scope in every provider's scope list. It comes after the method's own new
			/// NameScope, so names are searched locally first and then here.
			/// </summary>
			public global::Microsoft.Maui.Controls.Internals.INameScope iNameScope;

			/// <summary>
			/// Creates the ContentPage style with three setters added in this order: safe-area
			/// edges, whether tapping hides the soft keyboard (chosen per platform), and a
			/// background colour that follows the app theme.
			/// </summary>
			internal object crp() {
				// The extension objects start empty. Their platform values or keys are filled in
				// below and must be set before ProvideValue is called on them.
				global::Microsoft.Maui.Controls.Xaml.OnPlatformExtension on_platform_extension6 = new global::Microsoft.Maui.Controls.Xaml.OnPlatformExtension { };
				global::Microsoft.Maui.Controls.Setter setter19 = new global::Microsoft.Maui.Controls.Setter { };
				global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension static_resource_extension97 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension { };
				global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension static_resource_extension98 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension { };
				global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension app_theme_binding_extension10 = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension { };
				global::Microsoft.Maui.Controls.Setter setter20 = new global::Microsoft.Maui.Controls.Setter { };
				global::Microsoft.Maui.Controls.Style style57 = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.ContentPage)) { };
				new global::Microsoft.Maui.Controls.Internals.NameScope();
				new global::Microsoft.Maui.Controls.Internals.NameScope();
				// i_name_scope31 is the inner scope for the OnPlatform lookup and i_name_scope32
				// for the two background lookups. Both start empty.
				global::Microsoft.Maui.Controls.Internals.INameScope i_name_scope31 = new global::Microsoft.Maui.Controls.Internals.NameScope() { };
				global::Microsoft.Maui.Controls.Internals.INameScope i_name_scope32 = new global::Microsoft.Maui.Controls.Internals.NameScope() { };
				// The edges value comes from the invariant string "All" passed through
				// SafeAreaEdgesTypeConverter, which is the same conversion a XAML attribute string
				// goes through.
				global::Microsoft.Maui.Controls.Setter setter21 = new global::Microsoft.Maui.Controls.Setter() {
					Property = global::Microsoft.Maui.Controls.ContentPage.SafeAreaEdgesProperty,
					Value = (global::Microsoft.Maui.SafeAreaEdges)((global::System.ComponentModel.TypeConverter)new global::Microsoft.Maui.Converters.SafeAreaEdgesTypeConverter()).ConvertFromInvariantString("All")
				};
				style57.Setters.Add(setter21);
				// The Property is set before ProvideValue runs. This lets the OnPlatform extension
				// find the target property's type (bool) through the Setter in the target chain
				// and convert its strings to that type.
				setter19.Property = global::Microsoft.Maui.Controls.ContentPage.HideSoftInputOnTappedProperty;
				// Worked case: on iOS the string "True" is chosen and becomes true. On any other
				// platform the Default "False" is used and becomes false.
				on_platform_extension6.iOS = "True";
				on_platform_extension6.Default = "False";
				// Provider for the OnPlatform lookup. Its target chain is setter19, then style57,
				// then __root, and the property being supplied is Setter.Value.
				global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider xaml_service_provider90 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(this.cro);
				global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider simple_value_target_provider90 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{setter19, style57, this.__root}, typeof(global::Microsoft.Maui.Controls.Setter).GetProperty("Value"), new global::Microsoft.Maui.Controls.Internals.INameScope[]{i_name_scope31, this.iNameScope}, this.cro);
				xaml_service_provider90.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), simple_value_target_provider90);
				xaml_service_provider90.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), simple_value_target_provider90);
				// XmlLineInfo holds the source position that is reported if the extension fails.
				xaml_service_provider90.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo)new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(110, 50)));
				global::System.IServiceProvider service_provider90 = xaml_service_provider90;
				// The resolved value goes onto setter19 and is then copied into setter22, which is
				// the setter placed in style57's Setters.
				object value_ref100 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)on_platform_extension6).ProvideValue(service_provider90);
				setter19.Value = value_ref100;
				global::Microsoft.Maui.Controls.Setter setter22 = new global::Microsoft.Maui.Controls.Setter() {
					Property = global::Microsoft.Maui.Controls.ContentPage.HideSoftInputOnTappedProperty,
					Value = value_ref100
				};
				style57.Setters.Add(setter22);
				// Background part: app_theme_binding_extension10 and setter20 head the target
				// chain of both lookups, so the keys resolve as if written inside that setter.
				setter20.Property = global::Microsoft.Maui.Controls.VisualElement.BackgroundColorProperty;
				// LpBgLight must already be reachable from the dictionary chain or the application
				// resources, because StaticResource looks it up at once rather than later.
				static_resource_extension97.Key = "LpBgLight";
				global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider xaml_service_provider91 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(this.cro);
				global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider simple_value_target_provider91 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{app_theme_binding_extension10, setter20, style57, this.__root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[]{i_name_scope32, this.iNameScope}, this.cro);
				xaml_service_provider91.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), simple_value_target_provider91);
				xaml_service_provider91.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), simple_value_target_provider91);
				xaml_service_provider91.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo)new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(112, 17)));
				global::System.IServiceProvider service_provider91 = xaml_service_provider91;
				// The result is kept in value_ref102 and used twice: on the extension's Light and
				// on the AppThemeBinding built below.
				object value_ref102 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)static_resource_extension97).ProvideValue(service_provider91);
				app_theme_binding_extension10.Light = value_ref102;
				// The Dark lookup mirrors the Light one. Only the key and the target property name
				// (Dark) differ, and it shares i_name_scope32.
				static_resource_extension98.Key = "LpBgDark";
				global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider xaml_service_provider92 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(this.cro);
				global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider simple_value_target_provider92 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{app_theme_binding_extension10, setter20, style57, this.__root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[]{i_name_scope32, this.iNameScope}, this.cro);
				xaml_service_provider92.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), simple_value_target_provider92);
				xaml_service_provider92.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), simple_value_target_provider92);
				xaml_service_provider92.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo)new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(112, 17)));
				global::System.IServiceProvider service_provider92 = xaml_service_provider92;
				object value_ref104 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)static_resource_extension98).ProvideValue(service_provider92);
				app_theme_binding_extension10.Dark = value_ref104;
				// The AppThemeBinding holds both resolved colours and applies the one that matches
				// the current app theme, switching when the theme changes. For example, in dark
				// mode the page background takes the LpBgDark value.
				global::Microsoft.Maui.Controls.AppThemeBinding app_theme_binding3 = new global::Microsoft.Maui.Controls.AppThemeBinding {
					Light = value_ref102,
					Dark = value_ref104
				};
				setter20.Value = app_theme_binding3;
				global::Microsoft.Maui.Controls.Setter setter23 = new global::Microsoft.Maui.Controls.Setter() {
					Property = global::Microsoft.Maui.Controls.VisualElement.BackgroundColorProperty,
					Value = app_theme_binding3
				};
				// This is the third and last setter added. No two setters in this style target the
				// same property, so the order does not change the result.
				style57.Setters.Add(setter23);
				// The caller gets the Style typed as object.
				return style57;
			}
			/// <summary>
			/// Creates a Grid style with a fixed 56-unit height request and a background colour
			/// from LpBgCard2Light or LpBgCard2Dark. It uses the same two-lookup pattern as crp.
			/// </summary>
			internal object crq() {
				global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension static_resource_extension99 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension { };
				global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension static_resource_extension100 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension { };
				global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension app_theme_binding_extension11 = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension { };
				global::Microsoft.Maui.Controls.Setter setter24 = new global::Microsoft.Maui.Controls.Setter { };
				global::Microsoft.Maui.Controls.Style style58 = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Grid)) { };
				new global::Microsoft.Maui.Controls.Internals.NameScope();
				new global::Microsoft.Maui.Controls.Internals.NameScope();
				global::Microsoft.Maui.Controls.Internals.INameScope i_name_scope33 = new global::Microsoft.Maui.Controls.Internals.NameScope() { };
				// Height is set first. Order only matters when two setters share a property, and
				// none do here.
				global::Microsoft.Maui.Controls.Setter setter25 = new global::Microsoft.Maui.Controls.Setter {
					Property = global::Microsoft.Maui.Controls.VisualElement.HeightRequestProperty,
					Value = 56.0
				};
				style58.Setters.Add(setter25);
				// setter24 is assigned its property before the lookups because it is part of their
				// target chain.
				setter24.Property = global::Microsoft.Maui.Controls.VisualElement.BackgroundColorProperty;
				// Light key for the card background. The chain is app_theme_binding_extension11,
				// then setter24, then style58, then __root.
				static_resource_extension99.Key = "LpBgCard2Light";
				global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider xaml_service_provider93 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(this.cro);
				global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider simple_value_target_provider93 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{app_theme_binding_extension11, setter24, style58, this.__root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[]{i_name_scope33, this.iNameScope}, this.cro);
				xaml_service_provider93.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), simple_value_target_provider93);
				xaml_service_provider93.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), simple_value_target_provider93);
				xaml_service_provider93.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo)new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(119, 17)));
				global::System.IServiceProvider service_provider93 = xaml_service_provider93;
				object value_ref106 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)static_resource_extension99).ProvideValue(service_provider93);
				app_theme_binding_extension11.Light = value_ref106;
				// Dark counterpart. Both lookups share i_name_scope33 as their inner scope.
				static_resource_extension100.Key = "LpBgCard2Dark";
				global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider xaml_service_provider94 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(this.cro);
				global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider simple_value_target_provider94 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{app_theme_binding_extension11, setter24, style58, this.__root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[]{i_name_scope33, this.iNameScope}, this.cro);
				xaml_service_provider94.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), simple_value_target_provider94);
				xaml_service_provider94.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), simple_value_target_provider94);
				xaml_service_provider94.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo)new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(119, 17)));
				global::System.IServiceProvider service_provider94 = xaml_service_provider94;
				object value_ref109 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)static_resource_extension100).ProvideValue(service_provider94);
				app_theme_binding_extension11.Dark = value_ref109;
				// The theme binding is built from the two resolved values and placed on setter26,
				// the setter added to style58.
				global::Microsoft.Maui.Controls.AppThemeBinding app_theme_binding4 = new global::Microsoft.Maui.Controls.AppThemeBinding {
					Light = value_ref106,
					Dark = value_ref109
				};
				setter24.Value = app_theme_binding4;
				global::Microsoft.Maui.Controls.Setter setter26 = new global::Microsoft.Maui.Controls.Setter {
					Property = global::Microsoft.Maui.Controls.VisualElement.BackgroundColorProperty,
					Value = app_theme_binding4
				};
				style58.Setters.Add(setter26);
				return style58;
			}
			internal object crr() {
				global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension static_resource_extension101 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension { };
				global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension static_resource_extension102 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension { };
				global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension app_theme_binding_extension12 = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension { };
				global::Microsoft.Maui.Controls.Setter setter27 = new global::Microsoft.Maui.Controls.Setter { };
				global::Microsoft.Maui.Controls.Style style59 = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.BoxView)) { };
				new global::Microsoft.Maui.Controls.Internals.NameScope();
				new global::Microsoft.Maui.Controls.Internals.NameScope();
				new global::Microsoft.Maui.Controls.Internals.NameScope();
				global::Microsoft.Maui.Controls.Internals.INameScope i_name_scope34 = new global::Microsoft.Maui.Controls.Internals.NameScope() { };
				global::Microsoft.Maui.Controls.Setter setter28 = new global::Microsoft.Maui.Controls.Setter {
					Property = global::Microsoft.Maui.Controls.VisualElement.HeightRequestProperty,
					Value = 1.0
				};
				style59.Setters.Add(setter28);
				// VerticalOptions End keeps the line at the bottom edge when its slot is taller
				// than its height request. In a slot 56 units tall, the line fills only the last
				// unit.
				global::Microsoft.Maui.Controls.Setter setter29 = new global::Microsoft.Maui.Controls.Setter {
					Property = global::Microsoft.Maui.Controls.View.VerticalOptionsProperty,
					Value = global::Microsoft.Maui.Controls.LayoutOptions.End
				};
				style59.Setters.Add(setter29);
				// The theme colour goes to ColorProperty rather than BackgroundColor, so it is the
				// BoxView's filled area that changes colour.
				setter27.Property = global::Microsoft.Maui.Controls.BoxView.ColorProperty;
				// The border colour keys are resolved right away through the chain
				// app_theme_binding_extension12, then setter27, then style59, then __root.
				static_resource_extension101.Key = "LpBorderLight";
				global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider xaml_service_provider95 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(this.cro);
				global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider simple_value_target_provider95 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{app_theme_binding_extension12, setter27, style59, this.__root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[]{i_name_scope34, this.iNameScope}, this.cro);
				xaml_service_provider95.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), simple_value_target_provider95);
				xaml_service_provider95.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), simple_value_target_provider95);
				xaml_service_provider95.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo)new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(133, 17)));
				global::System.IServiceProvider service_provider95 = xaml_service_provider95;
				object value_ref111 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)static_resource_extension101).ProvideValue(service_provider95);
				app_theme_binding_extension12.Light = value_ref111;
				// Dark key lookup. Apart from the key and the Dark property name, it is the same
				// as the Light one above.
				static_resource_extension102.Key = "LpBorderDark";
				global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider xaml_service_provider96 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(this.cro);
				global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider simple_value_target_provider96 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{app_theme_binding_extension12, setter27, style59, this.__root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[]{i_name_scope34, this.iNameScope}, this.cro);
				xaml_service_provider96.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), simple_value_target_provider96);
				xaml_service_provider96.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), simple_value_target_provider96);
				xaml_service_provider96.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo)new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(133, 17)));
				global::System.IServiceProvider service_provider96 = xaml_service_provider96;
				object value_ref114 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)static_resource_extension102).ProvideValue(service_provider96);
				app_theme_binding_extension12.Dark = value_ref114;
				// Pairs the two border colours. The BoxView colour then follows the app theme
				// while the style is applied.
				global::Microsoft.Maui.Controls.AppThemeBinding app_theme_binding5 = new global::Microsoft.Maui.Controls.AppThemeBinding {
					Light = value_ref111,
					Dark = value_ref114
				};
				setter27.Value = app_theme_binding5;
				global::Microsoft.Maui.Controls.Setter setter30 = new global::Microsoft.Maui.Controls.Setter {
					Property = global::Microsoft.Maui.Controls.BoxView.ColorProperty,
					Value = app_theme_binding5
				};
				style59.Setters.Add(setter30);
				return style59;
			}
			/// <summary>
			/// Creates a BoxView style with rounded corners and a theme-dependent Color from
			/// LpAccentLight or LpAccentDark. Unlike crr, it sets no size or alignment, so each
			/// BoxView decides those itself.
			/// </summary>
			internal object crs() {
				global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension static_resource_extension103 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension { };
				global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension static_resource_extension104 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension { };
				global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension app_theme_binding_extension13 = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension { };
				global::Microsoft.Maui.Controls.Setter setter31 = new global::Microsoft.Maui.Controls.Setter { };
				global::Microsoft.Maui.Controls.Style style60 = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.BoxView)) { };
				new global::Microsoft.Maui.Controls.Internals.NameScope();
				new global::Microsoft.Maui.Controls.Internals.NameScope();
				global::Microsoft.Maui.Controls.Internals.INameScope i_name_scope35 = new global::Microsoft.Maui.Controls.Internals.NameScope() { };
				global::Microsoft.Maui.Controls.Setter setter32 = new global::Microsoft.Maui.Controls.Setter {
					// CornerRadius(2.0) gives all four corners the same 2-unit radius.
					Property = global::Microsoft.Maui.Controls.BoxView.CornerRadiusProperty,
					Value = new global::Microsoft.Maui.CornerRadius(2.0)
				};
				style60.Setters.Add(setter32);
				// The target property is assigned before the lookups, since setter31 is part of
				// their target chain.
				setter31.Property = global::Microsoft.Maui.Controls.BoxView.ColorProperty;
				// The accent keys must already be reachable when this method runs, as with every
				// StaticResource lookup in this class.
				static_resource_extension103.Key = "LpAccentLight";
				global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider xaml_service_provider97 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(this.cro);
				global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider simple_value_target_provider97 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{app_theme_binding_extension13, setter31, style60, this.__root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[]{i_name_scope35, this.iNameScope}, this.cro);
				xaml_service_provider97.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), simple_value_target_provider97);
				xaml_service_provider97.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), simple_value_target_provider97);
				xaml_service_provider97.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo)new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(140, 17)));
				global::System.IServiceProvider service_provider97 = xaml_service_provider97;
				object value_ref116 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)static_resource_extension103).ProvideValue(service_provider97);
				app_theme_binding_extension13.Light = value_ref116;
				// Dark accent lookup, sharing i_name_scope35 with the Light one.
				static_resource_extension104.Key = "LpAccentDark";
				global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider xaml_service_provider98 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(this.cro);
				global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider simple_value_target_provider98 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[]{app_theme_binding_extension13, setter31, style60, this.__root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[]{i_name_scope35, this.iNameScope}, this.cro);
				xaml_service_provider98.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), simple_value_target_provider98);
				xaml_service_provider98.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), simple_value_target_provider98);
				xaml_service_provider98.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo)new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(140, 17)));
				global::System.IServiceProvider service_provider98 = xaml_service_provider98;
				object value_ref119 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)static_resource_extension104).ProvideValue(service_provider98);
				app_theme_binding_extension13.Dark = value_ref119;
				// The accent colour pair becomes the value of setter33, the setter added last to
				// style60.
				global::Microsoft.Maui.Controls.AppThemeBinding app_theme_binding6 = new global::Microsoft.Maui.Controls.AppThemeBinding {
					Light = value_ref116,
					Dark = value_ref119
				};
				setter31.Value = app_theme_binding6;
				global::Microsoft.Maui.Controls.Setter setter33 = new global::Microsoft.Maui.Controls.Setter {
					Property = global::Microsoft.Maui.Controls.BoxView.ColorProperty,
					Value = app_theme_binding6
				};
				style60.Setters.Add(setter33);
				return style60;
			}
		}
		private sealed partial class aa
		{
			/// <summary>
			/// Creates a Button style that removes the default look: transparent background, zero
			/// border width and zero padding, so only the button's content shows. It reads no
			/// resources, so it does not depend on any lookup.
			/// </summary>
			internal object cqq() {
				global::Microsoft.Maui.Controls.Style style46 = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Button)) { };
				new global::Microsoft.Maui.Controls.Internals.NameScope();
				new global::Microsoft.Maui.Controls.Internals.NameScope();
				new global::Microsoft.Maui.Controls.Internals.NameScope();
				new global::Microsoft.Maui.Controls.Internals.NameScope();
				global::Microsoft.Maui.Controls.Setter setter66 = new global::Microsoft.Maui.Controls.Setter {
					Property = global::Microsoft.Maui.Controls.VisualElement.BackgroundColorProperty,
					Value = global::Microsoft.Maui.Graphics.Colors.Transparent
				};
				style46.Setters.Add(setter66);
				global::Microsoft.Maui.Controls.Setter setter67 = new global::Microsoft.Maui.Controls.Setter {
					// 0d is a double literal, matching the double type of BorderWidth.
					Property = global::Microsoft.Maui.Controls.Button.BorderWidthProperty,
					Value = 0d
				};
				style46.Setters.Add(setter67);
				global::Microsoft.Maui.Controls.Setter setter68 = new global::Microsoft.Maui.Controls.Setter {
					// A uniform Thickness(0.0) removes padding on all four sides.
					Property = global::Microsoft.Maui.Controls.Button.PaddingProperty,
					Value = new global::Microsoft.Maui.Thickness(0.0)
				};
				style46.Setters.Add(setter68);
				return style46;
			}
			/// <summary>
			/// Creates a style for TintedImage: a 12-by-12 size request, centred on both axes.
			/// </summary>
			internal object cqm() {
				global::Microsoft.Maui.Controls.Style style17 = new global::Microsoft.Maui.Controls.Style(typeof(global::DraneTro.Mobile.Controls.TintedImage.TintedImage)) { };
				new global::Microsoft.Maui.Controls.Internals.NameScope();
				new global::Microsoft.Maui.Controls.Internals.NameScope();
				new global::Microsoft.Maui.Controls.Internals.NameScope();
				new global::Microsoft.Maui.Controls.Internals.NameScope();
				new global::Microsoft.Maui.Controls.Internals.NameScope();
				new global::Microsoft.Maui.Controls.Internals.NameScope();
				global::Microsoft.Maui.Controls.Setter setter3 = new global::Microsoft.Maui.Controls.Setter {
					Property = global::Microsoft.Maui.Controls.VisualElement.WidthRequestProperty,
					Value = 12d
				};
				style17.Setters.Add(setter3);
				global::Microsoft.Maui.Controls.Setter setter4 = new global::Microsoft.Maui.Controls.Setter {
					Property = global::Microsoft.Maui.Controls.VisualElement.HeightRequestProperty,
					Value = 12d
				};
				style17.Setters.Add(setter4);
				// Centring on both axes keeps the 12-unit image in the middle of a larger slot. In
				// a 40-unit slot it leaves 14 units on each side.
				global::Microsoft.Maui.Controls.Setter setter5 = new global::Microsoft.Maui.Controls.Setter {
					Property = global::Microsoft.Maui.Controls.View.HorizontalOptionsProperty,
					Value = global::Microsoft.Maui.Controls.LayoutOptions.Center
				};
				style17.Setters.Add(setter5);
				global::Microsoft.Maui.Controls.Setter setter6 = new global::Microsoft.Maui.Controls.Setter {
					Property = global::Microsoft.Maui.Controls.View.VerticalOptionsProperty,
					Value = global::Microsoft.Maui.Controls.LayoutOptions.Center
				};
				style17.Setters.Add(setter6);
				// With InputTransparent set to true the image never takes taps itself, so a tap
				// lands on whatever lies beneath it.
				global::Microsoft.Maui.Controls.Setter setter7 = new global::Microsoft.Maui.Controls.Setter {
					Property = global::Microsoft.Maui.Controls.VisualElement.InputTransparentProperty,
					Value = true
				};
				style17.Setters.Add(setter7);
				return style17;
			}
			/// <summary>
			/// Creates a VerticalStackLayout style with uneven padding and 16 units of spacing
			/// between its children.
			/// </summary>
			internal object cqn() {
				global::Microsoft.Maui.Controls.Style style34 = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.VerticalStackLayout)) { };
				new global::Microsoft.Maui.Controls.Internals.NameScope();
				new global::Microsoft.Maui.Controls.Internals.NameScope();
				new global::Microsoft.Maui.Controls.Internals.NameScope();
				// Thickness values go left, top, right, bottom: 16 on three sides and 12 at the
				// bottom.
				global::Microsoft.Maui.Controls.Setter setter42 = new global::Microsoft.Maui.Controls.Setter {
					Property = global::Microsoft.Maui.Controls.Layout.PaddingProperty,
					Value = new global::Microsoft.Maui.Thickness(16.0, 16.0, 16.0, 12.0)
				};
				style34.Setters.Add(setter42);
				// Spacing is added only between children. With three children that is 2 × 16 = 32
				// units.
				global::Microsoft.Maui.Controls.Setter setter43 = new global::Microsoft.Maui.Controls.Setter {
					Property = global::Microsoft.Maui.Controls.StackBase.SpacingProperty,
					Value = 16d
				};
				style34.Setters.Add(setter43);
				return style34;
			}
			/// <summary>
			/// Creates a Grid style with padding. Its own area lets input through, while its
			/// children still receive input.
			/// </summary>
			internal object cqo() {
				global::Microsoft.Maui.Controls.Style style45 = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Grid)) { };
				new global::Microsoft.Maui.Controls.Internals.NameScope();
				new global::Microsoft.Maui.Controls.Internals.NameScope();
				new global::Microsoft.Maui.Controls.Internals.NameScope();
				new global::Microsoft.Maui.Controls.Internals.NameScope();
				// Padding is 12 on the left and right, 68 at the top and none at the bottom.
				global::Microsoft.Maui.Controls.Setter setter64 = new global::Microsoft.Maui.Controls.Setter {
					Property = global::Microsoft.Maui.Controls.Layout.PaddingProperty,
					Value = new global::Microsoft.Maui.Thickness(12.0, 68.0, 12.0, 0.0)
				};
				style45.Setters.Add(setter64);
				// With InputTransparent set to true and CascadeInputTransparent set to false, taps
				// on empty parts of the Grid pass to what lies behind it, but child views still
				// get their own taps. If cascade were left true, the children would ignore input
				// as well.
				global::Microsoft.Maui.Controls.Setter setter65 = new global::Microsoft.Maui.Controls.Setter {
					Property = global::Microsoft.Maui.Controls.VisualElement.InputTransparentProperty,
					Value = true
				};
				style45.Setters.Add(setter65);
				global::Microsoft.Maui.Controls.Setter setter = new global::Microsoft.Maui.Controls.Setter {
					Property = global::Microsoft.Maui.Controls.Layout.CascadeInputTransparentProperty,
					Value = false
				};
				style45.Setters.Add(setter);
				return style45;
			}
			/// <summary>
			/// Creates a VerticalStackLayout style that keeps 8 units between children and is
			/// anchored to the top right. It is at most 360 units wide and lets input through its
			/// empty area while its children stay interactive.
			/// </summary>
			internal object cqp() {
				global::Microsoft.Maui.Controls.Style style49 = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.VerticalStackLayout)) { };
				new global::Microsoft.Maui.Controls.Internals.NameScope();
				new global::Microsoft.Maui.Controls.Internals.NameScope();
				new global::Microsoft.Maui.Controls.Internals.NameScope();
				new global::Microsoft.Maui.Controls.Internals.NameScope();
				new global::Microsoft.Maui.Controls.Internals.NameScope();
				new global::Microsoft.Maui.Controls.Internals.NameScope();
				new global::Microsoft.Maui.Controls.Internals.NameScope();
				global::Microsoft.Maui.Controls.Setter setter = new global::Microsoft.Maui.Controls.Setter {
					Property = global::Microsoft.Maui.Controls.StackBase.SpacingProperty,
					Value = 8d
				};
				style49.Setters.Add(setter);
				global::Microsoft.Maui.Controls.Setter setter11 = new global::Microsoft.Maui.Controls.Setter {
					// VerticalOptions Start keeps the stack at the top and only as tall as its
					// content, instead of filling its slot.
					Property = global::Microsoft.Maui.Controls.View.VerticalOptionsProperty,
					Value = global::Microsoft.Maui.Controls.LayoutOptions.Start
				};
				style49.Setters.Add(setter11);
				global::Microsoft.Maui.Controls.Setter setter12 = new global::Microsoft.Maui.Controls.Setter {
					// HorizontalOptions End combined with MaximumWidthRequest 360: on a parent 400
					// units wide, the stack is at most 360 wide and sits against the right edge,
					// leaving 40 units on the left.
					Property = global::Microsoft.Maui.Controls.View.HorizontalOptionsProperty,
					Value = global::Microsoft.Maui.Controls.LayoutOptions.End
				};
				style49.Setters.Add(setter12);
				global::Microsoft.Maui.Controls.Setter setter13 = new global::Microsoft.Maui.Controls.Setter {
					Property = global::Microsoft.Maui.Controls.VisualElement.MaximumWidthRequestProperty,
					Value = 360d
				};
				style49.Setters.Add(setter13);
				global::Microsoft.Maui.Controls.Setter setter14 = new global::Microsoft.Maui.Controls.Setter {
					Property = global::Microsoft.Maui.Controls.VisualElement.InputTransparentProperty,
					Value = true
				};
				style49.Setters.Add(setter14);
				// Same pairing as in cqo: this setter keeps children interactive after the
				// InputTransparent setter above makes the layout's own area let taps through.
				global::Microsoft.Maui.Controls.Setter setter15 = new global::Microsoft.Maui.Controls.Setter {
					Property = global::Microsoft.Maui.Controls.Layout.CascadeInputTransparentProperty,
					Value = false
				};
				style49.Setters.Add(setter15);
				return style49;
			}
		}
	}
}
