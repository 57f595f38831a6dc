/*
 * Builds a set of Style objects for a MAUI resource dictionary. Each method of the nested class
 * creates one Style for a single control type, fills its Setters and returns it typed as object.
 * Colour setters resolve two static resources, keyed LpAccentLight and LpAccentDark, and pair them
 * in an AppThemeBinding so the colour follows the light or dark theme. Label and Border styles
 * inherit from another named style through BasedOn, which is looked up while the method runs. Some
 * sizes go through OnIdiom so phones get smaller values. Every lookup is handed a service provider
 * built on cro, together with __root and the shared iNameScope.
 */
namespace __XamlGeneratedCode__ {
	public partial class __Type50D2D500E00ADA5C : global::Microsoft.Maui.Controls.ResourceDictionary {
		private sealed partial class ab {
			/// <summary>
			/// Creates a CheckBox style with two setters: Color bound to the theme's accent colour,
			/// and VerticalOptions set to Start. Every call constructs a new Style, so two calls
			/// return two separate instances with separate setter lists.
			/// </summary>
			internal object ctp() {
				global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension __ext0 = (new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension());
				global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension __ext1 = (new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension());
				global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension __ext2 = (new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension());
				global::Microsoft.Maui.Controls.Setter __st_1 = (new global::Microsoft.Maui.Controls.Setter());
				global::Microsoft.Maui.Controls.Style __st_2 = (new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.CheckBox)));
				// This fresh name scope is listed ahead of iNameScope in the scope array given to
				// both lookups below, so each lookup gets a scope of its own first.
				global::Microsoft.Maui.Controls.Internals.INameScope __ns0 = new global::Microsoft.Maui.Controls.Internals.NameScope();
				// __st_1 is not placed in the style's Setters. It appears in the parent-object
				// array passed to the value-target providers, which makes the Color setter the
				// context for the two colour lookups.
				__st_1.Property = global::Microsoft.Maui.Controls.CheckBox.ColorProperty;
				// The key is resolved right away by ProvideValue below, not later when the style
				// is applied. The resource must therefore be reachable when this method runs, or
				// the static resource lookup throws instead of returning a value.
				__ext0.Key = "LpAccentLight";
				// Each lookup gets its own service provider built on cro. The same value-target
				// provider is registered under both IReferenceProvider and IProvideValueTarget, so
				// either service can be requested from it.
				var __vp0 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
				// The object array lists the target first and then its parents out to __root. The
				// target property is AppThemeBindingExtension.Light, fetched by reflection, so the
				// string must match that property's name exactly or GetProperty yields null.
				var __vpp0 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] { __ext2, __st_1, __st_2, __root, }, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[] { __ns0, iNameScope, }, cro);
				__vp0.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), __vpp0);
				__vp0.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), __vpp0);
				// The line-info provider gives the lookup a position in the markup to report if
				// resolving the key fails.
				__vp0.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(646, 17)));
				object __f1bvar16_1_8_3_i;
				// Resolves LpAccentLight. The result is typed object, and the resolved instance is
				// handed on as it is to both the extension and the AppThemeBinding below.
				__f1bvar16_1_8_3_i = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)__ext0).ProvideValue(__vp0);
				__ext2.Light = __f1bvar16_1_8_3_i;
				__ext1.Key = "LpAccentDark";
				var __vp1 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
				// This provider matches the light one except that its target property is Dark, so
				// a failed dark lookup is reported against that property.
				var __vpp1 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] { __ext2, __st_1, __st_2, __root, }, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[] { __ns0, iNameScope, }, cro);
				__vp1.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), __vpp1);
				__vp1.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), __vpp1);
				__vp1.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(646, 17)));
				object __f1bvar17_1_8_3_i;
				// Resolves LpAccentDark with the same rules as the light lookup. Either key
				// missing stops the method before any setter is added.
				__f1bvar17_1_8_3_i = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)__ext1).ProvideValue(__vp1);
				__ext2.Dark = __f1bvar17_1_8_3_i;
				global::Microsoft.Maui.Controls.AppThemeBinding __f1bvar2;
				// The AppThemeBinding holds both resolved colours and yields Light or Dark
				// according to the app's current theme, switching when the theme changes. For
				// example, with the dark theme active the checkbox colour is whatever LpAccentDark
				// held at build time.
				__f1bvar2 = new global::Microsoft.Maui.Controls.AppThemeBinding();
				__f1bvar2.Light = __f1bvar16_1_8_3_i;
				__f1bvar2.Dark = __f1bvar17_1_8_3_i;
				// __st_1 and the setter below share this one AppThemeBinding instance, so both
				// refer to the same light/dark pair.
				__st_1.Value = __f1bvar2;
				global::Microsoft.Maui.Controls.Setter __f1bvar20_1_8_3_i;
				// A new Setter carrying the same binding is what enters the style's Setters. The
				// style ends up with exactly two entries: this one and VerticalOptions.
				__f1bvar20_1_8_3_i = new global::Microsoft.Maui.Controls.Setter();
				__f1bvar20_1_8_3_i.Property = global::Microsoft.Maui.Controls.CheckBox.ColorProperty;
				__f1bvar20_1_8_3_i.Value = __f1bvar2;
				__st_2.Setters.Add(__f1bvar20_1_8_3_i);
				global::Microsoft.Maui.Controls.Setter __f1bvar22_1_8_3_i;
				__f1bvar22_1_8_3_i = new global::Microsoft.Maui.Controls.Setter();
				__f1bvar22_1_8_3_i.Property = global::Microsoft.Maui.Controls.View.VerticalOptionsProperty;
				// Start places the checkbox at the top of its layout slot rather than using the
				// default vertical placement.
				__f1bvar22_1_8_3_i.Value = global::Microsoft.Maui.Controls.LayoutOptions.Start;
				__st_2.Setters.Add(__f1bvar22_1_8_3_i);
				// Returned as object, so a caller must cast it to Style before reading its
				// Setters.
				return __st_2;
			}
			/// <summary>
			/// Builds a Button style that draws only text. It has a transparent background, no
			/// border, a theme-following accent text colour, a named font at size 13, a height
			/// request of 44, and it is centred horizontally. Each call returns a new instance.
			/// </summary>
			internal object ctq() {
				global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension __ext0 = (new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension());
				global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension __ext1 = (new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension());
				global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension __ext2 = (new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension());
				global::Microsoft.Maui.Controls.Setter __st_1 = (new global::Microsoft.Maui.Controls.Setter());
				global::Microsoft.Maui.Controls.Style __st_2 = (new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Button)));
				global::Microsoft.Maui.Controls.Internals.INameScope __ns0 = new global::Microsoft.Maui.Controls.Internals.NameScope();
				global::Microsoft.Maui.Controls.Setter __i1_setter1 = (new global::Microsoft.Maui.Controls.Setter());
				__i1_setter1.Property = global::Microsoft.Maui.Controls.VisualElement.BackgroundColorProperty;
				// A transparent background combined with the zero BorderWidth below leaves only
				// the text visible. These two setters are added before the colour lookups, but
				// each targets a different property, so their order does not change the result.
				__i1_setter1.Value = global::Microsoft.Maui.Graphics.Colors.Transparent;
				__st_2.Setters.Add(__i1_setter1);
				global::Microsoft.Maui.Controls.Setter __i2_setter1 = (new global::Microsoft.Maui.Controls.Setter());
				__i2_setter1.Property = global::Microsoft.Maui.Controls.Button.BorderWidthProperty;
				__i2_setter1.Value = 0.0;
				__st_2.Setters.Add(__i2_setter1);
				__st_1.Property = global::Microsoft.Maui.Controls.Button.TextColorProperty;
				// Same light/dark accent lookup as the CheckBox style, here feeding TextColor
				// instead of Color.
				__ext0.Key = "LpAccentLight";
				var __vp0 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
				var __vpp0 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] { __ext2, __st_1, __st_2, __root, }, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[] { __ns0, iNameScope, }, cro);
				__vp0.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), __vpp0);
				__vp0.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), __vpp0);
				__vp0.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(656, 17)));
				object __f1bvar16_1_8_3_i;
				__f1bvar16_1_8_3_i = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)__ext0).ProvideValue(__vp0);
				__ext2.Light = __f1bvar16_1_8_3_i;
				__ext1.Key = "LpAccentDark";
				var __vp1 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
				var __vpp1 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] { __ext2, __st_1, __st_2, __root, }, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[] { __ns0, iNameScope, }, cro);
				__vp1.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), __vpp1);
				__vp1.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), __vpp1);
				__vp1.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(656, 17)));
				object __f1bvar17_1_8_3_i;
				__f1bvar17_1_8_3_i = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)__ext1).ProvideValue(__vp1);
				__ext2.Dark = __f1bvar17_1_8_3_i;
				global::Microsoft.Maui.Controls.AppThemeBinding __f1bvar2;
				__f1bvar2 = new global::Microsoft.Maui.Controls.AppThemeBinding();
				__f1bvar2.Light = __f1bvar16_1_8_3_i;
				__f1bvar2.Dark = __f1bvar17_1_8_3_i;
				// The shared AppThemeBinding goes both to __st_1 and to the TextColor setter that
				// is actually added to the style.
				__st_1.Value = __f1bvar2;
				global::Microsoft.Maui.Controls.Setter __f1bvar20_1_8_3_i;
				__f1bvar20_1_8_3_i = new global::Microsoft.Maui.Controls.Setter();
				__f1bvar20_1_8_3_i.Property = global::Microsoft.Maui.Controls.Button.TextColorProperty;
				__f1bvar20_1_8_3_i.Value = __f1bvar2;
				__st_2.Setters.Add(__f1bvar20_1_8_3_i);
				global::Microsoft.Maui.Controls.Setter __f1bvar22_1_8_3_i;
				__f1bvar22_1_8_3_i = new global::Microsoft.Maui.Controls.Setter();
				__f1bvar22_1_8_3_i.Property = global::Microsoft.Maui.Controls.Button.FontFamilyProperty;
				// The family is given only as the string InterSemiBold. Nothing in this method
				// checks that a font with that name exists.
				__f1bvar22_1_8_3_i.Value = "InterSemiBold";
				__st_2.Setters.Add(__f1bvar22_1_8_3_i);
				global::Microsoft.Maui.Controls.Setter __f1bvar24_1_8_3_i;
				__f1bvar24_1_8_3_i = new global::Microsoft.Maui.Controls.Setter();
				__f1bvar24_1_8_3_i.Property = global::Microsoft.Maui.Controls.Button.FontSizeProperty;
				// FontSize is a double in device-independent units, so the literal is written as
				// 13.0.
				__f1bvar24_1_8_3_i.Value = 13.0;
				__st_2.Setters.Add(__f1bvar24_1_8_3_i);
				global::Microsoft.Maui.Controls.Setter __f1bvar26_1_8_3_i;
				__f1bvar26_1_8_3_i = new global::Microsoft.Maui.Controls.Setter();
				__f1bvar26_1_8_3_i.Property = global::Microsoft.Maui.Controls.Button.PaddingProperty;
				// The two-argument Thickness is the horizontal/vertical form: 12 on left and
				// right, 0 on top and bottom. The button's height therefore comes from the 44
				// request below, not from padding.
				__f1bvar26_1_8_3_i.Value = new global::Microsoft.Maui.Thickness(12.0, 0.0);
				__st_2.Setters.Add(__f1bvar26_1_8_3_i);
				global::Microsoft.Maui.Controls.Setter __f1bvar28_1_8_3_i;
				__f1bvar28_1_8_3_i = new global::Microsoft.Maui.Controls.Setter();
				__f1bvar28_1_8_3_i.Property = global::Microsoft.Maui.Controls.VisualElement.HeightRequestProperty;
				// HeightRequest is a request. The parent layout can still give the button a
				// different height if its constraints force one.
				__f1bvar28_1_8_3_i.Value = 44.0;
				__st_2.Setters.Add(__f1bvar28_1_8_3_i);
				global::Microsoft.Maui.Controls.Setter __f1bvar30_1_8_3_i;
				__f1bvar30_1_8_3_i = new global::Microsoft.Maui.Controls.Setter();
				__f1bvar30_1_8_3_i.Property = global::Microsoft.Maui.Controls.View.HorizontalOptionsProperty;
				// Center sizes the button to its content width and centres it, instead of
				// stretching it across the parent.
				__f1bvar30_1_8_3_i.Value = global::Microsoft.Maui.Controls.LayoutOptions.Center;
				__st_2.Setters.Add(__f1bvar30_1_8_3_i);
				return __st_2;
			}
			/// <summary>
			/// Builds a Label style based on the AuthLogoWordmark style. It overrides FontSize per
			/// device idiom and tightens letter spacing.
			/// </summary>
			internal object ctr() {
				global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension __ext0 = (new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension());
				global::Microsoft.Maui.Controls.OnIdiom<double> __ext1 = (new global::Microsoft.Maui.Controls.OnIdiom<double>());
				global::Microsoft.Maui.Controls.Setter __st_1 = (new global::Microsoft.Maui.Controls.Setter());
				global::Microsoft.Maui.Controls.Style __st_2 = (new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label)));
				global::Microsoft.Maui.Controls.Internals.INameScope __ns0 = new global::Microsoft.Maui.Controls.Internals.NameScope();
				// BasedOn is resolved now through a static resource lookup and cast to Style. A
				// missing key makes the lookup fail, and a resource of another type under that key
				// throws InvalidCastException at the cast.
				__ext0.Key = "AuthLogoWordmark";
				var __vp0 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
				// Here the target property is Style.BasedOn, and the parent array holds only the
				// style and __root because no setter or binding sits between them.
				var __vpp0 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] { __st_2, __root, }, typeof(global::Microsoft.Maui.Controls.Style).GetProperty("BasedOn"), new global::Microsoft.Maui.Controls.Internals.INameScope[] { __ns0, iNameScope, }, cro);
				__vp0.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), __vpp0);
				__vp0.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), __vpp0);
				__vp0.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(667, 55)));
				object __f1bvar25 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)__ext0).ProvideValue(__vp0);
				__st_2.BasedOn = (global::Microsoft.Maui.Controls.Style)__f1bvar25;
				__st_1.Property = global::Microsoft.Maui.Controls.Label.FontSizeProperty;
				// OnIdiom uses Phone on phones and Default on every other idiom, since no other
				// idiom value is set. For example, a phone shows 34 and a tablet or desktop shows
				// 44.
				__ext1.Phone = 34.0;
				__ext1.Default = 44.0;
				__st_1.Value = __ext1;
				// The setter added to the style reuses the same OnIdiom instance that __st_1
				// holds.
				global::Microsoft.Maui.Controls.Setter __f1bvar30_1 = (new global::Microsoft.Maui.Controls.Setter());
				__f1bvar30_1.Property = global::Microsoft.Maui.Controls.Label.FontSizeProperty;
				__f1bvar30_1.Value = __ext1;
				__st_2.Setters.Add(__f1bvar30_1);
				// Setters in this style take precedence over any FontSize or CharacterSpacing set
				// by AuthLogoWordmark, because a derived style overrides its BasedOn style for the
				// same property.
				global::Microsoft.Maui.Controls.Setter __f1bvar32_1 = (new global::Microsoft.Maui.Controls.Setter());
				__f1bvar32_1.Property = global::Microsoft.Maui.Controls.Label.CharacterSpacingProperty;
				// A negative CharacterSpacing draws letters closer together, so -1.0 tightens the
				// wordmark.
				__f1bvar32_1.Value = (-1.0);
				__st_2.Setters.Add(__f1bvar32_1);
				return __st_2;
			}
			/// <summary>
			/// Builds a Label style based on AuthLogoTagline, with the same shape as the wordmark
			/// style. It sets font size 11 on phones and 13 elsewhere, and wide letter spacing.
			/// </summary>
			internal object cts() {
				global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension __ext0 = (new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension());
				global::Microsoft.Maui.Controls.OnIdiom<double> __ext1 = (new global::Microsoft.Maui.Controls.OnIdiom<double>());
				global::Microsoft.Maui.Controls.Setter __st_1 = (new global::Microsoft.Maui.Controls.Setter());
				global::Microsoft.Maui.Controls.Style __st_2 = (new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label)));
				global::Microsoft.Maui.Controls.Internals.INameScope __ns0 = new global::Microsoft.Maui.Controls.Internals.NameScope();
				// A missing AuthLogoTagline key, or a non-Style value under it, fails this method
				// in the same way as the wordmark lookup.
				__ext0.Key = "AuthLogoTagline";
				var __vp0 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
				var __vpp0 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] { __st_2, __root, }, typeof(global::Microsoft.Maui.Controls.Style).GetProperty("BasedOn"), new global::Microsoft.Maui.Controls.Internals.INameScope[] { __ns0, iNameScope, }, cro);
				__vp0.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), __vpp0);
				__vp0.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), __vpp0);
				__vp0.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(672, 54)));
				object __f1bvar25 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)__ext0).ProvideValue(__vp0);
				__st_2.BasedOn = (global::Microsoft.Maui.Controls.Style)__f1bvar25;
				__st_1.Property = global::Microsoft.Maui.Controls.Label.FontSizeProperty;
				// With only Phone and Default set, every non-phone idiom gets 13.
				__ext1.Phone = 11.0;
				__ext1.Default = 13.0;
				__st_1.Value = __ext1;
				global::Microsoft.Maui.Controls.Setter __f1bvar30_1 = (new global::Microsoft.Maui.Controls.Setter());
				__f1bvar30_1.Property = global::Microsoft.Maui.Controls.Label.FontSizeProperty;
				__f1bvar30_1.Value = __ext1;
				__st_2.Setters.Add(__f1bvar30_1);
				global::Microsoft.Maui.Controls.Setter __f1bvar32_1 = (new global::Microsoft.Maui.Controls.Setter());
				__f1bvar32_1.Property = global::Microsoft.Maui.Controls.Label.CharacterSpacingProperty;
				// A positive spacing of 2.4 spreads the letters apart, the opposite sign from the
				// wordmark's -1.0.
				__f1bvar32_1.Value = 2.4;
				__st_2.Setters.Add(__f1bvar32_1);
				return __st_2;
			}
			/// <summary>
			/// Builds a Border style based on AuthCard. It gives more padding on non-phone idioms
			/// and sets InputTransparent.
			/// </summary>
			internal object ctt() {
				global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension __ext0 = (new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension());
				global::Microsoft.Maui.Controls.OnIdiom<global::Microsoft.Maui.Thickness> __ext1 = (new global::Microsoft.Maui.Controls.OnIdiom<global::Microsoft.Maui.Thickness>());
				global::Microsoft.Maui.Controls.Setter __st_1 = (new global::Microsoft.Maui.Controls.Setter());
				global::Microsoft.Maui.Controls.Style __st_2 = (new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Border)));
				global::Microsoft.Maui.Controls.Internals.INameScope __ns0 = new global::Microsoft.Maui.Controls.Internals.NameScope();
				// AuthCard is looked up and cast to Style just as the Label styles fetch their
				// bases. A failure here means no style is returned.
				__ext0.Key = "AuthCard";
				var __vp0 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
				var __vpp0 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] { __st_2, __root, }, typeof(global::Microsoft.Maui.Controls.Style).GetProperty("BasedOn"), new global::Microsoft.Maui.Controls.Internals.INameScope[] { __ns0, iNameScope, }, cro);
				__vp0.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), __vpp0);
				__vp0.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), __vpp0);
				__vp0.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(679, 52)));
				object __f1bvar25 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)__ext0).ProvideValue(__vp0);
				__st_2.BasedOn = (global::Microsoft.Maui.Controls.Style)__f1bvar25;
				__st_1.Property = global::Microsoft.Maui.Controls.Border.PaddingProperty;
				// These use the horizontal/vertical Thickness form. Phones get 18 on every side,
				// and other idioms get 28 on left and right and 32 on top and bottom.
				__ext1.Phone = new global::Microsoft.Maui.Thickness(18.0, 18.0);
				__ext1.Default = new global::Microsoft.Maui.Thickness(28.0, 32.0);
				__st_1.Value = __ext1;
				global::Microsoft.Maui.Controls.Setter __f1bvar30_1 = (new global::Microsoft.Maui.Controls.Setter());
				__f1bvar30_1.Property = global::Microsoft.Maui.Controls.Border.PaddingProperty;
				// The padding setter shares the same OnIdiom instance as __st_1.
				__f1bvar30_1.Value = __ext1;
				__st_2.Setters.Add(__f1bvar30_1);
				global::Microsoft.Maui.Controls.Setter __f1bvar32_1 = (new global::Microsoft.Maui.Controls.Setter());
				__f1bvar32_1.Property = global::Microsoft.Maui.Controls.VisualElement.InputTransparentProperty;
				// With InputTransparent true, the Border itself does not take touch or click
				// input.
				__f1bvar32_1.Value = true;
				__st_2.Setters.Add(__f1bvar32_1);
				return __st_2;
			}
			/// <summary>
			/// Builds a Border style based on WelcomeCard. Its only setter of its own binds Stroke
			/// to the theme's accent colour.
			/// </summary>
			internal object ctu() {
				global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension __ext0 = (new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension());
				global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension __ext1 = (new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension());
				global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension __ext2 = (new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension());
				global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension __ext3 = (new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension());
				global::Microsoft.Maui.Controls.Setter __st_1 = (new global::Microsoft.Maui.Controls.Setter());
				global::Microsoft.Maui.Controls.Style __st_2 = (new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Border)));
				global::Microsoft.Maui.Controls.Internals.INameScope __ns0 = new global::Microsoft.Maui.Controls.Internals.NameScope();
				// A second name scope, __ns1, serves the two colour lookups, while __ns0 serves
				// the BasedOn lookup. Each group gets its own first scope ahead of iNameScope.
				global::Microsoft.Maui.Controls.Internals.INameScope __ns1 = new global::Microsoft.Maui.Controls.Internals.NameScope();
				__ext0.Key = "WelcomeCard";
				var __vp0 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
				var __vpp0 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] { __st_2, __root, }, typeof(global::Microsoft.Maui.Controls.Style).GetProperty("BasedOn"), new global::Microsoft.Maui.Controls.Internals.INameScope[] { __ns0, iNameScope, }, cro);
				__vp0.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), __vpp0);
				__vp0.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), __vpp0);
				__vp0.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(685, 59)));
				object __f1bvar31 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)__ext0).ProvideValue(__vp0);
				// If WelcomeCard also sets Stroke, the Stroke setter added below overrides it,
				// since a derived style wins over its base for the same property.
				__st_2.BasedOn = (global::Microsoft.Maui.Controls.Style)__f1bvar31;
				__st_1.Property = global::Microsoft.Maui.Controls.Border.StrokeProperty;
				__ext1.Key = "LpAccentLight";
				var __vp1 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
				var __vpp1 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] { __ext3, __st_1, __st_2, __root, }, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[] { __ns1, iNameScope, }, cro);
				__vp1.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), __vpp1);
				__vp1.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), __vpp1);
				__vp1.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(687, 17)));
				object __f1bvar35_1_11_7_i;
				// Resolves LpAccentLight against a provider whose target is
				// AppThemeBindingExtension.Light, with __st_1 and this style as the parent chain.
				__f1bvar35_1_11_7_i = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)__ext1).ProvideValue(__vp1);
				__ext3.Light = __f1bvar35_1_11_7_i;
				__ext2.Key = "LpAccentDark";
				var __vp2 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
				var __vpp2 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] { __ext3, __st_1, __st_2, __root, }, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[] { __ns1, iNameScope, }, cro);
				__vp2.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), __vpp2);
				__vp2.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), __vpp2);
				__vp2.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(687, 17)));
				object __f1bvar36_1_11_7_i;
				__f1bvar36_1_11_7_i = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)__ext2).ProvideValue(__vp2);
				__ext3.Dark = __f1bvar36_1_11_7_i;
				global::Microsoft.Maui.Controls.AppThemeBinding __f1bvar2;
				// The light and dark values go into one AppThemeBinding, so the stroke colour
				// switches with the app theme.
				__f1bvar2 = new global::Microsoft.Maui.Controls.AppThemeBinding();
				__f1bvar2.Light = __f1bvar35_1_11_7_i;
				__f1bvar2.Dark = __f1bvar36_1_11_7_i;
				__st_1.Value = __f1bvar2;
				global::Microsoft.Maui.Controls.Setter __f1bvar40_1 = (new global::Microsoft.Maui.Controls.Setter());
				// Only Stroke is set here. Any other Border property this style supplies comes
				// from WelcomeCard.
				__f1bvar40_1.Property = global::Microsoft.Maui.Controls.Border.StrokeProperty;
				__f1bvar40_1.Value = __f1bvar2;
				__st_2.Setters.Add(__f1bvar40_1);
				return __st_2;
			}
			/// <summary>
			/// Builds a style for TintedImage: a square of 24 on phones and 30 elsewhere, centred
			/// on both axes, and tinted with the theme accent colour.
			/// </summary>
			internal object ctw() {
				global::Microsoft.Maui.Controls.OnIdiom<double> __ext1 = (new global::Microsoft.Maui.Controls.OnIdiom<double>());
				global::Microsoft.Maui.Controls.Setter __i1_setter1 = (new global::Microsoft.Maui.Controls.Setter());
				// Width and height each use their own OnIdiom with identical values. Changing one
				// does not change the other, so both must be edited together to keep the image
				// square.
				global::Microsoft.Maui.Controls.OnIdiom<double> __ext3 = (new global::Microsoft.Maui.Controls.OnIdiom<double>());
				global::Microsoft.Maui.Controls.Setter __i1_setter2 = (new global::Microsoft.Maui.Controls.Setter());
				global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension __ext5 = (new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension());
				global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension __ext6 = (new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension());
				global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension __ext7 = (new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension());
				global::Microsoft.Maui.Controls.Setter __st_1 = (new global::Microsoft.Maui.Controls.Setter());
				global::Microsoft.Maui.Controls.Style __st_2 = (new global::Microsoft.Maui.Controls.Style(typeof(global::DraneTro.Mobile.Controls.TintedImage.TintedImage)));
				global::Microsoft.Maui.Controls.Internals.INameScope __ns0 = new global::Microsoft.Maui.Controls.Internals.NameScope();
				__i1_setter1.Property = global::Microsoft.Maui.Controls.VisualElement.WidthRequestProperty;
				__ext1.Phone = 24.0;
				__ext1.Default = 30.0;
				__i1_setter1.Value = __ext1;
				// The setter added to the style shares the width OnIdiom with __i1_setter1, which
				// itself is not added.
				global::Microsoft.Maui.Controls.Setter __i2_setter1 = (new global::Microsoft.Maui.Controls.Setter());
				__i2_setter1.Property = global::Microsoft.Maui.Controls.VisualElement.WidthRequestProperty;
				__i2_setter1.Value = __ext1;
				__st_2.Setters.Add(__i2_setter1);
				__i1_setter2.Property = global::Microsoft.Maui.Controls.VisualElement.HeightRequestProperty;
				__ext3.Phone = 24.0;
				__ext3.Default = 30.0;
				__i1_setter2.Value = __ext3;
				// The height setter that enters Setters likewise reuses __ext3, the height
				// OnIdiom.
				global::Microsoft.Maui.Controls.Setter __i1_setter18 = (new global::Microsoft.Maui.Controls.Setter());
				__i1_setter18.Property = global::Microsoft.Maui.Controls.VisualElement.HeightRequestProperty;
				__i1_setter18.Value = __ext3;
				__st_2.Setters.Add(__i1_setter18);
				global::Microsoft.Maui.Controls.Setter __i1_setter20 = (new global::Microsoft.Maui.Controls.Setter());
				// Centering on both axes keeps the fixed-size image in the middle of its slot
				// instead of stretching it.
				__i1_setter20.Property = global::Microsoft.Maui.Controls.View.HorizontalOptionsProperty;
				__i1_setter20.Value = global::Microsoft.Maui.Controls.LayoutOptions.Center;
				__st_2.Setters.Add(__i1_setter20);
				global::Microsoft.Maui.Controls.Setter __i1_setter22 = (new global::Microsoft.Maui.Controls.Setter());
				__i1_setter22.Property = global::Microsoft.Maui.Controls.View.VerticalOptionsProperty;
				__i1_setter22.Value = global::Microsoft.Maui.Controls.LayoutOptions.Center;
				__st_2.Setters.Add(__i1_setter22);
				// TintColorProperty receives the same LpAccentLight/LpAccentDark pair as the
				// CheckBox colour, the Button text and the WelcomeCard stroke, so all four styles
				// draw their accent from the same two keys.
				__st_1.Property = global::DraneTro.Mobile.Controls.TintedImage.TintedImage.TintColorProperty;
				__ext5.Key = "LpAccentLight";
				var __vp5 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
				var __vpp3 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] { __ext7, __st_1, __st_2, __root, }, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[] { __ns0, iNameScope, }, cro);
				__vp5.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), __vpp3);
				__vp5.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), __vpp3);
				__vp5.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(709, 17)));
				object __f1bvar35_1_11_7_i;
				__f1bvar35_1_11_7_i = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)__ext5).ProvideValue(__vp5);
				__ext7.Light = __f1bvar35_1_11_7_i;
				__ext6.Key = "LpAccentDark";
				var __vp6 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
				var __vpp4 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object[] { __ext7, __st_1, __st_2, __root, }, typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[] { __ns0, iNameScope, }, cro);
				__vp6.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), __vpp4);
				__vp6.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), __vpp4);
				__vp6.Add(typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(709, 17)));
				object __f1bvar36_1_11_7_i;
				// A missing LpAccentDark fails here, after the four size and position setters have
				// already been added to a style that is never returned.
				__f1bvar36_1_11_7_i = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)__ext6).ProvideValue(__vp6);
				__ext7.Dark = __f1bvar36_1_11_7_i;
				global::Microsoft.Maui.Controls.AppThemeBinding __f1bvar2;
				__f1bvar2 = new global::Microsoft.Maui.Controls.AppThemeBinding();
				__f1bvar2.Light = __f1bvar35_1_11_7_i;
				__f1bvar2.Dark = __f1bvar36_1_11_7_i;
				__st_1.Value = __f1bvar2;
				// The tint setter is added last, so the style ends with five setters: width,
				// height, horizontal and vertical placement, and tint.
				global::Microsoft.Maui.Controls.Setter __f1bvar40_1 = (new global::Microsoft.Maui.Controls.Setter());
				__f1bvar40_1.Property = global::DraneTro.Mobile.Controls.TintedImage.TintedImage.TintColorProperty;
				__f1bvar40_1.Value = __f1bvar2;
				__st_2.Setters.Add(__f1bvar40_1);
				// Returns the style as object, like every other method in this class, so it must
				// be cast to Style before use.
				return __st_2;
			}
		}
	}
}
