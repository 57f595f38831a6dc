/*
 * Builds seven styles, one per method: labels, vertical and horizontal dividers, and a button.
 * Each call creates and returns a new Style typed as object. Theme-dependent colors follow one
 * pattern: two StaticResourceExtension lookups, keyed by a light and a dark resource name, are
 * resolved through a XamlServiceProvider and combined into an AppThemeBinding carried by a
 * TextColor or Color setter, so the shown color follows the app theme. Two methods instead resolve
 * one keyed resource as the style's BasedOn and then add a few overriding setters. Every lookup
 * receives the enclosing instance's cro, __root and iNameScope members, and every key must resolve
 * when the method runs.
 */
namespace __XamlGeneratedCode__ {
    using System;
    using Microsoft.Maui.Controls;
    using Microsoft.Maui.Controls.Xaml;
    
    [global::Microsoft.Maui.Controls.Xaml.XamlFilePathAttribute("Resources\\Styles\\Components.xaml")]
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]  // Don't show compiler generated classes in expansions/completions
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Maui.Controls.SourceGen", "1.0.0.0")]
    public partial class __Type50D2D500E00ADA5C : global::Microsoft.Maui.Controls.ResourceDictionary {
        
        private sealed partial class @__Type50D2D500E00ADA5C_0
        {
            /// <summary>
            /// Returns a Label style for a small one-line caption: size 11 semibold uppercase text
            /// with 0.2 character spacing, centered, cut short after one line. Its color comes from
            /// the LpMutedLight or LpMutedDark resource depending on the theme. Every call builds a
            /// new Style and new setters, so styles returned by separate calls share no setter
            /// objects.
            /// </summary>
            internal object CreateMutedCaptionLabelStyle()
            {
            // Two separate lookup objects are needed because each keeps its own Key and is
            // resolved on its own, Light first and Dark second.
            global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension _LpMutedLight_Key_P0_ext = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
            global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension _LpMutedDark_Key_P1_ext = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
            // _Color_ext is placed first in the parent chain passed to both lookups, and it
            // receives each resolved value in turn. The setter added to the style uses a separate
            // AppThemeBinding built from the same two values.
            global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension _Color_ext = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
            // setter0 gets the TextColor property and the final binding, and it stands between
            // _Color_ext and style0 in the parent chain. The setter actually added to the style is
            // a different one, built at the end with the same binding.
            global::Microsoft.Maui.Controls.Setter setter0 = new global::Microsoft.Maui.Controls.Setter();
            // The target type fixes which element type the style can be applied to. Every setter
            // below uses a bindable property that Label exposes.
            global::Microsoft.Maui.Controls.Style style0 = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label));
            var __nameScope = new global::Microsoft.Maui.Controls.Internals.NameScope();
            var __nameScope1 = new global::Microsoft.Maui.Controls.Internals.NameScope();
            var __nameScope2 = new global::Microsoft.Maui.Controls.Internals.NameScope();
            var __nameScope3 = new global::Microsoft.Maui.Controls.Internals.NameScope();
            var __nameScope4 = new global::Microsoft.Maui.Controls.Internals.NameScope();
            var __nameScope5 = new global::Microsoft.Maui.Controls.Internals.NameScope();
            var __nameScope6 = new global::Microsoft.Maui.Controls.Internals.NameScope();
            var __nameScope7 = new global::Microsoft.Maui.Controls.Internals.NameScope();
            // Of the scopes created in this method, only __nameScope8 is passed on to the lookups.
            // It is the first entry in each scope list, ahead of iNameScope.
            global::Microsoft.Maui.Controls.Internals.INameScope __nameScope8 = new global::Microsoft.Maui.Controls.Internals.NameScope();
            // A style applies its setters when it is attached. A value set directly on a Label
            // still takes precedence over the style's value for that property.
            global::Microsoft.Maui.Controls.Setter setter1 = new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.Label.FontFamilyProperty, Value = "InterSemiBold"};
            style0.Setters.Add(setter1);
            // 11d is a double literal, which matches FontSize's double type. A plain 11 would box
            // as an int instead.
            global::Microsoft.Maui.Controls.Setter setter2 = new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.Label.FontSizeProperty, Value = 11d};
            style0.Setters.Add(setter2);
            // Uppercase changes only the displayed text. A Text of "Total" shows as "TOTAL", while
            // the Text property keeps its original casing.
            global::Microsoft.Maui.Controls.Setter setter3 = new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.Label.TextTransformProperty, Value = global::Microsoft.Maui.TextTransform.Uppercase};
            style0.Setters.Add(setter3);
            // A spacing of 0.2 adds that amount between characters. It is kept the same as in the
            // danger label style so the two uppercase styles match.
            global::Microsoft.Maui.Controls.Setter setter4 = new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.Label.CharacterSpacingProperty, Value = 0.2d};
            style0.Setters.Add(setter4);
            // Center alignment works together with the one-line limit below: short captions sit in
            // the middle, and long ones are clipped rather than wrapped.
            global::Microsoft.Maui.Controls.Setter setter5 = new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.Label.HorizontalTextAlignmentProperty, Value = global::Microsoft.Maui.TextAlignment.Center};
            style0.Setters.Add(setter5);
            // TailTruncation combined with MaxLines 1 keeps the label to a single line. If the
            // text is wider than the space, its end is replaced by an ellipsis.
            global::Microsoft.Maui.Controls.Setter setter6 = new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.Label.LineBreakModeProperty, Value = global::Microsoft.Maui.LineBreakMode.TailTruncation};
            style0.Setters.Add(setter6);
            // MaxLines is an int property, so this value is an int literal and not a double like
            // the sizes above.
            global::Microsoft.Maui.Controls.Setter setter7 = new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.Label.MaxLinesProperty, Value = 1};
            style0.Setters.Add(setter7);
            // The property is assigned before either lookup runs. That way the setter in the
            // parent chain already names the property being styled.
            setter0.Property = global::Microsoft.Maui.Controls.Label.TextColorProperty;
            // The key must be set before ProvideValue, because the lookup searches resource
            // dictionaries by this key. If no dictionary holds the key, the lookup throws instead
            // of returning a value.
            _LpMutedLight_Key_P0_ext.Key = "LpMutedLight";
            // Each lookup gets a fresh provider holding the services the extension queries. The
            // target and reference services share one SimpleValueTargetProvider, and a line-info
            // entry gives the source position reported if the lookup fails.
            global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider xamlServiceProvider0 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
            // The parent chain lists objects from innermost to outermost, from the theme extension
            // out to __root. The target property is AppThemeBindingExtension.Light, which tells
            // the lookup which slot it is filling.
            global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider simpleValueTargetProvider0 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object [] {_Color_ext, setter0, style0, __root}, (global::System.Object)(typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light")), new global::Microsoft.Maui.Controls.Internals.INameScope [] {__nameScope8, iNameScope}, cro);
            xamlServiceProvider0.Add (typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), simpleValueTargetProvider0);
            xamlServiceProvider0.Add (typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), simpleValueTargetProvider0);
            // The position passed here is attached to any parse error this lookup raises, so a
            // missing key points back to the element that declared the color.
            xamlServiceProvider0.Add (typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2827, 17)));
            // ProvideValue returns whatever object is stored under the key. The result is not
            // cast, because the Light and Dark properties of AppThemeBinding accept any object.
            global::System.Object _Color_Light_value = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)_LpMutedLight_Key_P0_ext).ProvideValue(xamlServiceProvider0);
            _Color_ext.Light = _Color_Light_value;
            // The Dark lookup repeats the same steps with its own provider. Only the key and the
            // target property differ; the parent chain and the scopes are the same.
            _LpMutedDark_Key_P1_ext.Key = "LpMutedDark";
            global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider xamlServiceProvider1 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
            global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider simpleValueTargetProvider1 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object [] {_Color_ext, setter0, style0, __root}, (global::System.Object)(typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark")), new global::Microsoft.Maui.Controls.Internals.INameScope [] {__nameScope8, iNameScope}, cro);
            xamlServiceProvider1.Add (typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), simpleValueTargetProvider1);
            xamlServiceProvider1.Add (typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), simpleValueTargetProvider1);
            xamlServiceProvider1.Add (typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2827, 17)));
            global::System.Object _Color_Dark_value = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)_LpMutedDark_Key_P1_ext).ProvideValue(xamlServiceProvider1);
            _Color_ext.Dark = _Color_Dark_value;
            // The binding is built from the two resolved values, not read back from _Color_ext. At
            // run time it returns Light or Dark according to the app's current theme and switches
            // when the theme changes.
            global::Microsoft.Maui.Controls.AppThemeBinding _Color_value0 = new global::Microsoft.Maui.Controls.AppThemeBinding () {Light = _Color_Light_value, Dark = _Color_Dark_value};
            // setter0 gets the same binding instance as the setter added below. Both therefore
            // point to one shared AppThemeBinding object.
            setter0.Value = _Color_value0;
            // The setter added here, not setter0, is the one that reaches the style. It becomes
            // the eighth and last setter, after the seven fixed ones.
            global::Microsoft.Maui.Controls.Setter setter8 = new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.Label.TextColorProperty, Value = _Color_value0};
            style0.Setters.Add(setter8);
            // The caller receives the style as object and must cast it to Style before using it as
            // one.
            return style0;
            }
            /// <summary>
            /// Returns a BoxView style for a thin vertical line, one unit wide, that stretches to
            /// the height its container gives it. Its color comes from LpBorderLight or
            /// LpBorderDark depending on the theme.
            /// </summary>
            internal object CreateVerticalDividerStyle()
            {
            global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension _LpBorderLight_Key_P0_ext = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
            global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension _LpBorderDark_Key_P1_ext = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
            global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension _Color_ext = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
            global::Microsoft.Maui.Controls.Setter setter0 = new global::Microsoft.Maui.Controls.Setter();
            // The style targets BoxView, which draws a plain filled rectangle. The rectangle's
            // size comes from the setters below, and its color comes from the theme binding.
            global::Microsoft.Maui.Controls.Style style0 = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.BoxView));
            var __nameScope = new global::Microsoft.Maui.Controls.Internals.NameScope();
            var __nameScope1 = new global::Microsoft.Maui.Controls.Internals.NameScope();
            var __nameScope2 = new global::Microsoft.Maui.Controls.Internals.NameScope();
            // __nameScope3 is the scope passed on to both lookups in this method, ahead of
            // iNameScope.
            global::Microsoft.Maui.Controls.Internals.INameScope __nameScope3 = new global::Microsoft.Maui.Controls.Internals.NameScope();
            // A WidthRequest of 1 sets the line's thickness. Unlike the horizontal divider, no
            // margin is set, so the line keeps exactly the slot width its layout gives it.
            global::Microsoft.Maui.Controls.Setter setter1 = new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.VisualElement.WidthRequestProperty, Value = 1d};
            style0.Setters.Add(setter1);
            // VerticalOptions.Fill makes the line's height follow the space its container offers.
            // In a row 48 units tall, the line is 48 units tall.
            global::Microsoft.Maui.Controls.Setter setter2 = new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.View.VerticalOptionsProperty, Value = global::Microsoft.Maui.Controls.LayoutOptions.Fill};
            style0.Setters.Add(setter2);
            // BoxView draws with its Color property, so the theme binding targets ColorProperty
            // and not a text color.
            setter0.Property = global::Microsoft.Maui.Controls.BoxView.ColorProperty;
            // Both divider styles use the LpBorderLight and LpBorderDark keys, so changing those
            // resources recolors vertical and horizontal dividers alike.
            _LpBorderLight_Key_P0_ext.Key = "LpBorderLight";
            global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider xamlServiceProvider0 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
            // The parent chain has the same shape as in the caption style: theme extension,
            // setter, style, then __root. The target property is AppThemeBindingExtension.Light.
            global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider simpleValueTargetProvider0 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object [] {_Color_ext, setter0, style0, __root}, (global::System.Object)(typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light")), new global::Microsoft.Maui.Controls.Internals.INameScope [] {__nameScope3, iNameScope}, cro);
            xamlServiceProvider0.Add (typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), simpleValueTargetProvider0);
            xamlServiceProvider0.Add (typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), simpleValueTargetProvider0);
            xamlServiceProvider0.Add (typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2850, 17)));
            // If LpBorderLight cannot be found from this chain, the call throws, and the style is
            // never returned.
            global::System.Object _Color_Light_value = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)_LpBorderLight_Key_P0_ext).ProvideValue(xamlServiceProvider0);
            _Color_ext.Light = _Color_Light_value;
            _LpBorderDark_Key_P1_ext.Key = "LpBorderDark";
            global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider xamlServiceProvider1 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
            // The Dark lookup differs from the Light one only in its key and its target property.
            global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider simpleValueTargetProvider1 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object [] {_Color_ext, setter0, style0, __root}, (global::System.Object)(typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark")), new global::Microsoft.Maui.Controls.Internals.INameScope [] {__nameScope3, iNameScope}, cro);
            xamlServiceProvider1.Add (typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), simpleValueTargetProvider1);
            xamlServiceProvider1.Add (typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), simpleValueTargetProvider1);
            xamlServiceProvider1.Add (typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2850, 17)));
            global::System.Object _Color_Dark_value = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)_LpBorderDark_Key_P1_ext).ProvideValue(xamlServiceProvider1);
            _Color_ext.Dark = _Color_Dark_value;
            // The binding holds the two border values and resolves to one of them according to the
            // active theme.
            global::Microsoft.Maui.Controls.AppThemeBinding _Color_value0 = new global::Microsoft.Maui.Controls.AppThemeBinding () {Light = _Color_Light_value, Dark = _Color_Dark_value};
            setter0.Value = _Color_value0;
            // The color setter is added last, after the width and fill setters, so the style ends
            // up with three setters.
            global::Microsoft.Maui.Controls.Setter setter3 = new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.BoxView.ColorProperty, Value = _Color_value0};
            style0.Setters.Add(setter3);
            return style0;
            }
            /// <summary>
            /// Returns a BoxView style for a horizontal line one unit tall, with negative left and
            /// right margins. It uses the same border color resources as the vertical divider.
            /// </summary>
            internal object CreateHorizontalDividerStyle()
            {
            global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension _LpBorderLight_Key_P0_ext = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
            global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension _LpBorderDark_Key_P1_ext = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
            global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension _Color_ext = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
            global::Microsoft.Maui.Controls.Setter setter0 = new global::Microsoft.Maui.Controls.Setter();
            global::Microsoft.Maui.Controls.Style style0 = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.BoxView));
            var __nameScope = new global::Microsoft.Maui.Controls.Internals.NameScope();
            var __nameScope1 = new global::Microsoft.Maui.Controls.Internals.NameScope();
            var __nameScope2 = new global::Microsoft.Maui.Controls.Internals.NameScope();
            global::Microsoft.Maui.Controls.Internals.INameScope __nameScope3 = new global::Microsoft.Maui.Controls.Internals.NameScope();
            // HeightRequest sets the thickness here, where the vertical divider uses WidthRequest
            // instead.
            global::Microsoft.Maui.Controls.Setter setter1 = new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.VisualElement.HeightRequestProperty, Value = 1d};
            style0.Setters.Add(setter1);
            // The two-argument Thickness sets left and right to -4 and top and bottom to 0. When
            // the line fills a slot 100 units wide, it is drawn about 108 units wide, reaching 4
            // units past each edge.
            global::Microsoft.Maui.Controls.Setter setter2 = new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.View.MarginProperty, Value = new global::Microsoft.Maui.Thickness (-4d, 0)};
            style0.Setters.Add(setter2);
            // As in the vertical divider, the theme binding targets BoxView's Color property.
            setter0.Property = global::Microsoft.Maui.Controls.BoxView.ColorProperty;
            // This is the same key as in the vertical divider, so both dividers share one light
            // color.
            _LpBorderLight_Key_P0_ext.Key = "LpBorderLight";
            global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider xamlServiceProvider0 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
            // The chain runs from the theme extension through setter0 and the style out to __root.
            // __nameScope3 leads the scope list.
            global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider simpleValueTargetProvider0 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object [] {_Color_ext, setter0, style0, __root}, (global::System.Object)(typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light")), new global::Microsoft.Maui.Controls.Internals.INameScope [] {__nameScope3, iNameScope}, cro);
            xamlServiceProvider0.Add (typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), simpleValueTargetProvider0);
            xamlServiceProvider0.Add (typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), simpleValueTargetProvider0);
            xamlServiceProvider0.Add (typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2857, 17)));
            // The Light value is resolved first and is stored both on _Color_ext and in the local
            // variable used for the binding.
            global::System.Object _Color_Light_value = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)_LpBorderLight_Key_P0_ext).ProvideValue(xamlServiceProvider0);
            _Color_ext.Light = _Color_Light_value;
            // The Dark key is set just before its own lookup, in the same way as the Light key.
            _LpBorderDark_Key_P1_ext.Key = "LpBorderDark";
            global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider xamlServiceProvider1 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
            global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider simpleValueTargetProvider1 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object [] {_Color_ext, setter0, style0, __root}, (global::System.Object)(typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark")), new global::Microsoft.Maui.Controls.Internals.INameScope [] {__nameScope3, iNameScope}, cro);
            xamlServiceProvider1.Add (typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), simpleValueTargetProvider1);
            xamlServiceProvider1.Add (typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), simpleValueTargetProvider1);
            xamlServiceProvider1.Add (typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2857, 17)));
            global::System.Object _Color_Dark_value = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)_LpBorderDark_Key_P1_ext).ProvideValue(xamlServiceProvider1);
            _Color_ext.Dark = _Color_Dark_value;
            // This binding is a new object, separate from the one built in the vertical divider,
            // even though both hold values from the same keys.
            global::Microsoft.Maui.Controls.AppThemeBinding _Color_value0 = new global::Microsoft.Maui.Controls.AppThemeBinding () {Light = _Color_Light_value, Dark = _Color_Dark_value};
            setter0.Value = _Color_value0;
            // The color setter is added after the height and margin setters.
            global::Microsoft.Maui.Controls.Setter setter3 = new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.BoxView.ColorProperty, Value = _Color_value0};
            style0.Setters.Add(setter3);
            return style0;
            }
            /// <summary>
            /// Returns a Label style for warning text: size 13 semibold uppercase with 0.2
            /// character spacing, vertically centered in its slot. Its color comes from
            /// LpDangerLight or LpDangerDark depending on the theme.
            /// </summary>
            internal object CreateDangerLabelStyle()
            {
            global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension _LpDangerLight_Key_P0_ext = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
            global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension _LpDangerDark_Key_P1_ext = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
            global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension _Color_ext = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
            global::Microsoft.Maui.Controls.Setter setter0 = new global::Microsoft.Maui.Controls.Setter();
            global::Microsoft.Maui.Controls.Style style0 = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label));
            var __nameScope = new global::Microsoft.Maui.Controls.Internals.NameScope();
            var __nameScope1 = new global::Microsoft.Maui.Controls.Internals.NameScope();
            var __nameScope2 = new global::Microsoft.Maui.Controls.Internals.NameScope();
            var __nameScope3 = new global::Microsoft.Maui.Controls.Internals.NameScope();
            var __nameScope4 = new global::Microsoft.Maui.Controls.Internals.NameScope();
            var __nameScope5 = new global::Microsoft.Maui.Controls.Internals.NameScope();
            // __nameScope6 is the only scope in this method passed to the lookups, ahead of
            // iNameScope.
            global::Microsoft.Maui.Controls.Internals.INameScope __nameScope6 = new global::Microsoft.Maui.Controls.Internals.NameScope();
            // This style shares its font family, uppercase transform and character spacing with
            // the caption style. It is larger and sets no line limit or horizontal alignment, so
            // long text can wrap.
            global::Microsoft.Maui.Controls.Setter setter1 = new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.Label.FontFamilyProperty, Value = "InterSemiBold"};
            style0.Setters.Add(setter1);
            // A size of 13 matches the muted label style, and is two steps larger than the caption
            // style's 11.
            global::Microsoft.Maui.Controls.Setter setter2 = new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.Label.FontSizeProperty, Value = 13d};
            style0.Setters.Add(setter2);
            global::Microsoft.Maui.Controls.Setter setter3 = new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.Label.TextTransformProperty, Value = global::Microsoft.Maui.TextTransform.Uppercase};
            style0.Setters.Add(setter3);
            global::Microsoft.Maui.Controls.Setter setter4 = new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.Label.CharacterSpacingProperty, Value = 0.2d};
            style0.Setters.Add(setter4);
            // VerticalOptions.Center places the label in the middle of a taller row instead of at
            // its top.
            global::Microsoft.Maui.Controls.Setter setter5 = new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.View.VerticalOptionsProperty, Value = global::Microsoft.Maui.Controls.LayoutOptions.Center};
            style0.Setters.Add(setter5);
            // The text color is the only value in this style that depends on the theme.
            setter0.Property = global::Microsoft.Maui.Controls.Label.TextColorProperty;
            // The danger keys are resolved the same way as the muted and border keys. Only the key
            // names differ.
            _LpDangerLight_Key_P0_ext.Key = "LpDangerLight";
            global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider xamlServiceProvider0 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
            // The target property here is AppThemeBindingExtension.Light, so the resolved value
            // becomes the light-theme color.
            global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider simpleValueTargetProvider0 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object [] {_Color_ext, setter0, style0, __root}, (global::System.Object)(typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light")), new global::Microsoft.Maui.Controls.Internals.INameScope [] {__nameScope6, iNameScope}, cro);
            xamlServiceProvider0.Add (typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), simpleValueTargetProvider0);
            xamlServiceProvider0.Add (typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), simpleValueTargetProvider0);
            xamlServiceProvider0.Add (typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2878, 17)));
            global::System.Object _Color_Light_value = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)_LpDangerLight_Key_P0_ext).ProvideValue(xamlServiceProvider0);
            _Color_ext.Light = _Color_Light_value;
            _LpDangerDark_Key_P1_ext.Key = "LpDangerDark";
            global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider xamlServiceProvider1 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
            // The target property here is AppThemeBindingExtension.Dark, with the same chain and
            // scopes as the Light lookup.
            global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider simpleValueTargetProvider1 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object [] {_Color_ext, setter0, style0, __root}, (global::System.Object)(typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark")), new global::Microsoft.Maui.Controls.Internals.INameScope [] {__nameScope6, iNameScope}, cro);
            xamlServiceProvider1.Add (typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), simpleValueTargetProvider1);
            xamlServiceProvider1.Add (typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), simpleValueTargetProvider1);
            xamlServiceProvider1.Add (typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2878, 17)));
            global::System.Object _Color_Dark_value = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)_LpDangerDark_Key_P1_ext).ProvideValue(xamlServiceProvider1);
            _Color_ext.Dark = _Color_Dark_value;
            // The binding is built only after both values have resolved. If either lookup throws,
            // no binding and no style are produced.
            global::Microsoft.Maui.Controls.AppThemeBinding _Color_value0 = new global::Microsoft.Maui.Controls.AppThemeBinding () {Light = _Color_Light_value, Dark = _Color_Dark_value};
            setter0.Value = _Color_value0;
            // The color setter is added last, so it becomes the sixth setter after the five fixed
            // ones.
            global::Microsoft.Maui.Controls.Setter setter6 = new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.Label.TextColorProperty, Value = _Color_value0};
            style0.Setters.Add(setter6);
            return style0;
            }
            /// <summary>
            /// Returns a Label style that inherits all setters from the resource keyed PayAmount
            /// and changes only the font size, setting it to 32.
            /// </summary>
            internal object CreateLargePayAmountStyle()
            {
            global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension _PayAmount_Key_P0_ext = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
            global::Microsoft.Maui.Controls.Style style0 = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label));
            var __nameScope = new global::Microsoft.Maui.Controls.Internals.NameScope();
            // __nameScope1 is the scope passed to the lookup, ahead of iNameScope.
            global::Microsoft.Maui.Controls.Internals.INameScope __nameScope1 = new global::Microsoft.Maui.Controls.Internals.NameScope();
            var __nameScope2 = new global::Microsoft.Maui.Controls.Internals.NameScope();
            // The key is resolved right away, so PayAmount must already be defined somewhere this
            // lookup can reach when the method runs.
            _PayAmount_Key_P0_ext.Key = "PayAmount";
            global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider xamlServiceProvider0 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
            // Here the parent chain is just the style and __root, and the target property is
            // Style.BasedOn, because the lookup fills in the base style rather than a color.
            global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider simpleValueTargetProvider0 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object [] {style0, __root}, (global::System.Object)(typeof(global::Microsoft.Maui.Controls.Style).GetProperty("BasedOn")), new global::Microsoft.Maui.Controls.Internals.INameScope [] {__nameScope1, iNameScope}, cro);
            xamlServiceProvider0.Add (typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), simpleValueTargetProvider0);
            xamlServiceProvider0.Add (typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), simpleValueTargetProvider0);
            xamlServiceProvider0.Add (typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2882, 55)));
            // The resolved object is returned as object and has to be cast before it can become
            // the base style.
            global::System.Object style_BasedOn_value = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)_PayAmount_Key_P0_ext).ProvideValue(xamlServiceProvider0);
            // If PayAmount refers to something other than a Style, this explicit cast throws an
            // InvalidCastException.
            style0.BasedOn = (global::Microsoft.Maui.Controls.Style)style_BasedOn_value;
            // A setter in the derived style overrides the base style's setter for the same
            // property. Whatever font size PayAmount sets is replaced by 32, while its other
            // setters still apply.
            global::Microsoft.Maui.Controls.Setter setter0 = new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.Label.FontSizeProperty, Value = 32d};
            style0.Setters.Add(setter0);
            return style0;
            }
            /// <summary>
            /// Returns a Label style for secondary text: size 13 semibold in the muted color. It
            /// has no transform, spacing, alignment or line limit, unlike the caption style that
            /// uses the same color keys.
            /// </summary>
            internal object CreateMutedLabelStyle()
            {
            global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension _LpMutedLight_Key_P0_ext = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
            global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension _LpMutedDark_Key_P1_ext = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
            global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension _Color_ext = new global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension();
            global::Microsoft.Maui.Controls.Setter setter0 = new global::Microsoft.Maui.Controls.Setter();
            global::Microsoft.Maui.Controls.Style style0 = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label));
            var __nameScope = new global::Microsoft.Maui.Controls.Internals.NameScope();
            var __nameScope1 = new global::Microsoft.Maui.Controls.Internals.NameScope();
            var __nameScope2 = new global::Microsoft.Maui.Controls.Internals.NameScope();
            // __nameScope3 is the scope handed on to both color lookups in this method.
            global::Microsoft.Maui.Controls.Internals.INameScope __nameScope3 = new global::Microsoft.Maui.Controls.Internals.NameScope();
            global::Microsoft.Maui.Controls.Setter setter1 = new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.Label.FontFamilyProperty, Value = "InterSemiBold"};
            style0.Setters.Add(setter1);
            // This is the same size as the danger label style and larger than the caption style's
            // 11.
            global::Microsoft.Maui.Controls.Setter setter2 = new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.Label.FontSizeProperty, Value = 13d};
            style0.Setters.Add(setter2);
            setter0.Property = global::Microsoft.Maui.Controls.Label.TextColorProperty;
            // These are the same muted keys as in the caption style, so the two styles always show
            // the same color in the same theme.
            _LpMutedLight_Key_P0_ext.Key = "LpMutedLight";
            global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider xamlServiceProvider0 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
            // The chain and target property follow the caption style's Light lookup exactly.
            global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider simpleValueTargetProvider0 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object [] {_Color_ext, setter0, style0, __root}, (global::System.Object)(typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Light")), new global::Microsoft.Maui.Controls.Internals.INameScope [] {__nameScope3, iNameScope}, cro);
            xamlServiceProvider0.Add (typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), simpleValueTargetProvider0);
            xamlServiceProvider0.Add (typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), simpleValueTargetProvider0);
            xamlServiceProvider0.Add (typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2891, 17)));
            global::System.Object _Color_Light_value = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)_LpMutedLight_Key_P0_ext).ProvideValue(xamlServiceProvider0);
            _Color_ext.Light = _Color_Light_value;
            _LpMutedDark_Key_P1_ext.Key = "LpMutedDark";
            global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider xamlServiceProvider1 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
            // The Dark lookup uses the same chain and scopes, with Dark as its target property.
            global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider simpleValueTargetProvider1 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object [] {_Color_ext, setter0, style0, __root}, (global::System.Object)(typeof(global::Microsoft.Maui.Controls.Xaml.AppThemeBindingExtension).GetProperty("Dark")), new global::Microsoft.Maui.Controls.Internals.INameScope [] {__nameScope3, iNameScope}, cro);
            xamlServiceProvider1.Add (typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), simpleValueTargetProvider1);
            xamlServiceProvider1.Add (typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), simpleValueTargetProvider1);
            xamlServiceProvider1.Add (typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2891, 17)));
            global::System.Object _Color_Dark_value = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)_LpMutedDark_Key_P1_ext).ProvideValue(xamlServiceProvider1);
            _Color_ext.Dark = _Color_Dark_value;
            // The binding picks between the two muted values according to the active theme.
            global::Microsoft.Maui.Controls.AppThemeBinding _Color_value0 = new global::Microsoft.Maui.Controls.AppThemeBinding () {Light = _Color_Light_value, Dark = _Color_Dark_value};
            setter0.Value = _Color_value0;
            // The color setter is added after the font family and size setters, making three
            // setters in total.
            global::Microsoft.Maui.Controls.Setter setter3 = new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.Label.TextColorProperty, Value = _Color_value0};
            style0.Setters.Add(setter3);
            return style0;
            }
            /// <summary>
            /// Returns a Button style that inherits the resource keyed UiBtnAction and makes it
            /// more compact: height 38, no minimum width, and 16 units of padding on each side.
            /// </summary>
            internal object CreateCompactActionButtonStyle()
            {
            global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension _UiBtnAction_Key_P0_ext = new global::Microsoft.Maui.Controls.Xaml.StaticResourceExtension();
            global::Microsoft.Maui.Controls.Style style0 = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Button));
            var __nameScope = new global::Microsoft.Maui.Controls.Internals.NameScope();
            global::Microsoft.Maui.Controls.Internals.INameScope __nameScope1 = new global::Microsoft.Maui.Controls.Internals.NameScope();
            var __nameScope2 = new global::Microsoft.Maui.Controls.Internals.NameScope();
            var __nameScope3 = new global::Microsoft.Maui.Controls.Internals.NameScope();
            var __nameScope4 = new global::Microsoft.Maui.Controls.Internals.NameScope();
            // The base key is resolved immediately, so UiBtnAction must be reachable when this
            // method is called.
            _UiBtnAction_Key_P0_ext.Key = "UiBtnAction";
            global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider xamlServiceProvider0 = new global::Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider(cro);
            // As in the pay-amount style, the chain is the style and __root, and the lookup fills
            // Style.BasedOn.
            global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider simpleValueTargetProvider0 = new global::Microsoft.Maui.Controls.Xaml.Internals.SimpleValueTargetProvider(new object [] {style0, __root}, (global::System.Object)(typeof(global::Microsoft.Maui.Controls.Style).GetProperty("BasedOn")), new global::Microsoft.Maui.Controls.Internals.INameScope [] {__nameScope1, iNameScope}, cro);
            xamlServiceProvider0.Add (typeof(global::Microsoft.Maui.Controls.Xaml.IReferenceProvider), simpleValueTargetProvider0);
            xamlServiceProvider0.Add (typeof(global::Microsoft.Maui.Controls.Xaml.IProvideValueTarget), simpleValueTargetProvider0);
            xamlServiceProvider0.Add (typeof(global::Microsoft.Maui.Controls.Xaml.IXmlLineInfoProvider), new global::Microsoft.Maui.Controls.Xaml.Internals.XmlLineInfoProvider(new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(2917, 55)));
            global::System.Object style_BasedOn_value = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)_UiBtnAction_Key_P0_ext).ProvideValue(xamlServiceProvider0);
            // If UiBtnAction refers to something other than a Style, this cast throws an
            // InvalidCastException.
            style0.BasedOn = (global::Microsoft.Maui.Controls.Style)style_BasedOn_value;
            // These three setters override the same properties in the base style if the base sets
            // them. Properties they do not touch keep the base style's values.
            global::Microsoft.Maui.Controls.Setter setter0 = new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.VisualElement.HeightRequestProperty, Value = 38d};
            style0.Setters.Add(setter0);
            // A minimum width of 0 lets the button shrink to fit its content. With 16 units of
            // padding on each side, a caption 40 units wide gives a button about 72 units wide.
            global::Microsoft.Maui.Controls.Setter setter1 = new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.VisualElement.MinimumWidthRequestProperty, Value = 0d};
            style0.Setters.Add(setter1);
            // Thickness(16, 0) gives 16 on the left and right and 0 on the top and bottom. The
            // 38-unit height, not the padding, sets the vertical size.
            global::Microsoft.Maui.Controls.Setter setter2 = new global::Microsoft.Maui.Controls.Setter() {Property = global::Microsoft.Maui.Controls.Button.PaddingProperty, Value = new global::Microsoft.Maui.Thickness (16d, 0d)};
            style0.Setters.Add(setter2);
            // Like the other methods, this returns the style as object, and the caller casts it to
            // Style.
            return style0;
            }
        }
    }
}
