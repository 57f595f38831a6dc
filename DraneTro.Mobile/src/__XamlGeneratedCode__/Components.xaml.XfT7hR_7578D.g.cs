#pragma warning disable CS0105

#if UITEST && NET9_0_WINDOWS10_0_19041_0
#define NET9_0_WINDOWS10_0_19041_MAUI_UITEST
#endif

#if UITEST && NET9_0_ANDROID && !_MAUIXAML_SKIP_UITEST_TARGET
#define NET9_0_ANDROID_MAUI_UITEST
#endif

#if UITEST && NET9_0_IOS && !_MAUIXAML_SKIP_UITEST_TARGET
#define NET9_0_IOS_MAUI_UITEST
#endif

#if UITEST && NET9_0_MACCATALYST && !_MAUIXAML_SKIP_UITEST_TARGET
#define NET9_0_MACCATALYST_MAUI_UITEST
#endif
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Controls.Xaml;

namespace __XamlGeneratedCode__
{
	[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Maui.Controls.SourceGen", "1.0.0.0")]
	[global::Microsoft.Maui.Controls.Xaml.XamlFilePathAttribute("Resources\\Styles\\Components.xaml")]
	public partial class __Type50D2D500E00ADA5C : global::Microsoft.Maui.Controls.ResourceDictionary
	{
		private sealed partial class ab
		{
			internal object cwg()
			{
				global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension __mcnc9k = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
				global::Microsoft.Maui.Controls.Setter Setter_350 = new global::Microsoft.Maui.Controls.Setter();
				global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension __mcnc9k_1 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
				global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension __mcnc9k_2 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
				global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension __mcnc9k_3 = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
				global::Microsoft.Maui.Controls.Setter Setter_352 = new global::Microsoft.Maui.Controls.Setter();
				global::Microsoft.Maui.Controls.VisualState VisualState_346 = new global::Microsoft.Maui.Controls.VisualState();
				global::Microsoft.Maui.Controls.VisualState VisualState_347 = new global::Microsoft.Maui.Controls.VisualState();
				global::Microsoft.Maui.Controls.VisualState VisualState_348 = new global::Microsoft.Maui.Controls.VisualState();
				global::Microsoft.Maui.Controls.VisualStateGroup VisualStateGroup_343 = new global::Microsoft.Maui.Controls.VisualStateGroup();
				global::Microsoft.Maui.Controls.VisualStateGroupList VisualStateGroupList_343 = new global::Microsoft.Maui.Controls.VisualStateGroupList();
				global::Microsoft.Maui.Controls.Setter Setter_353 = new global::Microsoft.Maui.Controls.Setter();
				global::Microsoft.Maui.Controls.Style __Style_332 = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Button));
				var __nameScope = new global::Microsoft.Maui.Controls.Internals.NameScope();
				global::Microsoft.Maui.Controls.Internals.INameScope __nsScope1 = new global::Microsoft.Maui.Controls.Internals.NameScope();
				global::Microsoft.Maui.Controls.Internals.INameScope __nsScope2 = new global::Microsoft.Maui.Controls.Internals.NameScope();
				var __nsScope3 = new global::Microsoft.Maui.Controls.Internals.NameScope();
				var __nsScope4 = new global::Microsoft.Maui.Controls.Internals.NameScope();
				var __nsScope5 = new global::Microsoft.Maui.Controls.Internals.NameScope();
				var __nsScope6 = new global::Microsoft.Maui.Controls.Internals.NameScope();
				var __nsScope7 = new global::Microsoft.Maui.Controls.Internals.NameScope();
				var __nsScope8 = new global::Microsoft.Maui.Controls.Internals.NameScope();
				var __nsScope9 = new global::Microsoft.Maui.Controls.Internals.NameScope();
				var __nsScope10 = new global::Microsoft.Maui.Controls.Internals.NameScope();
				Setter_350.Property = global::Microsoft.Maui.Controls.View.BackgroundProperty;
				__mcnc9k.Key = "LpAccentBrush";
				var __valueProvider1 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)cro);
				var __vpp1 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                Setter_350, 
                __Style_332, 
                __root}, typeof(global::Microsoft.Maui.Controls.Setter).GetProperty("Value"), new global::Microsoft.Maui.Controls.Internals.INameScope[]{__nsScope1, iNameScope}, cro);
				__valueProvider1.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), __vpp1);
				__valueProvider1.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), __vpp1);
				__valueProvider1.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo (1631, 39)));
				object __value = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)__mcnc9k).ProvideValue(__valueProvider1);
				Setter_350.Value = __value;
				global::Microsoft.Maui.Controls.Setter Setter_350_NoXKey = new global::Microsoft.Maui.Controls.Setter ()
				{Property = global::Microsoft.Maui.Controls.View.BackgroundProperty, Value = __value};
				__Style_332.Setters.Add (Setter_350_NoXKey);
				Setter_352.Property = global::Microsoft.Maui.Controls.Button.TextColorProperty;
				__mcnc9k_2.Key = "OnAccentTextLight";
				var __valueProvider2 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)cro);
				var __vpp2 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                __mcnc9k_3, 
                Setter_352, 
                __Style_332, 
                __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[]{__nsScope2, iNameScope}, cro);
				__valueProvider2.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), __vpp2);
				__valueProvider2.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), __vpp2);
				__valueProvider2.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo (1632, 38)));
				object __value_1 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)__mcnc9k_2).ProvideValue(__valueProvider2);
				__mcnc9k_3.Light = __value_1;
				__mcnc9k_1.Key = "OnAccentTextDark";
				var __valueProvider = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)cro);
				var __vpp = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                __mcnc9k_3, 
                Setter_352, 
                __Style_332, 
                __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[]{__nsScope2, iNameScope}, cro);
				__valueProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), __vpp);
				__valueProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), __vpp);
				__valueProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo (1632, 38)));
				object __value_2 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)__mcnc9k_1).ProvideValue(__valueProvider);
				__mcnc9k_3.Dark = __value_2;
				global::Microsoft.Maui.Controls.AppThemeBinding AppThemeBinding_175 = new global::Microsoft.Maui.Controls.AppThemeBinding ()
				{Light = __value_1, Dark = __value_2};
				Setter_352.Value = AppThemeBinding_175;
				global::Microsoft.Maui.Controls.Setter Setter_352_NoXKey = new global::Microsoft.Maui.Controls.Setter ()
				{Property = global::Microsoft.Maui.Controls.Button.TextColorProperty, Value = AppThemeBinding_175};
				__Style_332.Setters.Add (Setter_352_NoXKey);
				global::Microsoft.Maui.Controls.Setter Setter_354 = new global::Microsoft.Maui.Controls.Setter ()
				{Property = global::Microsoft.Maui.Controls.Button.BorderWidthProperty, Value = (object)0.0D};
				__Style_332.Setters.Add (Setter_354);
				global::Microsoft.Maui.Controls.Setter Setter_357 = new global::Microsoft.Maui.Controls.Setter ()
				{Property = global::Microsoft.Maui.Controls.Button.FontFamilyProperty, Value = (object)"InterSemiBold"};
				__Style_332.Setters.Add (Setter_357);
				global::Microsoft.Maui.Controls.Setter Setter_358 = new global::Microsoft.Maui.Controls.Setter ()
				{Property = global::Microsoft.Maui.Controls.Button.FontSizeProperty, Value = (object)14.0D};
				__Style_332.Setters.Add (Setter_358);
				global::Microsoft.Maui.Controls.Setter Setter_359 = new global::Microsoft.Maui.Controls.Setter ()
				{Property = global::Microsoft.Maui.Controls.Button.CornerRadiusProperty, Value = (object)8};
				__Style_332.Setters.Add (Setter_359);
				global::Microsoft.Maui.Controls.Setter Setter_360 = new global::Microsoft.Maui.Controls.Setter ()
				{Property = global::Microsoft.Maui.Controls.VisualElement.HeightRequestProperty, Value = (object)40.0D};
				__Style_332.Setters.Add (Setter_360);
				global::Microsoft.Maui.Controls.Setter Setter_361 = new global::Microsoft.Maui.Controls.Setter ()
				{Property = global::Microsoft.Maui.Controls.Button.PaddingProperty, Value = (object)new global::Microsoft.Maui.Thickness(0.0D)};
				__Style_332.Setters.Add (Setter_361);
				Setter_353.Property = global::Microsoft.Maui.Controls.VisualStateManager.VisualStateGroupsProperty;
				VisualStateGroup_343.Name = "CommonStates";
				VisualState_346.Name = "Normal";
				VisualStateGroup_343.States.Add(VisualState_346);
				VisualState_347.Name = "Pressed";
				global::Microsoft.Maui.Controls.Setter Setter_362 = new global::Microsoft.Maui.Controls.Setter ()
				{Property = global::Microsoft.Maui.Controls.VisualElement.ScaleProperty, Value = (object)0.98D};
				VisualState_347.Setters.Add (Setter_362);
				VisualStateGroup_343.States.Add(VisualState_347);
				VisualState_348.Name = "Disabled";
				global::Microsoft.Maui.Controls.Setter Setter_363 = new global::Microsoft.Maui.Controls.Setter ()
				{Property = global::Microsoft.Maui.Controls.VisualElement.OpacityProperty, Value = (object)0.4D};
				VisualState_348.Setters.Add (Setter_363);
				VisualStateGroup_343.States.Add(VisualState_348);
				VisualStateGroupList_343.Add(VisualStateGroup_343);
				Setter_353.Value = VisualStateGroupList_343;
				global::Microsoft.Maui.Controls.Setter Setter_353_NoXKey = new global::Microsoft.Maui.Controls.Setter ()
				{Property = global::Microsoft.Maui.Controls.VisualStateManager.VisualStateGroupsProperty, Value = VisualStateGroupList_343};
				__Style_332.Setters.Add (Setter_353_NoXKey);
				return __Style_332;
			}
			internal object cwh()
			{
				global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension __mcnc9k_4 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
				global::Microsoft.Maui.Controls.Style __Style_333 = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Button));
				var __nameScope = new global::Microsoft.Maui.Controls.Internals.NameScope();
				global::Microsoft.Maui.Controls.Internals.INameScope __nsScope1 = new global::Microsoft.Maui.Controls.Internals.NameScope();
				var __nsScope2 = new global::Microsoft.Maui.Controls.Internals.NameScope();
				__mcnc9k_4.Key = "CheckBtnOutline";
				var __valueProvider = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)cro);
				var __vpp = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                __Style_333, 
                __root}, typeof(global::Microsoft.Maui.Controls.Style).GetProperty("BasedOn"), new global::Microsoft.Maui.Controls.Internals.INameScope[]{__nsScope1, iNameScope}, cro);
				__valueProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), __vpp);
				__valueProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), __vpp);
				__valueProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo (1654, 57)));
				object __value = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)__mcnc9k_4).ProvideValue(__valueProvider);
				__Style_333.BasedOn = (global::Microsoft.Maui.Controls.Style)__value;
				global::Microsoft.Maui.Controls.Setter Setter_364 = new global::Microsoft.Maui.Controls.Setter ()
				{Property = global::Microsoft.Maui.Controls.Button.PaddingProperty, Value = (object)new global::Microsoft.Maui.Thickness(18.0D, 0.0D)};
				__Style_333.Setters.Add (Setter_364);
				return __Style_333;
			}
			internal object cwi()
			{
				global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension __mcnc9k_5 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
				global::Microsoft.Maui.Controls.Style __Style_334 = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Button));
				var __nameScope = new global::Microsoft.Maui.Controls.Internals.NameScope();
				global::Microsoft.Maui.Controls.Internals.INameScope __nsScope1 = new global::Microsoft.Maui.Controls.Internals.NameScope();
				var __nsScope2 = new global::Microsoft.Maui.Controls.Internals.NameScope();
				__mcnc9k_5.Key = "CheckBtnPay";
				var __valueProvider = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)cro);
				var __vpp = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                __Style_334, 
                __root}, typeof(global::Microsoft.Maui.Controls.Style).GetProperty("BasedOn"), new global::Microsoft.Maui.Controls.Internals.INameScope[]{__nsScope1, iNameScope}, cro);
				__valueProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), __vpp);
				__valueProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), __vpp);
				__valueProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo (1658, 57)));
				object __value = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)__mcnc9k_5).ProvideValue(__valueProvider);
				__Style_334.BasedOn = (global::Microsoft.Maui.Controls.Style)__value;
				global::Microsoft.Maui.Controls.Setter Setter_365 = new global::Microsoft.Maui.Controls.Setter ()
				{Property = global::Microsoft.Maui.Controls.Button.PaddingProperty, Value = (object)new global::Microsoft.Maui.Thickness(18.0D, 0.0D)};
				__Style_334.Setters.Add (Setter_365);
				return __Style_334;
			}
			internal object cwn()
			{
				global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension __mcnc9k_7 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
				global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension __mcnc9k_8 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
				global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension __mcnc9k_9 = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
				global::Microsoft.Maui.Controls.Setter Setter_366 = new global::Microsoft.Maui.Controls.Setter();
				global::Microsoft.Maui.Controls.Style __Style_336 = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label));
				var __nameScope = new global::Microsoft.Maui.Controls.Internals.NameScope();
				var __nsScope1 = new global::Microsoft.Maui.Controls.Internals.NameScope();
				var __nsScope2 = new global::Microsoft.Maui.Controls.Internals.NameScope();
				var __nsScope3 = new global::Microsoft.Maui.Controls.Internals.NameScope();
				var __nsScope4 = new global::Microsoft.Maui.Controls.Internals.NameScope();
				var __nsScope5 = new global::Microsoft.Maui.Controls.Internals.NameScope();
				var __nsScope6 = new global::Microsoft.Maui.Controls.Internals.NameScope();
				global::Microsoft.Maui.Controls.Internals.INameScope __nsScope7 = new global::Microsoft.Maui.Controls.Internals.NameScope();
				global::Microsoft.Maui.Controls.Setter Setter_367 = new global::Microsoft.Maui.Controls.Setter ()
				{Property = global::Microsoft.Maui.Controls.Label.FontFamilyProperty, Value = (object)"InterSemiBold"};
				__Style_336.Setters.Add (Setter_367);
				global::Microsoft.Maui.Controls.Setter Setter_368 = new global::Microsoft.Maui.Controls.Setter ()
				{Property = global::Microsoft.Maui.Controls.Label.FontSizeProperty, Value = (object)11.0D};
				__Style_336.Setters.Add (Setter_368);
				global::Microsoft.Maui.Controls.Setter Setter_369 = new global::Microsoft.Maui.Controls.Setter ()
				{Property = global::Microsoft.Maui.Controls.Label.CharacterSpacingProperty, Value = (object)0.48D};
				__Style_336.Setters.Add (Setter_369);
				global::Microsoft.Maui.Controls.Setter Setter_370 = new global::Microsoft.Maui.Controls.Setter ()
				{Property = global::Microsoft.Maui.Controls.Label.TextTransformProperty, Value = global::Microsoft.Maui.TextTransform.Uppercase};
				__Style_336.Setters.Add (Setter_370);
				global::Microsoft.Maui.Controls.Setter Setter_371 = new global::Microsoft.Maui.Controls.Setter ()
				{Property = global::Microsoft.Maui.Controls.Label.PaddingProperty, Value = (object)new global::Microsoft.Maui.Thickness(12.0D, 6.0D, 12.0D, 2.0D)};
				__Style_336.Setters.Add (Setter_371);
				Setter_366.Property = global::Microsoft.Maui.Controls.Label.TextColorProperty;
				__mcnc9k_7.Key = "LpMutedLight";
				var __valueProvider = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)cro);
				var __vpp = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                __mcnc9k_9, 
                Setter_366, 
                __Style_336, 
                __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[]{__nsScope7, iNameScope}, cro);
				__valueProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), __vpp);
				__valueProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), __vpp);
				__valueProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo (1734, 17)));
				object __value = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)__mcnc9k_7).ProvideValue(__valueProvider);
				__mcnc9k_9.Light = __value;
				__mcnc9k_8.Key = "LpMutedDark";
				var __valueProvider_1 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)cro);
				var __vpp_1 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                __mcnc9k_9, 
                Setter_366, 
                __Style_336, 
                __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[]{__nsScope7, iNameScope}, cro);
				__valueProvider_1.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), __vpp_1);
				__valueProvider_1.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), __vpp_1);
				__valueProvider_1.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo (1734, 17)));
				object __value_1 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)__mcnc9k_8).ProvideValue(__valueProvider_1);
				__mcnc9k_9.Dark = __value_1;
				global::Microsoft.Maui.Controls.AppThemeBinding AppThemeBinding_176 = new global::Microsoft.Maui.Controls.AppThemeBinding ()
				{Light = __value, Dark = __value_1};
				Setter_366.Value = AppThemeBinding_176;
				global::Microsoft.Maui.Controls.Setter Setter_366_NoXKey = new global::Microsoft.Maui.Controls.Setter ()
				{Property = global::Microsoft.Maui.Controls.Label.TextColorProperty, Value = AppThemeBinding_176};
				__Style_336.Setters.Add (Setter_366_NoXKey);
				return __Style_336;
			}
			internal object cwp()
			{
				global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension __mcnc9k_10 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
				global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension __mcnc9k_11 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
				global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension __mcnc9k_12 = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
				global::Microsoft.Maui.Controls.Setter Setter_377 = new global::Microsoft.Maui.Controls.Setter();
				global::Microsoft.Maui.Controls.Style __Style_337 = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label));
				var __nameScope = new global::Microsoft.Maui.Controls.Internals.NameScope();
				var __nsScope1 = new global::Microsoft.Maui.Controls.Internals.NameScope();
				var __nsScope2 = new global::Microsoft.Maui.Controls.Internals.NameScope();
				var __nsScope3 = new global::Microsoft.Maui.Controls.Internals.NameScope();
				var __nsScope4 = new global::Microsoft.Maui.Controls.Internals.NameScope();
				var __nsScope5 = new global::Microsoft.Maui.Controls.Internals.NameScope();
				var __nsScope6 = new global::Microsoft.Maui.Controls.Internals.NameScope();
				var __nsScope7 = new global::Microsoft.Maui.Controls.Internals.NameScope();
				global::Microsoft.Maui.Controls.Internals.INameScope __nsScope8 = new global::Microsoft.Maui.Controls.Internals.NameScope();
				global::Microsoft.Maui.Controls.Setter Setter_378 = new global::Microsoft.Maui.Controls.Setter ()
				{Property = global::Microsoft.Maui.Controls.Label.FontFamilyProperty, Value = (object)"InterSemiBold"};
				__Style_337.Setters.Add (Setter_378);
				global::Microsoft.Maui.Controls.Setter Setter_379 = new global::Microsoft.Maui.Controls.Setter ()
				{Property = global::Microsoft.Maui.Controls.Label.FontSizeProperty, Value = (object)13.0D};
				__Style_337.Setters.Add (Setter_379);
				global::Microsoft.Maui.Controls.Setter Setter_380 = new global::Microsoft.Maui.Controls.Setter ()
				{Property = global::Microsoft.Maui.Controls.Label.MaxLinesProperty, Value = (object)2};
				__Style_337.Setters.Add (Setter_380);
				global::Microsoft.Maui.Controls.Setter Setter_381 = new global::Microsoft.Maui.Controls.Setter ()
				{Property = global::Microsoft.Maui.Controls.Label.LineBreakModeProperty, Value = global::Microsoft.Maui.LineBreakMode.WordWrap};
				__Style_337.Setters.Add (Setter_381);
				global::Microsoft.Maui.Controls.Setter Setter_382 = new global::Microsoft.Maui.Controls.Setter ()
				{Property = global::Microsoft.Maui.Controls.Label.HorizontalTextAlignmentProperty, Value = global::Microsoft.Maui.TextAlignment.Center};
				__Style_337.Setters.Add (Setter_382);
				global::Microsoft.Maui.Controls.Setter Setter_383 = new global::Microsoft.Maui.Controls.Setter ()
				{Property = global::Microsoft.Maui.Controls.Label.PaddingProperty, Value = (object)new global::Microsoft.Maui.Thickness(10.0D, 8.0D, 10.0D, 10.0D)};
				__Style_337.Setters.Add (Setter_383);
				Setter_377.Property = global::Microsoft.Maui.Controls.Label.TextColorProperty;
				__mcnc9k_10.Key = "LpTextLight";
				var __valueProvider = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)cro);
				var __vpp = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                __mcnc9k_12, 
                Setter_377, 
                __Style_337, 
                __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[]{__nsScope8, iNameScope}, cro);
				__valueProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), __vpp);
				__valueProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), __vpp);
				__valueProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo (1758, 17)));
				object __value = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)__mcnc9k_10).ProvideValue(__valueProvider);
				__mcnc9k_12.Light = __value;
				__mcnc9k_11.Key = "LpTextDark";
				var __valueProvider_1 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)cro);
				var __vpp_1 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                __mcnc9k_12, 
                Setter_377, 
                __Style_337, 
                __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[]{__nsScope8, iNameScope}, cro);
				__valueProvider_1.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), __vpp_1);
				__valueProvider_1.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), __vpp_1);
				__valueProvider_1.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo (1758, 17)));
				object __value_1 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)__mcnc9k_11).ProvideValue(__valueProvider_1);
				__mcnc9k_12.Dark = __value_1;
				global::Microsoft.Maui.Controls.AppThemeBinding AppThemeBinding_177 = new global::Microsoft.Maui.Controls.AppThemeBinding ()
				{Light = __value, Dark = __value_1};
				Setter_377.Value = AppThemeBinding_177;
				global::Microsoft.Maui.Controls.Setter Setter_377_NoXKey = new global::Microsoft.Maui.Controls.Setter ()
				{Property = global::Microsoft.Maui.Controls.Label.TextColorProperty, Value = AppThemeBinding_177};
				__Style_337.Setters.Add (Setter_377_NoXKey);
				return __Style_337;
			}
			internal object cwq()
			{
				global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension __mcnc9k_13 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
				global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension __mcnc9k_14 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
				global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension __mcnc9k_15 = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
				global::Microsoft.Maui.Controls.Setter Setter_388 = new global::Microsoft.Maui.Controls.Setter();
				global::Microsoft.Maui.Controls.Style __Style_338 = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Grid));
				var __nameScope = new global::Microsoft.Maui.Controls.Internals.NameScope();
				global::Microsoft.Maui.Controls.Internals.INameScope __nsScope1 = new global::Microsoft.Maui.Controls.Internals.NameScope();
				var __nsScope2 = new global::Microsoft.Maui.Controls.Internals.NameScope();
				var __nsScope3 = new global::Microsoft.Maui.Controls.Internals.NameScope();
				Setter_388.Property = global::Microsoft.Maui.Controls.Grid.BackgroundColorProperty;
				__mcnc9k_13.Key = "LpBgCardLight";
				var __valueProvider = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)cro);
				var __vpp = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                __mcnc9k_15, 
                Setter_388, 
                __Style_338, 
                __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[]{__nsScope1, iNameScope}, cro);
				__valueProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), __vpp);
				__valueProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), __vpp);
				__valueProvider.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo (1765, 17)));
				object __value = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)__mcnc9k_13).ProvideValue(__valueProvider);
				__mcnc9k_15.Light = __value;
				__mcnc9k_14.Key = "LpBgCardDark";
				var __valueProvider_1 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((object)cro);
				var __vpp_1 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] {
                __mcnc9k_15, 
                Setter_388, 
                __Style_338, 
                __root}, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[]{__nsScope1, iNameScope}, cro);
				__valueProvider_1.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), __vpp_1);
				__valueProvider_1.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), __vpp_1);
				__valueProvider_1.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo (1765, 17)));
				object __value_1 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)__mcnc9k_14).ProvideValue(__valueProvider_1);
				__mcnc9k_15.Dark = __value_1;
				global::Microsoft.Maui.Controls.AppThemeBinding AppThemeBinding_178 = new global::Microsoft.Maui.Controls.AppThemeBinding ()
				{Light = __value, Dark = __value_1};
				Setter_388.Value = AppThemeBinding_178;
				global::Microsoft.Maui.Controls.Setter Setter_388_NoXKey = new global::Microsoft.Maui.Controls.Setter ()
				{Property = global::Microsoft.Maui.Controls.Grid.BackgroundColorProperty, Value = AppThemeBinding_178};
				__Style_338.Setters.Add (Setter_388_NoXKey);
				global::Microsoft.Maui.Controls.Setter Setter_390 = new global::Microsoft.Maui.Controls.Setter ()
				{Property = global::Microsoft.Maui.Controls.Layout.PaddingProperty, Value = (object)new global::Microsoft.Maui.Thickness(20.0D, 8.0D)};
				__Style_338.Setters.Add (Setter_390);
				global::Microsoft.Maui.Controls.Setter Setter_391 = new global::Microsoft.Maui.Controls.Setter ()
				{Property = global::Microsoft.Maui.Controls.Grid.ColumnSpacingProperty, Value = (object)8.0D};
				__Style_338.Setters.Add (Setter_391);
				return __Style_338;
			}
		}
	}
}
