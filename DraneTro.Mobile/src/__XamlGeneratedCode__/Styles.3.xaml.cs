/*
 * Builds two theme-aware styles for a resource dictionary: one for Label in dck and one for Picker
 * in dcl. Each color setter looks up a light and a dark color by key through
 * StaticResourceExtension. Each lookup gets its own service provider, which lists the chain of
 * objects being built and the name scopes to search. The two results are then wrapped in an
 * AppThemeBinding, so the color follows the app theme. dcl also adds a CommonStates visual state
 * group whose Disabled state swaps in other colors. Both methods read dbx, __root and iNameScope
 * from the enclosing instance and build new objects on every call.
 */
namespace __XamlGeneratedCode__
{
    public partial class __Type3C204BD6F953FE0A : global::Microsoft.Maui.Controls.ResourceDictionary
    {
        private sealed partial class ai {

            /// <summary>
            /// Returns a Label Style, typed as object for the caller. It has one theme-dependent
            /// text color (MidnightBlue in light, White in dark), a font size of 24, and horizontal
            /// centering of both the view and its text.
            /// </summary>
            internal object dck() {
                    // obj2 and obj23 are the light and dark lookups, obj24 collects their results,
                    // obj25 is the setter being described, and obj26 is the style they all end up
                    // in.
                    var obj2 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension ();
                    var obj23 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension ();
                    var obj24 = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension ();
                    var obj25 = new global::Microsoft.Maui.Controls.Setter ();
                    var obj26 = new global::Microsoft.Maui.Controls.Style (typeof (global::Microsoft.Maui.Controls.Label));
                    // Empty local scope. It is searched before iNameScope when the lookups ask for
                    // named references.
                    global::Microsoft.Maui.Controls.Internals.INameScope namescope84 = new global::Microsoft.Maui.Controls.Internals.NameScope ();
                    // Fixes the target property on obj25 before any lookup runs, so the provider
                    // chain below already names a setter for TextColor.
                    obj25.Property = global::Microsoft.Maui.Controls.Label.TextColorProperty;
                    // Resource key for the light-theme color. If no dictionary reachable from the
                    // provider holds this key, the ProvideValue call below throws, so a renamed
                    // color fails when this method runs.
                    obj2.Key = "MidnightBlue";
                    // A fresh provider per lookup, rooted at dbx, so the light and dark lookups
                    // each report their own target property.
                    var xsp137 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider ((global::System.Object)(dbx));
                    // The parent chain runs from innermost to outermost: extension, setter, style,
                    // then __root. StaticResourceExtension walks these objects' resources when it
                    // searches for the key, and the target property is the extension's Light
                    // property.
                    var pvt115 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider (new global::System.Object [] {obj24, obj25, obj26, __root}, typeof (global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty ("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {namescope84, iNameScope}, (global::System.Object)dbx);
                    // The same provider object answers both reference lookups and
                    // provide-value-target queries.
                    xsp137.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), pvt115);
                    xsp137.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), pvt115);
                    // Attaches a fixed source position to the lookup so a failure can be reported
                    // against a location.
                    xsp137.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider (new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo (195, 38)));
                    // Resolves "MidnightBlue" to its stored value, such as a Color. The result is
                    // reused for both the extension and the binding below.
                    var obj27 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)obj2).ProvideValue (xsp137);
                    obj24.Light = obj27;
                    // Dark-theme key. The provider below differs from the light one only in naming
                    // the Dark property as the target.
                    obj23.Key = "White";
                    var xsp138 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider ((global::System.Object)(dbx));
                    var pvt116 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider (new global::System.Object [] {obj24, obj25, obj26, __root}, typeof (global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty ("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {namescope84, iNameScope}, (global::System.Object)(dbx));
                    xsp138.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), pvt116);
                    xsp138.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), pvt116);
                    xsp138.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider (new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo (195, 38)));
                    // Resolves "White" the same way. A missing key throws here as well.
                    var obj28 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)obj23).ProvideValue (xsp138);
                    obj24.Dark = obj28;
                    // AppThemeBinding picks Light or Dark from the current app theme and updates
                    // the property when the theme changes. For example, after switching to dark
                    // the label color becomes the "White" resource.
                    var obj29 = new global::Microsoft.Maui.Controls.AppThemeBinding () {
                        Light = obj27,
                        Dark  = obj28
                    };
                    // obj25 gets the binding too, which keeps the setter object named in the
                    // provider chain consistent with the resolved value.
                    obj25.Value = obj29;
                    // This setter, carrying the same property and binding, is the one placed in
                    // the style's Setters.
                    var obj30 = new global::Microsoft.Maui.Controls.Setter () {
                        Property = global::Microsoft.Maui.Controls.Label.TextColorProperty,
                        Value    = obj29
                    };
                    obj26.Setters.Add (obj30);
                    // FontSize is a double property, so the value is boxed as 24d. An int value
                    // here would not match the property's type.
                    var obj31 = new global::Microsoft.Maui.Controls.Setter () {
                        Property = global::Microsoft.Maui.Controls.Label.FontSizeProperty,
                        Value    = (global::System.Object)24d
                    };
                    obj26.Setters.Add (obj31);
                    // Centers the label's own box within its parent, so the label is only as wide
                    // as its text when space allows.
                    var obj32 = new global::Microsoft.Maui.Controls.Setter () {
                        Property = global::Microsoft.Maui.Controls.View.HorizontalOptionsProperty,
                        Value    = (global::System.Object)global::Microsoft.Maui.Controls.LayoutOptions.Center
                    };
                    obj26.Setters.Add (obj32);
                    // Centers the text inside the label's box. This matters when the box is wider
                    // than one line, for example when wrapped text fills the width.
                    var obj33 = new global::Microsoft.Maui.Controls.Setter () {
                        Property = global::Microsoft.Maui.Controls.Label.HorizontalTextAlignmentProperty,
                        Value    = (global::System.Object)global::Microsoft.Maui.TextAlignment.Center
                    };
                    obj26.Setters.Add (obj33);
                    // The caller receives a new Style targeting Label. Its setters apply only to
                    // Label and its subclasses.
                    return obj26;
                }
            /// <summary>
            /// Returns a Picker Style with theme-dependent text and title colors, transparent
            /// background, font, size 14 and a 44 by 44 minimum size. It also adds a CommonStates
            /// group in which the Disabled state overrides both colors. The enabled setters go
            /// straight into the style, while the disabled ones go into a VisualState that
            /// VisualStateManager applies only while the picker is not enabled.
            /// </summary>
            internal global::Microsoft.Maui.Controls.Style dcl() {
                    // Four lookup pairs are created up front: enabled text (obj3, obj34), enabled
                    // title (obj37, obj38), disabled text (obj42, obj47) and disabled title
                    // (obj43, obj46).
                    var obj3 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension ();
                    var obj34 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension ();
                    var obj35 = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension ();
                    var obj36 = new global::Microsoft.Maui.Controls.Setter ();
                    var obj37 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension ();
                    var obj38 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension ();
                    var obj39 = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension ();
                    var obj40 = new global::Microsoft.Maui.Controls.Setter ();
                    // obj41 and obj50 are the Normal and Disabled states, obj51 is their group,
                    // obj52 is the group list, and obj53 is the setter that carries the list.
                    var obj41 = new global::Microsoft.Maui.Controls.VisualState ();
                    var obj42 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension ();
                    var obj43 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension ();
                    var obj44 = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension ();
                    var obj45 = new global::Microsoft.Maui.Controls.Setter ();
                    var obj46 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension ();
                    var obj47 = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension ();
                    var obj48 = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension ();
                    var obj49 = new global::Microsoft.Maui.Controls.Setter ();
                    var obj50 = new global::Microsoft.Maui.Controls.VisualState ();
                    var obj51 = new global::Microsoft.Maui.Controls.VisualStateGroup ();
                    var obj52 = new global::Microsoft.Maui.Controls.VisualStateGroupList ();
                    var obj53 = new global::Microsoft.Maui.Controls.Setter ();
                    var obj54 = new global::Microsoft.Maui.Controls.Style (typeof (global::Microsoft.Maui.Controls.Picker));
                    // namescope89 and namescope90 are empty scopes used by the enabled-color
                    // lookups. namescope97 holds the state names and serves the disabled-color
                    // lookups.
                    global::Microsoft.Maui.Controls.Internals.INameScope namescope89 = new global::Microsoft.Maui.Controls.Internals.NameScope ();
                    global::Microsoft.Maui.Controls.Internals.INameScope namescope90 = new global::Microsoft.Maui.Controls.Internals.NameScope ();
                    global::Microsoft.Maui.Controls.Internals.INameScope namescope97 = new global::Microsoft.Maui.Controls.Internals.NameScope ();
                    // Registers the group and its two states by name in namescope97. Lookups that
                    // use this scope can then resolve them by these names.
                    namescope97.RegisterName ("CommonStates", obj52);
                    namescope97.RegisterName ("Normal", obj41);
                    namescope97.RegisterName ("Disabled", obj50);
                    // The enabled text color is Gray900 in light and White in dark.
                    obj36.Property = global::Microsoft.Maui.Controls.Picker.TextColorProperty;
                    obj3.Key = "Gray900";
                    var xsp139 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider ((global::System.Object)(dbx));
                    // The parent chain here is extension, setter, style, root. The style is obj54,
                    // which is created before this point, so the chain can reference it even
                    // though it has no setters yet.
                    var pvt117 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider (new global::System.Object [] {obj35, obj36, obj54, __root}, typeof (global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty ("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {namescope89, iNameScope}, (global::System.Object)(dbx));
                    xsp139.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), pvt117);
                    xsp139.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), pvt117);
                    xsp139.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider (new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo (202, 38)));
                    // A key missing from every reachable dictionary throws here, so the whole
                    // style fails to build.
                    var obj55 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)obj3).ProvideValue (xsp139);
                    obj35.Light = obj55;
                    obj34.Key = "White";
                    var xsp140 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider ((global::System.Object)(dbx));
                    var pvt118 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider (new global::System.Object [] {obj35, obj36, obj54, __root}, typeof (global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty ("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {namescope89, iNameScope}, (global::System.Object)(dbx));
                    xsp140.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), pvt118);
                    xsp140.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), pvt118);
                    xsp140.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider (new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo (202, 38)));
                    var obj56 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)obj34).ProvideValue (xsp140);
                    obj35.Dark = obj56;
                    // Same pattern as the Label color: the two resolved values become one
                    // AppThemeBinding that is re-evaluated whenever the theme changes.
                    var obj57 = new global::Microsoft.Maui.Controls.AppThemeBinding () {
                        Light = obj55,
                        Dark  = obj56
                    };
                    obj36.Value = obj57;
                    // The setter carrying the binding is added to the style directly, so it
                    // applies whenever no visual state overrides it.
                    var obj58 = new global::Microsoft.Maui.Controls.Setter () {
                        Property = global::Microsoft.Maui.Controls.Picker.TextColorProperty,
                        Value    = obj57
                    };
                    obj54.Setters.Add (obj58);
                    // The title is the placeholder text shown before a selection. Its color is
                    // Gray900 in light and Gray200 in dark.
                    obj40.Property = global::Microsoft.Maui.Controls.Picker.TitleColorProperty;
                    obj37.Key = "Gray900";
                    var xsp141 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider ((global::System.Object)(dbx));
                    // Uses namescope90 instead of namescope89. Otherwise it is the same chain as
                    // the text color lookup.
                    var pvt119 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider (new global::System.Object [] {obj39, obj40, obj54, __root}, typeof (global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty ("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {namescope90, iNameScope}, (global::System.Object)(dbx));
                    xsp141.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), pvt119);
                    xsp141.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), pvt119);
                    xsp141.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider (new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo (203, 39)));
                    var obj59 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)obj37).ProvideValue (xsp141);
                    obj39.Light = obj59;
                    // In the enabled state, the dark-theme title color differs from the dark-theme
                    // text color, which is White.
                    obj38.Key = "Gray200";
                    var xsp142 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider ((global::System.Object)(dbx));
                    var pvt120 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider (new global::System.Object [] {obj39, obj40, obj54, __root}, typeof (global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty ("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {namescope90, iNameScope}, (global::System.Object)(dbx));
                    xsp142.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), pvt120);
                    xsp142.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), pvt120);
                    xsp142.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider (new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo (203, 39)));
                    var obj60 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)obj38).ProvideValue (xsp142);
                    obj39.Dark = obj60;
                    var obj61 = new global::Microsoft.Maui.Controls.AppThemeBinding () {
                        Light = obj59,
                        Dark  = obj60
                    };
                    obj40.Value = obj61;
                    var obj62 = new global::Microsoft.Maui.Controls.Setter () {
                        Property = global::Microsoft.Maui.Controls.Picker.TitleColorProperty,
                        Value    = obj61
                    };
                    obj54.Setters.Add (obj62);
                    // Transparent lets whatever is behind the picker show through. This Color
                    // value needs no theme lookup.
                    var obj63 = new global::Microsoft.Maui.Controls.Setter () {
                        Property = global::Microsoft.Maui.Controls.VisualElement.BackgroundColorProperty,
                        Value    = (global::System.Object)global::Microsoft.Maui.Graphics.Colors.Transparent
                    };
                    obj54.Setters.Add (obj63);
                    // The font is set by name as a plain string. The name is resolved against the
                    // app's registered fonts when the text is rendered.
                    var obj64 = new global::Microsoft.Maui.Controls.Setter () {
                        Property = global::Microsoft.Maui.Controls.Picker.FontFamilyProperty,
                        Value    = (global::System.Object)"InterRegular"
                    };
                    obj54.Setters.Add (obj64);
                    // A font size of 14 is boxed as a double, as FontSize requires.
                    var obj65 = new global::Microsoft.Maui.Controls.Setter () {
                        Property = global::Microsoft.Maui.Controls.Picker.FontSizeProperty,
                        Value    = (global::System.Object)14d
                    };
                    obj54.Setters.Add (obj65);
                    // Sets a minimum height of 44 and a minimum width of 44. Layout can make the
                    // picker larger, but a minimum request keeps it from being laid out smaller
                    // than this.
                    var obj66 = new global::Microsoft.Maui.Controls.Setter () {
                        Property = global::Microsoft.Maui.Controls.VisualElement.MinimumHeightRequestProperty,
                        Value    = (global::System.Object)44d
                    };
                    obj54.Setters.Add (obj66);
                    var obj67 = new global::Microsoft.Maui.Controls.Setter () {
                        Property = global::Microsoft.Maui.Controls.VisualElement.MinimumWidthRequestProperty,
                        Value    = (global::System.Object)44d
                    };
                    obj54.Setters.Add (obj67);
                    // obj53 is the setter that will carry the state group list. It is listed in
                    // the disabled lookups' parent chain.
                    obj53.Property = global::Microsoft.Maui.Controls.VisualStateManager.VisualStateGroupsProperty;
                    // VisualStateManager recognizes the group name "CommonStates" together with
                    // the state names "Normal" and "Disabled". Renaming any of them stops the
                    // automatic state switching.
                    obj51.Name = "CommonStates";
                    // Normal has no setters. Moving back to Normal removes the Disabled overrides,
                    // and the style's base colors return.
                    obj41.Name = "Normal";
                    obj51.States.Add (obj41);
                    // The Disabled state is applied while the picker's IsEnabled is false.
                    obj50.Name = "Disabled";
                    obj49.Property = global::Microsoft.Maui.Controls.Picker.TextColorProperty;
                    // The disabled text color is Gray300 in light and Gray600 in dark. For
                    // example, in light theme an enabled picker shows Gray900 text, changes to
                    // Gray300 when disabled, and returns to Gray900 when enabled again.
                    obj42.Key = "Gray300";
                    var xsp143 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider ((global::System.Object)(dbx));
                    // The chain is longer here because the setter sits inside a state, group,
                    // group list, group setter and style, and it lists each of them from innermost
                    // outward. Lookups use namescope97 first.
                    var pvt121 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider (new global::System.Object [] {obj48, obj49, obj50, obj51, obj52, obj53, obj54, __root}, typeof (global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty ("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {namescope97, iNameScope}, (global::System.Object)(dbx));
                    xsp143.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), pvt121);
                    xsp143.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), pvt121);
                    xsp143.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider (new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo (215, 58)));
                    var obj68 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)obj42).ProvideValue (xsp143);
                    obj48.Light = obj68;
                    obj47.Key = "Gray600";
                    var xsp144 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider ((global::System.Object)(dbx));
                    var pvt122 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider (new global::System.Object [] {obj48, obj49, obj50, obj51, obj52, obj53, obj54, __root}, typeof (global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty ("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {namescope97, iNameScope}, (global::System.Object)(dbx));
                    xsp144.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), pvt122);
                    xsp144.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), pvt122);
                    xsp144.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider (new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo (215, 58)));
                    var obj69 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)obj47).ProvideValue (xsp144);
                    obj48.Dark = obj69;
                    // This binding is also theme-aware, so a disabled picker still follows theme
                    // changes.
                    var obj70 = new global::Microsoft.Maui.Controls.AppThemeBinding () {
                        Light = obj68,
                        Dark  = obj69
                    };
                    obj49.Value = obj70;
                    // This override setter is added to the Disabled state, not to the style, so it
                    // applies only while that state is active.
                    var obj71 = new global::Microsoft.Maui.Controls.Setter () {
                        Property = global::Microsoft.Maui.Controls.Picker.TextColorProperty,
                        Value    = obj70
                    };
                    obj50.Setters.Add (obj71);
                    // The disabled title color uses the same Gray300 and Gray600 pair as the
                    // disabled text color.
                    obj45.Property = global::Microsoft.Maui.Controls.Picker.TitleColorProperty;
                    obj43.Key = "Gray300";
                    var xsp145 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider ((global::System.Object)(dbx));
                    // The innermost entries are this lookup's own extension (obj44) and setter
                    // (obj45), followed by the shared state chain.
                    var pvt123 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider (new global::System.Object [] {obj44, obj45, obj50, obj51, obj52, obj53, obj54, __root}, typeof (global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty ("Light"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {namescope97, iNameScope}, (global::System.Object)(dbx));
                    xsp145.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), pvt123);
                    xsp145.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), pvt123);
                    xsp145.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider (new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo (216, 59)));
                    var obj72 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)obj43).ProvideValue (xsp145);
                    obj44.Light = obj72;
                    obj46.Key = "Gray600";
                    var xsp146 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider ((global::System.Object)(dbx));
                    var pvt124 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider (new global::System.Object [] {obj44, obj45, obj50, obj51, obj52, obj53, obj54, __root}, typeof (global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty ("Dark"), new global::Microsoft.Maui.Controls.Internals.INameScope[] {namescope97, iNameScope}, (global::System.Object)(dbx));
                    xsp146.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), pvt124);
                    xsp146.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), pvt124);
                    xsp146.Add (typeof (global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider (new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo (216, 59)));
                    var obj73 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)obj46).ProvideValue (xsp146);
                    obj44.Dark = obj73;
                    // The light and dark values resolved above are combined into the title binding
                    // for the Disabled state.
                    var obj74 = new global::Microsoft.Maui.Controls.AppThemeBinding () {
                        Light = obj72,
                        Dark  = obj73
                    };
                    obj45.Value = obj74;
                    var obj75 = new global::Microsoft.Maui.Controls.Setter () {
                        Property = global::Microsoft.Maui.Controls.Picker.TitleColorProperty,
                        Value    = obj74
                    };
                    // Both disabled overrides are in place before the state joins the group, so
                    // the group never holds a Disabled state without its setters.
                    obj50.Setters.Add (obj75);
                    // The group now holds two states, Normal and Disabled.
                    obj51.States.Add (obj50);
                    // The list holds a single group.
                    obj52.Add (obj51);
                    // The same list object is assigned to obj53 and to the setter below.
                    obj53.Value = obj52;
                    // The group list is attached through VisualStateGroupsProperty. When the style
                    // is applied, each Picker receives the state groups from this setter.
                    var obj76 = new global::Microsoft.Maui.Controls.Setter () {
                        Property = global::Microsoft.Maui.Controls.VisualStateManager.VisualStateGroupsProperty,
                        Value    = (global::System.Object)obj52
                    };
                    // This is the last setter. The style now has eight: text color, title color,
                    // background, font family, font size, minimum height, minimum width and the
                    // state groups.
                    obj54.Setters.Add (obj76);
                    // The caller receives a new Style targeting Picker.
                    return obj54;
                }
        }
    }
}
