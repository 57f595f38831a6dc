/*
 * Builds four Label styles, each returned as a Style object from one method of the nested class.
 * Each method follows the same path. It creates its markup-extension, setter and style objects up
 * front and resolves each named color through a StaticResourceExtension, using a service provider
 * that describes where the value will land. It then pairs the light and dark results into an
 * AppThemeBinding and adds setters to the style in a fixed order. The methods share no locals,
 * only the cro object, __root and iNameScope, which every lookup receives. One style switches its
 * text color with data triggers on IsError and IsSuccess, and one inherits from a style found by
 * key, so that key must resolve when the method runs.
 */
namespace __XamlGeneratedCode__
{
	public partial class __Type50D2D500E00ADA5C : global::Microsoft.Maui.Controls.ResourceDictionary
	{
		private sealed partial class ab
		{
			/// <summary>
			/// Builds a Label style whose default is InterRegular at size 12 in the muted theme
			/// color. Two data triggers swap the text color to the danger pair while IsError is
			/// true and to the success pair while IsSuccess is true. Every object is created before
			/// any lookup, so each lookup can list the objects around it as parents. The style is
			/// returned only after all triggers and setters are attached.
			/// </summary>
			internal object ctf()
			{
				// Binding="{Binding IsError}"
				global::Microsoft.Maui.Controls.Xaml.BindingExtension __f_1_3 = new global::Microsoft.Maui.Controls.Xaml.BindingExtension();
				// @ TextColor="{AppThemeBinding Light={StaticResource LpDangerTextLight}, Dark={StaticResource LpDangerTextDark}}"
				global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension __f_2_24 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
				// Dark-variant lookup for the danger color; the IsError side has its own
				// extension, theme and setter objects, separate from the IsSuccess side below.
				global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension __f_6_24 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
				// This theme extension collects the resolved Light and Dark values and is also the
				// innermost parent passed to both of its lookups.
				global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension __f_0_41 = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
				// <Setter Property="Label.TextColor" Value="{AppThemeBinding Light={StaticResource LpDangerTextLight}, Dark={StaticResource LpDangerTextDark}}"/>
				global::Microsoft.Maui.Controls.Setter __f_3_7 = new global::Microsoft.Maui.Controls.Setter();
				// <DataTrigger Binding="{Binding IsError}" TargetType="Label" Value="True">
				global::Microsoft.Maui.Controls.DataTrigger __f_4_5 = new global::Microsoft.Maui.Controls.DataTrigger(typeof(global::Microsoft.Maui.Controls.Label));
				// Binding="{Binding IsSuccess}"
				global::Microsoft.Maui.Controls.Xaml.BindingExtension __f_5_3 = new global::Microsoft.Maui.Controls.Xaml.BindingExtension();
				// @ TextColor="{AppThemeBinding Light={StaticResource LpSuccessTextLight}, Dark={StaticResource LpSuccessTextDark}}"
				global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension __f_6_58 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
				// Dark-variant lookup for the success color, used only by the IsSuccess trigger.
				global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension __f_8_24 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
				// Theme extension for the success pair; it sits at the head of the parent chain
				// for both success lookups.
				global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension __f_5_41 = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
				// <Setter Property="Label.TextColor" Value="{AppThemeBinding Light={StaticResource LpSuccessTextLight}, Dark={StaticResource LpSuccessTextDark}}"/>
				global::Microsoft.Maui.Controls.Setter __f_7_7 = new global::Microsoft.Maui.Controls.Setter();
				// <DataTrigger Binding="{Binding IsSuccess}" TargetType="Label" Value="True">
				global::Microsoft.Maui.Controls.DataTrigger __f_8_5 = new global::Microsoft.Maui.Controls.DataTrigger(typeof(global::Microsoft.Maui.Controls.Label));
				// @ TextColor="{AppThemeBinding Light={StaticResource LpMutedLight}, Dark={StaticResource LpMutedDark}}"
				global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension __f_12_24 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
				// Dark-variant lookup for the muted color that forms the style's default text
				// color.
				global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension __f_16_24 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
				// Theme extension for the muted pair; the chain it heads has no trigger, because
				// its setter sits directly on the style.
				global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension __f_9_80 = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
				// <Setter Property="Label.TextColor" Value="{AppThemeBinding Light={StaticResource LpMutedLight}, Dark={StaticResource LpMutedDark}}"/>
				global::Microsoft.Maui.Controls.Setter __f_11_7 = new global::Microsoft.Maui.Controls.Setter();
				// <Style TargetType="Label">
				global::Microsoft.Maui.Controls.Style __f_0_7 = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label));
				// Two local name scopes. sb92 is created at the first danger lookup and reused by
				// both success lookups. sb93 is created for the muted pair. Each is listed ahead
				// of iNameScope in the scope arrays.
				global::Microsoft.Maui.Controls.Internals.INameScope sb92;
				global::Microsoft.Maui.Controls.Internals.INameScope sb93;
				// <Setter Property="Label.FontFamily" Value="InterRegular"/>
				global::Microsoft.Maui.Controls.Setter __f_12_7 = new global::Microsoft.Maui.Controls.Setter()
					{ Property = global::Microsoft.Maui.Controls.Label.FontFamilyProperty, Value = "InterRegular" };
				// <Setter Property="Label.FontSize" Value="12"/>
				global::Microsoft.Maui.Controls.Setter __f_13_7 = new global::Microsoft.Maui.Controls.Setter()
					{ Property = global::Microsoft.Maui.Controls.Label.FontSizeProperty, Value = 12.0 };
				// The path names IsError on the label's binding context, so the trigger can only
				// react if that context exposes a property of this name.
				__f_1_3.Path = "IsError";
				// The configured binding extension is handed to pj, and the BindingBase it returns
				// becomes the trigger's binding.
				global::Microsoft.Maui.Controls.BindingBase bindBase_3 = __Type50D2D500E00ADA5C.pj(__f_1_3);
				__f_4_5.Binding = bindBase_3;
				// The expected value is the string "True", as written in the markup. The trigger
				// applies its setters while the bound IsError value matches it and removes them
				// when it stops matching.
				__f_4_5.Value = "True";
				// At this point the setter only knows its property; its value is filled in after
				// both theme colors have been resolved.
				__f_3_7.Property = global::Microsoft.Maui.Controls.Label.TextColorProperty;
				// The key is resolved immediately by the call below, not later when a label is
				// styled, so the resource must already be reachable from this dictionary or its
				// parents.
				__f_2_24.Key = (string)"LpDangerTextLight";
				// A fresh service provider is built for each lookup, carrying the cro object as
				// its root object.
				var __valueProvider46 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((global::System.Object)cro);
				// The parent array runs from the innermost object outward: theme extension,
				// setter, trigger, style, then __root. The target property is
				// AppThemeBindingExtension.Light, obtained by reflection.
				var __vptp46 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] { __f_0_41, __f_3_7, __f_4_5, __f_0_7, __root }, (global::System.Object)typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[] { sb92 = new global::Microsoft.Maui.Controls.Internals.NameScope(), iNameScope }, (global::System.Object)cro);
				__valueProvider46.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), __vptp46);
				__valueProvider46.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), __vptp46);
				// Attaches a markup position so that a failing lookup can report where the
				// reference sits. Both danger lookups share one position.
				__valueProvider46.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo)new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(565, 25)));
				// Resolves LpDangerTextLight now. If no dictionary in reach holds that key, this
				// call fails with an exception rather than yielding null.
				object bindObj_5 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)__f_2_24).ProvideValue((global::System.IServiceProvider)__valueProvider46);
				// The light value is stored on the extension and also kept in bindObj_5 for the
				// AppThemeBinding built below.
				__f_0_41.Light = bindObj_5;
				__f_6_24.Key = (string)"LpDangerTextDark";
				var __valueProvider47 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((global::System.Object)cro);
				// Uses the same parents and the same sb92 scope as the light lookup; only the
				// target property changes to Dark.
				var __vptp47 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] { __f_0_41, __f_3_7, __f_4_5, __f_0_7, __root }, (global::System.Object)typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[] { sb92, iNameScope }, (global::System.Object)cro);
				__valueProvider47.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), __vptp47);
				__valueProvider47.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), __vptp47);
				__valueProvider47.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo)new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(565, 25)));
				object bindObj_6 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)__f_6_24).ProvideValue((global::System.IServiceProvider)__valueProvider47);
				// The value that reaches the setters is the AppThemeBinding built next from these
				// same values, not this extension.
				__f_0_41.Dark = bindObj_6;
				// The AppThemeBinding chooses Light or Dark from the app's current theme and
				// follows theme changes, so nothing here has to react to a theme switch.
				global::Microsoft.Maui.Controls.AppThemeBinding bind_7 = new global::Microsoft.Maui.Controls.AppThemeBinding()
					{ Light = bindObj_5, Dark = bindObj_6 };
				// This standalone setter receives the theme binding. The trigger gets its own
				// setter, made from the pair below.
				__f_3_7.Value = bind_7;
				// Pairs TextColor with the danger binding; the pair is unpacked into a fresh
				// Setter that belongs to the trigger.
				var __pair8 = new global::System.Collections.Generic.KeyValuePair<global::Microsoft.Maui.Controls.BindableProperty, object>(global::Microsoft.Maui.Controls.Label.TextColorProperty, (object)bind_7);
				__f_4_5.Setters.Add(new global::Microsoft.Maui.Controls.Setter() { Property = __pair8.Key, Value = __pair8.Value });
				// The style's trigger list is fetched once and reused for the IsSuccess trigger,
				// so both triggers land on the same style in the order IsError, then IsSuccess.
				System.Collections.Generic.IList<global::Microsoft.Maui.Controls.TriggerBase> coll6 = __f_0_7.Triggers;
				coll6.Add((global::Microsoft.Maui.Controls.TriggerBase)__f_4_5);
				// The second trigger repeats the same pattern, this time with IsSuccess and the
				// success color pair.
				__f_5_3.Path = "IsSuccess";
				// Here the binding goes through pk instead of pj; the returned BindingBase becomes
				// the IsSuccess trigger's binding.
				global::Microsoft.Maui.Controls.BindingBase bindBase_8 = __Type50D2D500E00ADA5C.pk(__f_5_3);
				__f_8_5.Binding = bindBase_8;
				__f_8_5.Value = "True";
				__f_7_7.Property = global::Microsoft.Maui.Controls.Label.TextColorProperty;
				__f_6_58.Key = (string)"LpSuccessTextLight";
				var __valueProvider50 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((global::System.Object)cro);
				// The success-side objects (__f_5_41, __f_7_7, __f_8_5) are swapped into the
				// parent array while the style and root stay the same, and the scope array reuses
				// sb92 rather than a new scope.
				var __vptp50 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] { __f_5_41, __f_7_7, __f_8_5, __f_0_7, __root }, (global::System.Object)typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[] { sb92, iNameScope }, (global::System.Object)cro);
				__valueProvider50.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), __vptp50);
				__valueProvider50.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), __vptp50);
				// The success lookups carry their own markup position, distinct from the danger
				// pair's.
				__valueProvider50.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo)new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(569, 25)));
				object bindObj_10 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)__f_6_58).ProvideValue((global::System.IServiceProvider)__valueProvider50);
				__f_5_41.Light = bindObj_10;
				__f_8_24.Key = (string)"LpSuccessTextDark";
				var __valueProvider59 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((global::System.Object)cro);
				var __vptp59 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] { __f_5_41, __f_7_7, __f_8_5, __f_0_7, __root }, (global::System.Object)typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[] { sb92, iNameScope }, (global::System.Object)cro);
				__valueProvider59.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), __vptp59);
				__valueProvider59.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), __vptp59);
				__valueProvider59.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo)new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(569, 25)));
				object bindObj_15 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)__f_8_24).ProvideValue((global::System.IServiceProvider)__valueProvider59);
				__f_5_41.Dark = bindObj_15;
				global::Microsoft.Maui.Controls.AppThemeBinding bind_19 = new global::Microsoft.Maui.Controls.AppThemeBinding()
					{ Light = bindObj_10, Dark = bindObj_15 };
				// The success binding goes to the standalone setter, mirroring the danger side.
				__f_7_7.Value = bind_19;
				var __pair21 = new global::System.Collections.Generic.KeyValuePair<global::Microsoft.Maui.Controls.BindableProperty, object>(global::Microsoft.Maui.Controls.Label.TextColorProperty, (object)bind_19);
				// The IsSuccess trigger owns this setter; it overrides the style's TextColor only
				// while IsSuccess matches "True".
				__f_8_5.Setters.Add(new global::Microsoft.Maui.Controls.Setter() { Property = __pair21.Key, Value = __pair21.Value });
				coll6.Add((global::Microsoft.Maui.Controls.TriggerBase)__f_8_5);
				// The muted pair feeds the style's base TextColor setter, which a label shows
				// while neither trigger is active.
				__f_11_7.Property = global::Microsoft.Maui.Controls.Label.TextColorProperty;
				__f_12_24.Key = (string)"LpMutedLight";
				var __valueProvider64 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((global::System.Object)cro);
				// This chain has no trigger because the muted setter belongs directly to the
				// style; a new scope, sb93, is created for this pair.
				var __vptp64 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] { __f_9_80, __f_11_7, __f_0_7, __root }, (global::System.Object)typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[] { sb93 = new global::Microsoft.Maui.Controls.Internals.NameScope(), iNameScope }, (global::System.Object)cro);
				__valueProvider64.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), __vptp64);
				__valueProvider64.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), __vptp64);
				__valueProvider64.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo)new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(561, 17)));
				object bindObj_20 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)__f_12_24).ProvideValue((global::System.IServiceProvider)__valueProvider64);
				__f_9_80.Light = bindObj_20;
				__f_16_24.Key = (string)"LpMutedDark";
				var __valueProvider67 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((global::System.Object)cro);
				var __vptp67 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] { __f_9_80, __f_11_7, __f_0_7, __root }, (global::System.Object)typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[] { sb93, iNameScope }, (global::System.Object)cro);
				__valueProvider67.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), __vptp67);
				__valueProvider67.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), __vptp67);
				__valueProvider67.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo)new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(561, 17)));
				object bindObj_25 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)__f_16_24).ProvideValue((global::System.IServiceProvider)__valueProvider67);
				__f_9_80.Dark = bindObj_25;
				// The third theme binding combines the muted light and dark colors.
				global::Microsoft.Maui.Controls.AppThemeBinding bind_23 = new global::Microsoft.Maui.Controls.AppThemeBinding()
					{ Light = bindObj_20, Dark = bindObj_25 };
				__f_11_7.Value = bind_23;
				// This pair becomes a setter added directly to the style rather than to a trigger.
				var __pair25 = new global::System.Collections.Generic.KeyValuePair<global::Microsoft.Maui.Controls.BindableProperty, object>(global::Microsoft.Maui.Controls.Label.TextColorProperty, (object)bind_23);
				// <Setter Property="Label.TextColor" Value="{AppThemeBinding Light={StaticResource LpMutedLight}, Dark={StaticResource LpMutedDark}}"/>
				global::Microsoft.Maui.Controls.Setter __f_14_7 = new global::Microsoft.Maui.Controls.Setter()
					{ Property = __pair25.Key, Value = __pair25.Value };
				// The three base setters are added only after both triggers, in the order
				// FontFamily, FontSize, TextColor. An active trigger's TextColor takes precedence
				// over this base TextColor while its condition holds.
				__f_0_7.Setters.Add(__f_12_7);
				__f_0_7.Setters.Add(__f_13_7);
				__f_0_7.Setters.Add(__f_14_7);
				// The result is returned as object even though this method only ever produces a
				// Style.
				return __f_0_7;
			}
			
			/// <summary>
			/// Builds a Label style with no triggers: InterRegular at size 12 in the muted theme
			/// color. Its one AppThemeBinding is resolved from LpMutedLight and LpMutedDark, the
			/// same way as in the other methods.
			/// </summary>
			internal object ctg()
			{
				// @ TextColor="{AppThemeBinding Light={StaticResource LpMutedLight}, Dark={StaticResource LpMutedDark}}"
				global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension __f_2_24 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
				global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension __f_6_24 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
				global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension __f_0_20 = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
				// <Setter Property="Label.TextColor" Value="{AppThemeBinding Light={StaticResource LpMutedLight}, Dark={StaticResource LpMutedDark}}"/>
				global::Microsoft.Maui.Controls.Setter __f_3_7 = new global::Microsoft.Maui.Controls.Setter();
				// <Style TargetType="Label">
				global::Microsoft.Maui.Controls.Style __f_0_7 = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label));
				// One local name scope is enough here, since only one color pair is resolved.
				global::Microsoft.Maui.Controls.Internals.INameScope sb92;
				// <Setter Property="Label.FontFamily" Value="InterRegular"/>
				global::Microsoft.Maui.Controls.Setter __f_4_7 = new global::Microsoft.Maui.Controls.Setter()
					{ Property = global::Microsoft.Maui.Controls.Label.FontFamilyProperty, Value = "InterRegular" };
				// <Setter Property="Label.FontSize" Value="12"/>
				global::Microsoft.Maui.Controls.Setter __f_5_7 = new global::Microsoft.Maui.Controls.Setter()
					{ Property = global::Microsoft.Maui.Controls.Label.FontSizeProperty, Value = 12.0 };
				// The TextColor property is set before the lookups; the value follows once both
				// colors are resolved.
				__f_3_7.Property = global::Microsoft.Maui.Controls.Label.TextColorProperty;
				__f_2_24.Key = (string)"LpMutedLight";
				var __valueProvider36 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((global::System.Object)cro);
				// The parents run extension, setter, style, root, with no trigger in the chain;
				// sb92 is created here and reused by the dark lookup.
				var __vptp36 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] { __f_0_20, __f_3_7, __f_0_7, __root }, (global::System.Object)typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[] { sb92 = new global::Microsoft.Maui.Controls.Internals.NameScope(), iNameScope }, (global::System.Object)cro);
				__valueProvider36.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), __vptp36);
				__valueProvider36.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), __vptp36);
				__valueProvider36.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo)new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(579, 17)));
				object bindObj_5 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)__f_2_24).ProvideValue((global::System.IServiceProvider)__valueProvider36);
				// Keeps the light value both on the extension and in bindObj_5 for the theme
				// binding.
				__f_0_20.Light = bindObj_5;
				__f_6_24.Key = (string)"LpMutedDark";
				var __valueProvider39 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((global::System.Object)cro);
				var __vptp39 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] { __f_0_20, __f_3_7, __f_0_7, __root }, (global::System.Object)typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[] { sb92, iNameScope }, (global::System.Object)cro);
				__valueProvider39.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), __vptp39);
				__valueProvider39.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), __vptp39);
				__valueProvider39.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo)new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(579, 17)));
				object bindObj_10 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)__f_6_24).ProvideValue((global::System.IServiceProvider)__valueProvider39);
				// Both theme values are in hand; the AppThemeBinding below is what the label will
				// actually see.
				__f_0_20.Dark = bindObj_10;
				global::Microsoft.Maui.Controls.AppThemeBinding bind_14 = new global::Microsoft.Maui.Controls.AppThemeBinding()
					{ Light = bindObj_5, Dark = bindObj_10 };
				__f_3_7.Value = bind_14;
				var __pair16 = new global::System.Collections.Generic.KeyValuePair<global::Microsoft.Maui.Controls.BindableProperty, object>(global::Microsoft.Maui.Controls.Label.TextColorProperty, (object)bind_14);
				// Setters go in as FontFamily, FontSize, then TextColor; the TextColor setter is
				// made fresh from the resolved pair.
				__f_0_7.Setters.Add(__f_4_7);
				__f_0_7.Setters.Add(__f_5_7);
				__f_0_7.Setters.Add(new global::Microsoft.Maui.Controls.Setter() { Property = __pair16.Key, Value = __pair16.Value });
				return __f_0_7;
			}
			
			/// <summary>
			/// Matches the previous style except that the font family is InterMedium; the size of
			/// 12, the muted theme color and the setter order are the same. Only the attached
			/// markup position differs otherwise, so shared values have to be edited in both
			/// methods.
			/// </summary>
			internal object cth()
			{
				// @ TextColor="{AppThemeBinding Light={StaticResource LpMutedLight}, Dark={StaticResource LpMutedDark}}"
				global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension __f_2_24 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
				global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension __f_6_24 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
				global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension __f_0_20 = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
				// <Setter Property="Label.TextColor" Value="{AppThemeBinding Light={StaticResource LpMutedLight}, Dark={StaticResource LpMutedDark}}"/>
				global::Microsoft.Maui.Controls.Setter __f_3_7 = new global::Microsoft.Maui.Controls.Setter();
				// <Style TargetType="Label">
				global::Microsoft.Maui.Controls.Style __f_0_7 = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label));
				global::Microsoft.Maui.Controls.Internals.INameScope sb92;
				// <Setter Property="Label.FontFamily" Value="InterMedium"/>
				global::Microsoft.Maui.Controls.Setter __f_4_7 = new global::Microsoft.Maui.Controls.Setter()
					{ Property = global::Microsoft.Maui.Controls.Label.FontFamilyProperty, Value = "InterMedium" };
				// <Setter Property="Label.FontSize" Value="12"/>
				global::Microsoft.Maui.Controls.Setter __f_5_7 = new global::Microsoft.Maui.Controls.Setter()
					{ Property = global::Microsoft.Maui.Controls.Label.FontSizeProperty, Value = 12.0 };
				__f_3_7.Property = global::Microsoft.Maui.Controls.Label.TextColorProperty;
				__f_2_24.Key = (string)"LpMutedLight";
				var __valueProvider36 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((global::System.Object)cro);
				// Same chain as the previous method, with its own new sb92 scope, since locals are
				// not shared between methods.
				var __vptp36 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] { __f_0_20, __f_3_7, __f_0_7, __root }, (global::System.Object)typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[] { sb92 = new global::Microsoft.Maui.Controls.Internals.NameScope(), iNameScope }, (global::System.Object)cro);
				__valueProvider36.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), __vptp36);
				__valueProvider36.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), __vptp36);
				__valueProvider36.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo)new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(587, 17)));
				object bindObj_5 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)__f_2_24).ProvideValue((global::System.IServiceProvider)__valueProvider36);
				// The light value is stored on the extension and kept in bindObj_5 for the binding
				// below.
				__f_0_20.Light = bindObj_5;
				__f_6_24.Key = (string)"LpMutedDark";
				var __valueProvider39 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((global::System.Object)cro);
				var __vptp39 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] { __f_0_20, __f_3_7, __f_0_7, __root }, (global::System.Object)typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[] { sb92, iNameScope }, (global::System.Object)cro);
				__valueProvider39.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), __vptp39);
				__valueProvider39.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), __vptp39);
				__valueProvider39.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo)new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(587, 17)));
				object bindObj_10 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)__f_6_24).ProvideValue((global::System.IServiceProvider)__valueProvider39);
				__f_0_20.Dark = bindObj_10;
				// Combines the muted colors into this style's TextColor binding.
				global::Microsoft.Maui.Controls.AppThemeBinding bind_14 = new global::Microsoft.Maui.Controls.AppThemeBinding()
					{ Light = bindObj_5, Dark = bindObj_10 };
				__f_3_7.Value = bind_14;
				var __pair16 = new global::System.Collections.Generic.KeyValuePair<global::Microsoft.Maui.Controls.BindableProperty, object>(global::Microsoft.Maui.Controls.Label.TextColorProperty, (object)bind_14);
				// Setter order matches the sibling style: FontFamily, FontSize, TextColor.
				__f_0_7.Setters.Add(__f_4_7);
				__f_0_7.Setters.Add(__f_5_7);
				__f_0_7.Setters.Add(new global::Microsoft.Maui.Controls.Setter() { Property = __pair16.Key, Value = __pair16.Value });
				return __f_0_7;
			}
			
			/// <summary>
			/// Builds a Label style derived from the style stored under the key SignupStepLabel. It
			/// replaces the font with InterSemiBold and the text color with the accent theme pair.
			/// Any other setter the base defines is inherited unchanged.
			/// </summary>
			internal object cti()
			{
				// @ BasedOn="{StaticResource SignupStepLabel}"
				global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension __f_4_7 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
				// @ TextColor="{AppThemeBinding Light={StaticResource LpAccentLight}, Dark={StaticResource LpAccentDark}}"
				global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension __f_2_24 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
				global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension __f_4_24 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
				global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension __f_0_41 = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
				// <Setter Property="Label.TextColor" Value="{AppThemeBinding Light={StaticResource LpAccentLight}, Dark={StaticResource LpAccentDark}}"/>
				global::Microsoft.Maui.Controls.Setter __f_3_7 = new global::Microsoft.Maui.Controls.Setter();
				// <Style TargetType="Label" BasedOn="{StaticResource SignupStepLabel}">
				global::Microsoft.Maui.Controls.Style __f_0_7 = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label));
				global::Microsoft.Maui.Controls.Internals.INameScope sb92;
				global::Microsoft.Maui.Controls.Internals.INameScope sb93;
				// <Setter Property="Label.FontFamily" Value="InterSemiBold"/>
				global::Microsoft.Maui.Controls.Setter __f_5_7 = new global::Microsoft.Maui.Controls.Setter()
					{ Property = global::Microsoft.Maui.Controls.Label.FontFamilyProperty, Value = "InterSemiBold" };
				// The base style is resolved first, before any setter is added, so this lookup's
				// parent chain holds only the new style and the root.
				__f_4_7.Key = (string)"SignupStepLabel";
				var __valueProvider60 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((global::System.Object)cro);
				// The target property is Style.BasedOn. A fresh sb92 scope serves this lookup
				// alone, and sb93 is created later for the color pair.
				var __vptp60 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] { __f_0_7, __root }, (global::System.Object)typeof(global::Microsoft.Maui.Controls.Style).GetProperty("BasedOn"), new global::Microsoft.Maui.Controls.Internals.INameScope[] { sb92 = new global::Microsoft.Maui.Controls.Internals.NameScope(), iNameScope }, (global::System.Object)cro);
				__valueProvider60.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), __vptp60);
				__valueProvider60.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), __vptp60);
				__valueProvider60.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo)new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(590, 61)));
				// Resolves SignupStepLabel now, so that style must already be reachable when this
				// method runs.
				object basedOn_3 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)__f_4_7).ProvideValue((global::System.IServiceProvider)__valueProvider60);
				// The resolved resource is cast to Style; a resource of any other type under that
				// key makes this cast throw.
				__f_0_7.BasedOn = (global::Microsoft.Maui.Controls.Style)basedOn_3;
				// Setters on this style override the same properties from the base style, while
				// properties it leaves unset come from the base.
				__f_0_7.Setters.Add(__f_5_7);
				__f_3_7.Property = global::Microsoft.Maui.Controls.Label.TextColorProperty;
				__f_2_24.Key = (string)"LpAccentLight";
				var __valueProvider61 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((global::System.Object)cro);
				// Accent light lookup, with parents extension, setter, style, root and the newly
				// created scope sb93.
				var __vptp61 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] { __f_0_41, __f_3_7, __f_0_7, __root }, (global::System.Object)typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[] { sb93 = new global::Microsoft.Maui.Controls.Internals.NameScope(), iNameScope }, (global::System.Object)cro);
				__valueProvider61.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), __vptp61);
				__valueProvider61.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), __vptp61);
				__valueProvider61.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo)new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(593, 17)));
				object bindObj_5 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)__f_2_24).ProvideValue((global::System.IServiceProvider)__valueProvider61);
				// Stores the light accent on the extension; bindObj_5 also feeds the theme binding
				// below.
				__f_0_41.Light = bindObj_5;
				__f_4_24.Key = (string)"LpAccentDark";
				var __valueProvider62 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider((global::System.Object)cro);
				var __vptp62 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] { __f_0_41, __f_3_7, __f_0_7, __root }, (global::System.Object)typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[] { sb93, iNameScope }, (global::System.Object)cro);
				__valueProvider62.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), __vptp62);
				__valueProvider62.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), __vptp62);
				__valueProvider62.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider((global::System.Xml.IXmlLineInfo)new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(593, 17)));
				// Resolves LpAccentDark with the same parents and scope as the light lookup.
				object bindObj_11 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)__f_4_24).ProvideValue((global::System.IServiceProvider)__valueProvider62);
				__f_0_41.Dark = bindObj_11;
				// Pairs the accent colors into the theme binding used for TextColor.
				global::Microsoft.Maui.Controls.AppThemeBinding bind_17 = new global::Microsoft.Maui.Controls.AppThemeBinding()
					{ Light = bindObj_5, Dark = bindObj_11 };
				__f_3_7.Value = bind_17;
				var __pair19 = new global::System.Collections.Generic.KeyValuePair<global::Microsoft.Maui.Controls.BindableProperty, object>(global::Microsoft.Maui.Controls.Label.TextColorProperty, (object)bind_17);
				// TextColor is the second and last setter of this style's own, so it holds exactly
				// two setters on top of those it inherits.
				__f_0_7.Setters.Add(new global::Microsoft.Maui.Controls.Setter() { Property = __pair19.Key, Value = __pair19.Value });
				// Returns the derived style; its BasedOn link to SignupStepLabel was fixed at the
				// start of the method.
				return __f_0_7;
			}
		}
	}
}
