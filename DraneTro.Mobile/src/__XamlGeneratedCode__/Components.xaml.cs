/*
 * Supplies the values of a shared resource dictionary of component styles. It holds compiled
 * bindings that read status flags from sign-up field, PIN dot and toast row view models, and
 * factories for a value converter, two colors and a set of control styles. Each binding method
 * wraps a property getter in a TypedBinding, so the value is read through a delegate rather than
 * by resolving a path string. Each factory builds a fresh object on every call and returns it
 * typed as object, so a caller stores or casts it as a resource value. The methods share no state,
 * and no call order between them is required.
 */
using System;
using System.Xml.Serialization;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Controls.StyleSheets;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Graphics.Converters;
[assembly:global::Microsoft.Maui.Controls.Xaml.XamlResourceIdAttribute("DraneTro.Mobile.Resources.Styles.Components.xaml", "Resources/Styles/Components.xaml", typeof(global::__XamlGeneratedCode__.__Type50D2D500E00ADA5C))]

namespace __XamlGeneratedCode__ {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Maui.Controls.SourceGen", "1.0.0.0")]
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    [global::Microsoft.Maui.Controls.Xaml.XamlFilePath("Resources\\Styles\\Components.xaml")]
    public partial class __Type50D2D500E00ADA5C : global::Microsoft.Maui.Controls.ResourceDictionary {
        /// <summary>
        /// Builds a one-way binding to FieldStatus.IsError. The getter returns the flag paired with
        /// true, which reports that the value was resolved. The null setter means a change on the
        /// target is never written back. The single handler entry makes the binding listen on the
        /// source object for a PropertyChanged named IsError, so the target refreshes when the flag
        /// flips.
        /// </summary>
        internal static global::Microsoft.Maui.Controls.BindingBase BindFieldStatusIsError(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension) {
            return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Auth.SignUp.FieldStatus, bool>((global::DraneTro.Mobile.ViewModels.Auth.SignUp.FieldStatus source) => (source.IsError, true), null, new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Auth.SignUp.FieldStatus, object?>, string?>[] { new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Auth.SignUp.FieldStatus, object?>, string?>((global::DraneTro.Mobile.ViewModels.Auth.SignUp.FieldStatus source) => source, "IsError") });
        }
        /// <summary>
        /// Has the same read-only shape as the IsError binding but reads IsSuccess, and it
        /// refreshes only when the source raises a change named IsSuccess.
        /// </summary>
        internal static global::Microsoft.Maui.Controls.BindingBase BindFieldStatusIsSuccess(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension) {
            return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Auth.SignUp.FieldStatus, bool>((global::DraneTro.Mobile.ViewModels.Auth.SignUp.FieldStatus source) => (source.IsSuccess, true), null, new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Auth.SignUp.FieldStatus, object?>, string?>[] { new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Auth.SignUp.FieldStatus, object?>, string?>((global::DraneTro.Mobile.ViewModels.Auth.SignUp.FieldStatus source) => source, "IsSuccess") });
        }
        /// <summary>
        /// Unlike every other binding here, this one passes a setter. In a TwoWay or OneWayToSource
        /// mode, a change on the target is written back to PinDot.IsFilled. In OneWay mode it
        /// behaves like the read-only bindings. Change notifications are tracked on the PinDot
        /// itself under the name IsFilled.
        /// </summary>
        internal static global::Microsoft.Maui.Controls.BindingBase BindPinDotIsFilled(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension) {
            return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Auth.PinLogin.PinDot, bool>((global::DraneTro.Mobile.ViewModels.Auth.PinLogin.PinDot source) => (source.IsFilled, true), (global::DraneTro.Mobile.ViewModels.Auth.PinLogin.PinDot source, bool value) => source.IsFilled = value, new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Auth.PinLogin.PinDot, object?>, string?>[] { new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Auth.PinLogin.PinDot, object?>, string?>((global::DraneTro.Mobile.ViewModels.Auth.PinLogin.PinDot source) => source, "IsFilled") });
        }
        /// <summary>
        /// Reads ToastRow.IsWarning one way and refreshes on IsWarning change notifications. The
        /// numbered siblings up to 4 build the same binding. Each call returns a new binding
        /// object, so separate uses in the dictionary do not share one instance.
        /// </summary>
        internal static global::Microsoft.Maui.Controls.BindingBase BindToastRowIsWarning1(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension) {
            return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Main.Toasts.ToastRow, bool>((global::DraneTro.Mobile.ViewModels.Main.Toasts.ToastRow source) => (source.IsWarning, true), null, new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Main.Toasts.ToastRow, object?>, string?>[] { new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Main.Toasts.ToastRow, object?>, string?>((global::DraneTro.Mobile.ViewModels.Main.Toasts.ToastRow source) => source, "IsWarning") });
        }
        /// <summary>
        /// This is the IsSuccess counterpart of the first IsWarning binding, with the same
        /// getter-only shape and a handler listening for IsSuccess on the ToastRow.
        /// </summary>
        internal static global::Microsoft.Maui.Controls.BindingBase BindToastRowIsSuccess1(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension) {
            return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Main.Toasts.ToastRow, bool>((global::DraneTro.Mobile.ViewModels.Main.Toasts.ToastRow source) => (source.IsSuccess, true), null, new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Main.Toasts.ToastRow, object?>, string?>[] { new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Main.Toasts.ToastRow, object?>, string?>((global::DraneTro.Mobile.ViewModels.Main.Toasts.ToastRow source) => source, "IsSuccess") });
        }
        /// <summary>
        /// Matches BindToastRowIsWarning1 exactly, with the getter returning IsWarning and no
        /// setter, but it yields its own binding object for a second use site.
        /// </summary>
        internal static global::Microsoft.Maui.Controls.BindingBase BindToastRowIsWarning2(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension) {
            return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Main.Toasts.ToastRow, bool>((global::DraneTro.Mobile.ViewModels.Main.Toasts.ToastRow source) => (source.IsWarning, true), null, new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Main.Toasts.ToastRow, object?>, string?>[] { new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Main.Toasts.ToastRow, object?>, string?>((global::DraneTro.Mobile.ViewModels.Main.Toasts.ToastRow source) => source, "IsWarning") });
        }
        /// <summary>
        /// Matches BindToastRowIsSuccess1 and yields a separate binding object that reads IsSuccess
        /// one way.
        /// </summary>
        internal static global::Microsoft.Maui.Controls.BindingBase BindToastRowIsSuccess2(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension) {
            return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Main.Toasts.ToastRow, bool>((global::DraneTro.Mobile.ViewModels.Main.Toasts.ToastRow source) => (source.IsSuccess, true), null, new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Main.Toasts.ToastRow, object?>, string?>[] { new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Main.Toasts.ToastRow, object?>, string?>((global::DraneTro.Mobile.ViewModels.Main.Toasts.ToastRow source) => source, "IsSuccess") });
        }
        /// <summary>
        /// This is the third IsWarning binding, with the same delegate getter, no write-back and a
        /// single change handler on the ToastRow.
        /// </summary>
        internal static global::Microsoft.Maui.Controls.BindingBase BindToastRowIsWarning3(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension) {
            return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Main.Toasts.ToastRow, bool>((global::DraneTro.Mobile.ViewModels.Main.Toasts.ToastRow source) => (source.IsWarning, true), null, new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Main.Toasts.ToastRow, object?>, string?>[] { new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Main.Toasts.ToastRow, object?>, string?>((global::DraneTro.Mobile.ViewModels.Main.Toasts.ToastRow source) => source, "IsWarning") });
        }
        /// <summary>
        /// This is the third IsSuccess binding and has the same read-only shape as its numbered
        /// siblings.
        /// </summary>
        internal static global::Microsoft.Maui.Controls.BindingBase BindToastRowIsSuccess3(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension) {
            return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Main.Toasts.ToastRow, bool>((global::DraneTro.Mobile.ViewModels.Main.Toasts.ToastRow source) => (source.IsSuccess, true), null, new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Main.Toasts.ToastRow, object?>, string?>[] { new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Main.Toasts.ToastRow, object?>, string?>((global::DraneTro.Mobile.ViewModels.Main.Toasts.ToastRow source) => source, "IsSuccess") });
        }
        /// <summary>
        /// This is the fourth IsWarning binding. Editing one of the numbered variants does not
        /// change the others, because each builds its own TypedBinding.
        /// </summary>
        internal static global::Microsoft.Maui.Controls.BindingBase BindToastRowIsWarning4(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension) {
            return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Main.Toasts.ToastRow, bool>((global::DraneTro.Mobile.ViewModels.Main.Toasts.ToastRow source) => (source.IsWarning, true), null, new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Main.Toasts.ToastRow, object?>, string?>[] { new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Main.Toasts.ToastRow, object?>, string?>((global::DraneTro.Mobile.ViewModels.Main.Toasts.ToastRow source) => source, "IsWarning") });
        }
        /// <summary>
        /// This is the fourth IsSuccess binding. A rename of ToastRow.IsSuccess must be matched
        /// both in the getter lambda and in the handler's name string, or change notifications stop
        /// reaching the target.
        /// </summary>
        internal static global::Microsoft.Maui.Controls.BindingBase BindToastRowIsSuccess4(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension) {
            return new global::Microsoft.Maui.Controls.Internals.TypedBinding<global::DraneTro.Mobile.ViewModels.Main.Toasts.ToastRow, bool>((global::DraneTro.Mobile.ViewModels.Main.Toasts.ToastRow source) => (source.IsSuccess, true), null, new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Main.Toasts.ToastRow, object?>, string?>[] { new global::System.Tuple<global::System.Func<global::DraneTro.Mobile.ViewModels.Main.Toasts.ToastRow, object?>, string?>((global::DraneTro.Mobile.ViewModels.Main.Toasts.ToastRow source) => source, "IsSuccess") });
        }

        /// <summary>
        /// Creates the converter with its parameterless constructor, so it carries no configuration
        /// from this dictionary. Each call gives a new instance.
        /// </summary>
        internal static object CreateColorAlphaConverter() {
            return new global::DraneTro.Mobile.Converters.ColorAlphaConverter();
        }
        /// <summary>
        /// Color components are red, green, blue and alpha in the 0 to 1 range. Equal channels of
        /// about 0.067 give an opaque near-black gray rather than pure black.
        /// </summary>
        internal static object CreateDarkColor() {
            return new global::Microsoft.Maui.Graphics.Color(0.06666667f, 0.06666667f, 0.06666667f, 1f);
        }
        /// <summary>
        /// Setting all four components to 1 gives opaque white, built as a new Color rather than
        /// reusing Colors.White.
        /// </summary>
        internal static object CreateWhiteColor() {
            return new global::Microsoft.Maui.Graphics.Color(1f, 1f, 1f, 1f);
        }
        /// <summary>
        /// A four-argument Thickness is left, top, right, bottom. Scroll views using this style are
        /// pushed down by 56 device-independent units and have no side or bottom margin.
        /// </summary>
        internal static object CreateScrollViewStyle() {
            var style = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.ScrollView));
            style.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.View.MarginProperty, Value = new global::Microsoft.Maui.Thickness(0d, 56d, 0d, 0d) });
            return style;
        }
        /// <summary>
        /// The FontFamily string is resolved by name when the label renders. LineHeight is a
        /// multiplier of the font's natural line height, so 1 keeps the default spacing.
        /// CharacterSpacing of -0.6 pulls the letters slightly closer at the 26-unit size.
        /// </summary>
        internal static object CreateTitleLabelStyle() {
            var style = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label));
            style.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.Label.FontFamilyProperty, Value = "InterBold" });
            style.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.Label.FontSizeProperty, Value = 26d });
            style.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.Label.CharacterSpacingProperty, Value = -0.6 });
            style.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.Label.LineHeightProperty, Value = 1d });
            return style;
        }
        /// <summary>
        /// A transparent background and a border width of 0 leave only the button's content drawn.
        /// CornerRadius is an int property, which is why 12 has no d suffix. A one-argument
        /// Thickness of 0 zeroes padding on all four sides.
        /// </summary>
        internal static object CreateButtonStyle() {
            var style = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Button));
            style.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.VisualElement.BackgroundColorProperty, Value = global::Microsoft.Maui.Graphics.Colors.Transparent });
            style.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.Button.BorderWidthProperty, Value = 0d });
            style.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.Button.CornerRadiusProperty, Value = 12 });
            style.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.Button.PaddingProperty, Value = new global::Microsoft.Maui.Thickness(0d) });
            return style;
        }
        /// <summary>
        /// InputTransparent true lets taps pass through the label to the element beneath it.
        /// TailTruncation cuts overflowing text at the end with an ellipsis instead of wrapping.
        /// Vertical centering keeps the label aligned with taller siblings in the same row.
        /// </summary>
        internal static object CreateLabelStyle() {
            var style = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label));
            style.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.Label.FontFamilyProperty, Value = "InterRegular" });
            style.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.Label.FontSizeProperty, Value = 14d });
            style.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.View.VerticalOptionsProperty, Value = global::Microsoft.Maui.Controls.LayoutOptions.Center });
            style.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.Label.LineBreakModeProperty, Value = global::Microsoft.Maui.LineBreakMode.TailTruncation });
            style.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.VisualElement.InputTransparentProperty, Value = true });
            return style;
        }
        /// <summary>
        /// Sizes tinted icons at 18 by 18 units and centers them vertically. It also makes them
        /// input-transparent, so a tap on the icon reaches whatever lies behind it. The setters use
        /// properties inherited from VisualElement and View, applied to the TintedImage target
        /// type.
        /// </summary>
        internal static object CreateTintedImageStyle() {
            var style = new global::Microsoft.Maui.Controls.Style(typeof(global::DraneTro.Mobile.Controls.TintedImage.TintedImage));
            style.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.VisualElement.WidthRequestProperty, Value = 18d });
            style.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.VisualElement.HeightRequestProperty, Value = 18d });
            style.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.View.VerticalOptionsProperty, Value = global::Microsoft.Maui.Controls.LayoutOptions.Center });
            style.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.VisualElement.InputTransparentProperty, Value = true });
            return style;
        }
        /// <summary>
        /// A two-argument Thickness sets the horizontal value and then the vertical one. Grids with
        /// this style get 4 units of padding at top and bottom and none at the sides.
        /// </summary>
        internal static object CreateGridStyle() {
            var style = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Grid));
            style.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.Layout.PaddingProperty, Value = new global::Microsoft.Maui.Thickness(0d, 4d) });
            return style;
        }
        /// <summary>
        /// Spacing of 8 is the gap placed between consecutive children. It adds no space before the
        /// first child or after the last.
        /// </summary>
        internal static object CreateVerticalStackLayoutStyle() {
            var style = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.VerticalStackLayout));
            style.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.StackBase.SpacingProperty, Value = 8d });
            return style;
        }
        /// <summary>
        /// The color is opaque black, and the dimming comes from Opacity 0.45 on the whole view.
        /// Because the darkness is held in Opacity rather than the color's alpha, changing Opacity
        /// fades the scrim without touching the color.
        /// </summary>
        internal static object CreateScrimBoxViewStyle() {
            var style = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.BoxView));
            style.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.BoxView.ColorProperty, Value = new global::Microsoft.Maui.Graphics.Color(0f, 0f, 0f, 1f) });
            style.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.VisualElement.OpacityProperty, Value = 0.45 });
            return style;
        }
        /// <summary>
        /// Unlike the box scrim, this grid holds its dimming in the background color's alpha of
        /// about 0.70. Opacity stays untouched, so child content such as a dialog placed inside the
        /// grid is not faded with it.
        /// </summary>
        internal static object CreateDialogScrimGridStyle() {
            var style = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Grid));
            style.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.VisualElement.BackgroundColorProperty, Value = new global::Microsoft.Maui.Graphics.Color(0f, 0f, 0f, 0.7019608f) });
            // DynamicResource looks up DialogScrimPadding by key when the style is applied. It
            // follows later replacements of that resource, so changing the value under that key
            // changes the padding of grids already using this style.
            style.Setters.Add(new global::Microsoft.Maui.Controls.Setter { Property = global::Microsoft.Maui.Controls.Layout.PaddingProperty, Value = new global::Microsoft.Maui.Controls.Internals.DynamicResource("DialogScrimPadding") });
            return style;
        }
    }
}
