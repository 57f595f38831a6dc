/*
 * Builds two page styles, one for NavigationPage and one for TabbedPage, each made of color
 * setters whose value switches between a light-theme and a dark-theme color. For every setter, the
 * code resolves two named resources with a StaticResourceExtension, one for Light and one for
 * Dark. Each lookup gets its own service provider carrying the target chain, a pair of name scopes
 * and a source position. The two results are then wrapped in an AppThemeBinding that becomes the
 * setter's value. Both methods read the same fields dbx, iNameScope and __root when building
 * providers, keep no state of their own between calls, and return a new Style on every call.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Graphics;
namespace
	__XamlGeneratedCode__ {
		public partial class __Type3C204BD6F953FE0A : global::Microsoft.Maui.Controls.ResourceDictionary {
			private sealed partial class ai {
			/// <summary>
			/// Returns a NavigationPage style with three theme-switching setters: bar background,
			/// bar text and icon color. Worked example: in light theme the bar resolves to the
			/// "White" resource with "Gray200" text and icons. In dark theme it resolves to
			/// "OffBlack" with "White" text and icons.
			/// </summary>
			internal Style dcy()
			{
				// Because TargetType is NavigationPage, every setter below must use a bindable
				// property that NavigationPage exposes. ApplyToDerivedTypes is not set, so it
				// keeps its default.
				var __that = new Style(typeof(global::Microsoft.Maui.Controls.NavigationPage));
				// There is one fresh name scope per setter block: __nameScope for the background,
				// __nameScope1 for the text and __nameScope2 for the icon. Each is placed ahead of
				// the shared iNameScope in its scope arrays, so adding a setter block means adding
				// a matching scope here.
				global::Microsoft.Maui.Controls.Internals.INameScope __nameScope = new global::Microsoft.Maui.Controls.Internals.NameScope();
				global::Microsoft.Maui.Controls.Internals.INameScope __nameScope1 = new global::Microsoft.Maui.Controls.Internals.NameScope();
				global::Microsoft.Maui.Controls.Internals.INameScope __nameScope2 = new global::Microsoft.Maui.Controls.Internals.NameScope();

				// This extension object receives Light and then Dark below. It also sits first in
				// every target chain of this block, so the providers report it as the object whose
				// property is being resolved.
				var __val = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
				// The property is fixed before any lookup so the setter can appear in the target
				// chain while its value is still unresolved. Value is assigned only after both
				// lookups have produced the binding.
				var __setter = new global::Microsoft.Maui.Controls.Setter () {Property = global::Microsoft.Maui.Controls.NavigationPage.BarBackgroundColorProperty};
				// A separate provider is built for each lookup because IProvideValueTarget reports
				// one target property per provider: Light here, Dark for the next lookup.
				var __serviceProvider = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider (dbx);
				// The object array runs from innermost to outermost: the extension, the setter,
				// the style, then __root. The property argument finds
				// AppThemeBindingExtension.Light by name through reflection, so GetProperty would
				// return null if no property had that exact name.
				var __target = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider (new object[] { __val, __setter, __that, __root }, typeof (global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty ("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[] { __nameScope, iNameScope }, dbx);
				__serviceProvider.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), __target);
				__serviceProvider.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), __target);
				// The line-info provider attaches a source position to this lookup. Both lookups
				// of one setter carry the same position, so a failure in either is reported
				// against the same place.
				__serviceProvider.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider (new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo (434, 47)));
				// The "White" key is resolved once, at this moment, from resources reachable
				// through the provider. The resulting object is fixed into this Style, so
				// replacing that resource later does not update it. If no resource has the key,
				// ProvideValue throws and dcy returns nothing.
				var __value = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension () {Key = "White"}.ProvideValue (__serviceProvider);
				// The resolved object, not the key, is stored. The same object is passed to the
				// AppThemeBinding below, so the extension and the binding hold identical Light
				// values.
				__val.Light = __value;
				var __serviceProvider1 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider (dbx);
				var __target1 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider (new object[] { __val, __setter, __that, __root }, typeof (global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty ("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[] { __nameScope, iNameScope }, dbx);
				__serviceProvider1.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), __target1);
				__serviceProvider1.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), __target1);
				__serviceProvider1.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider (new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo (434, 47)));
				// The dark background resolves "OffBlack" through its own provider, whose target
				// property is Dark. It runs after the Light lookup, so a missing "White" key fails
				// first.
				var __value1 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension () {Key = "OffBlack"}.ProvideValue (__serviceProvider1);
				__val.Dark = __value1;
				// AppThemeBinding keeps both resolved values and chooses Light or Dark from the
				// application's requested theme. It reapplies the value when the theme changes
				// while the app is running. No Default value is set here.
				var __binding = new global::Microsoft.Maui.Controls.AppThemeBinding () {Light = __value, Dark = __value1,};
				__setter.Value = __binding;
				var __value2 = new global::Microsoft.Maui.Controls.Setter () {Property = global::Microsoft.Maui.Controls.NavigationPage.BarBackgroundColorProperty, Value = __binding,};
				// Each of the three setters targets a different property, so their insertion order
				// does not change the outcome.
				__that.Setters.Add(__value2);

				// This block sets the bar text color with the same pattern, using __nameScope1 and
				// its own source position. It resolves "Gray200" for Light and "White" for Dark.
				var __val1 = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
				var __setter1 = new global::Microsoft.Maui.Controls.Setter () {Property = global::Microsoft.Maui.Controls.NavigationPage.BarTextColorProperty};
				var __serviceProvider2 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider (dbx);
				var __target2 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider (new object[] { __val1, __setter1, __that, __root }, typeof (global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty ("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[] { __nameScope1, iNameScope }, dbx);
				__serviceProvider2.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), __target2);
				__serviceProvider2.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), __target2);
				__serviceProvider2.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider (new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo (435, 41)));
				// Worked example: in light theme, the "Gray200" text sits on the "White"
				// background set by the first block. In dark theme, "White" text sits on
				// "OffBlack".
				var __value3 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension () {Key = "Gray200"}.ProvideValue (__serviceProvider2);
				__val1.Light = __value3;
				var __serviceProvider3 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider (dbx);
				var __target3 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider (new object[] { __val1, __setter1, __that, __root }, typeof (global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty ("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[] { __nameScope1, iNameScope }, dbx);
				__serviceProvider3.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), __target3);
				__serviceProvider3.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), __target3);
				__serviceProvider3.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider (new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo (435, 41)));
				var __value4 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension () {Key = "White"}.ProvideValue (__serviceProvider3);
				__val1.Dark = __value4;
				// A new binding is built for this setter. Its Light and Dark slots hold the
				// objects just resolved for the text color, independent of the background binding.
				var __binding1 = new global::Microsoft.Maui.Controls.AppThemeBinding () {Light = __value3, Dark = __value4,};
				__setter1.Value = __binding1;
				var __value5 = new global::Microsoft.Maui.Controls.Setter () {Property = global::Microsoft.Maui.Controls.NavigationPage.BarTextColorProperty, Value = __binding1,};
				__that.Setters.Add(__value5);

				// This block sets the icon color. Its Light and Dark keys are the same as the text
				// block's ("Gray200" and "White"), so icons and bar text follow the same key pair
				// in both themes.
				var __val2 = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
				var __setter2 = new global::Microsoft.Maui.Controls.Setter () {Property = global::Microsoft.Maui.Controls.NavigationPage.IconColorProperty};
				var __serviceProvider4 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider (dbx);
				var __target4 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider (new object[] { __val2, __setter2, __that, __root }, typeof (global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty ("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[] { __nameScope2, iNameScope }, dbx);
				__serviceProvider4.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), __target4);
				__serviceProvider4.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), __target4);
				__serviceProvider4.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider (new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo (436, 38)));
				// This is a separate lookup of "Gray200" through its own provider, rather than a
				// reuse of the text block's result. The icon setter therefore has its own
				// resolution with its own source position.
				var __value6 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension () {Key = "Gray200"}.ProvideValue (__serviceProvider4);
				__val2.Light = __value6;
				var __serviceProvider5 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider (dbx);
				var __target5 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider (new object[] { __val2, __setter2, __that, __root }, typeof (global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty ("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[] { __nameScope2, iNameScope }, dbx);
				__serviceProvider5.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), __target5);
				__serviceProvider5.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), __target5);
				__serviceProvider5.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider (new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo (436, 38)));
				var __value7 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension () {Key = "White"}.ProvideValue (__serviceProvider5);
				__val2.Dark = __value7;
				// This setter gets its own AppThemeBinding instance even though its keys match the
				// text binding's. Changing one setter's binding does not touch the other.
				var __binding2 = new global::Microsoft.Maui.Controls.AppThemeBinding () {Light = __value6, Dark = __value7,};
				__setter2.Value = __binding2;
				var __value8 = new global::Microsoft.Maui.Controls.Setter () {Property = global::Microsoft.Maui.Controls.NavigationPage.IconColorProperty, Value = __binding2,};
				// After this add the Style holds exactly three setters: background, text and icon.
				__that.Setters.Add(__value8);
				// Returns the finished Style. Every call repeats all six lookups and builds new
				// setters and bindings, so two calls never share setter objects.
				return __that;
			}

			/// <summary>
			/// Returns a TabbedPage style with four theme-switching setters: bar background, bar
			/// text, unselected tab color and selected tab color. Worked example: in light theme,
			/// selected tabs resolve "Gray950" and unselected tabs "Gray200". In dark theme the
			/// pair swaps to "Gray200" and "Gray950", so the two tab states never use the same key
			/// in either theme.
			/// </summary>
			internal Style dcz()
			{
				// Because TargetType is TabbedPage, each setter below uses a bindable property
				// declared on TabbedPage.
				var __that = new Style(typeof(global::Microsoft.Maui.Controls.TabbedPage));
				// There are four name scopes, one per setter block, used in the same order as the
				// blocks: background, text, unselected and selected.
				global::Microsoft.Maui.Controls.Internals.INameScope __nameScope = new global::Microsoft.Maui.Controls.Internals.NameScope();
				global::Microsoft.Maui.Controls.Internals.INameScope __nameScope1 = new global::Microsoft.Maui.Controls.Internals.NameScope();
				global::Microsoft.Maui.Controls.Internals.INameScope __nameScope2 = new global::Microsoft.Maui.Controls.Internals.NameScope();
				global::Microsoft.Maui.Controls.Internals.INameScope __nameScope3 = new global::Microsoft.Maui.Controls.Internals.NameScope();

				var __val = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
				// The background setter resolves "White" for Light and "Gray950" for Dark. Its
				// lookups share __nameScope and one source position.
				var __setter = new global::Microsoft.Maui.Controls.Setter () {Property = global::Microsoft.Maui.Controls.TabbedPage.BarBackgroundColorProperty};
				var __serviceProvider = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider (dbx);
				var __target = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider (new object[] { __val, __setter, __that, __root }, typeof (global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty ("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[] { __nameScope, iNameScope }, dbx);
				__serviceProvider.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), __target);
				__serviceProvider.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), __target);
				__serviceProvider.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider (new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo (440, 47)));
				var __value = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension () {Key = "White"}.ProvideValue (__serviceProvider);
				__val.Light = __value;
				var __serviceProvider1 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider (dbx);
				var __target1 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider (new object[] { __val, __setter, __that, __root }, typeof (global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty ("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[] { __nameScope, iNameScope }, dbx);
				__serviceProvider1.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), __target1);
				__serviceProvider1.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), __target1);
				__serviceProvider1.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider (new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo (440, 47)));
				// "Gray950" is also the dark unselected-tab key and the light selected-tab key
				// below. Changing that resource before this method runs affects all three
				// settings.
				var __value1 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension () {Key = "Gray950"}.ProvideValue (__serviceProvider1);
				__val.Dark = __value1;
				var __binding = new global::Microsoft.Maui.Controls.AppThemeBinding () {Light = __value, Dark = __value1,};
				__setter.Value = __binding;
				var __value2 = new global::Microsoft.Maui.Controls.Setter () {Property = global::Microsoft.Maui.Controls.TabbedPage.BarBackgroundColorProperty, Value = __binding,};
				__that.Setters.Add(__value2);

				// The text setter follows the same pattern with __nameScope1. It is the only place
				// in this document where the "Magenta" key is used.
				var __val1 = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
				var __setter1 = new global::Microsoft.Maui.Controls.Setter () {Property = global::Microsoft.Maui.Controls.TabbedPage.BarTextColorProperty};
				var __serviceProvider2 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider (dbx);
				var __target2 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider (new object[] { __val1, __setter1, __that, __root }, typeof (global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty ("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[] { __nameScope1, iNameScope }, dbx);
				__serviceProvider2.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), __target2);
				__serviceProvider2.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), __target2);
				__serviceProvider2.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider (new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo (441, 41)));
				// In light theme the bar text resolves to "Magenta" on a "White" bar. In dark
				// theme it resolves to "White" on "Gray950".
				var __value3 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension () {Key = "Magenta"}.ProvideValue (__serviceProvider2);
				__val1.Light = __value3;
				var __serviceProvider3 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider (dbx);
				var __target3 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider (new object[] { __val1, __setter1, __that, __root }, typeof (global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty ("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[] { __nameScope1, iNameScope }, dbx);
				__serviceProvider3.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), __target3);
				__serviceProvider3.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), __target3);
				__serviceProvider3.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider (new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo (441, 41)));
				var __value4 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension () {Key = "White"}.ProvideValue (__serviceProvider3);
				__val1.Dark = __value4;
				var __binding1 = new global::Microsoft.Maui.Controls.AppThemeBinding () {Light = __value3, Dark = __value4,};
				__setter1.Value = __binding1;
				var __value5 = new global::Microsoft.Maui.Controls.Setter () {Property = global::Microsoft.Maui.Controls.TabbedPage.BarTextColorProperty, Value = __binding1,};
				__that.Setters.Add(__value5);

				// The unselected-tab setter uses __nameScope2. Its Light key "Gray200" and Dark
				// key "Gray950" are the reverse of the selected-tab setter's.
				var __val2 = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
				var __setter2 = new global::Microsoft.Maui.Controls.Setter () {Property = global::Microsoft.Maui.Controls.TabbedPage.UnselectedTabColorProperty};
				var __serviceProvider4 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider (dbx);
				var __target4 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider (new object[] { __val2, __setter2, __that, __root }, typeof (global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty ("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[] { __nameScope2, iNameScope }, dbx);
				__serviceProvider4.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), __target4);
				__serviceProvider4.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), __target4);
				__serviceProvider4.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider (new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo (442, 47)));
				// This "Gray200" lookup has its own provider and source position, so a failure
				// here is reported apart from the other "Gray200" lookups.
				var __value6 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension () {Key = "Gray200"}.ProvideValue (__serviceProvider4);
				__val2.Light = __value6;
				var __serviceProvider5 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider (dbx);
				var __target5 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider (new object[] { __val2, __setter2, __that, __root }, typeof (global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty ("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[] { __nameScope2, iNameScope }, dbx);
				__serviceProvider5.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), __target5);
				__serviceProvider5.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), __target5);
				__serviceProvider5.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider (new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo (442, 47)));
				var __value7 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension () {Key = "Gray950"}.ProvideValue (__serviceProvider5);
				__val2.Dark = __value7;
				var __binding2 = new global::Microsoft.Maui.Controls.AppThemeBinding () {Light = __value6, Dark = __value7,};
				__setter2.Value = __binding2;
				var __value8 = new global::Microsoft.Maui.Controls.Setter () {Property = global::Microsoft.Maui.Controls.TabbedPage.UnselectedTabColorProperty, Value = __binding2,};
				__that.Setters.Add(__value8);

				// The selected-tab setter uses __nameScope3 with "Gray950" for Light and "Gray200"
				// for Dark. This swap against the unselected setter keeps the two tab states apart
				// in both themes.
				var __val3 = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
				var __setter3 = new global::Microsoft.Maui.Controls.Setter () {Property = global::Microsoft.Maui.Controls.TabbedPage.SelectedTabColorProperty};
				var __serviceProvider6 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider (dbx);
				var __target6 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider (new object[] { __val3, __setter3, __that, __root }, typeof (global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty ("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[] { __nameScope3, iNameScope }, dbx);
				__serviceProvider6.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), __target6);
				__serviceProvider6.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), __target6);
				__serviceProvider6.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider (new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo (443, 45)));
				// The Light target property here belongs to __val3, the fourth extension object.
				// Each block's providers point only at that block's extension and setter.
				var __value9 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension () {Key = "Gray950"}.ProvideValue (__serviceProvider6);
				__val3.Light = __value9;
				var __serviceProvider7 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider (dbx);
				var __target7 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider (new object[] { __val3, __setter3, __that, __root }, typeof (global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty ("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[] { __nameScope3, iNameScope }, dbx);
				__serviceProvider7.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), __target7);
				__serviceProvider7.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), __target7);
				__serviceProvider7.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider (new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo (443, 45)));
				var __value10 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension () {Key = "Gray200"}.ProvideValue (__serviceProvider7);
				__val3.Dark = __value10;
				// This binding pairs the selected-tab values. Like the other three, it switches
				// between Light and Dark when the app theme changes, with no Default value.
				var __binding3 = new global::Microsoft.Maui.Controls.AppThemeBinding () {Light = __value9, Dark = __value10,};
				__setter3.Value = __binding3;
				var __value11 = new global::Microsoft.Maui.Controls.Setter () {Property = global::Microsoft.Maui.Controls.TabbedPage.SelectedTabColorProperty, Value = __binding3,};
				// After this add the Style holds exactly four setters, each targeting a different
				// TabbedPage property.
				__that.Setters.Add(__value11);
				// Returns a new Style on each call. All eight resource lookups run again, and a
				// missing key anywhere throws before the Style is returned.
				return __that;
			}
			}
		}
	}
