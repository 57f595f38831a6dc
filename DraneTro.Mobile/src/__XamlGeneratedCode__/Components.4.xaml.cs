/*
 * Builds three MAUI Style objects, two for Button and one for Label, whose theme-dependent colors
 * come from resource keys resolved by LookupStaticResource. Each style method creates a new Style,
 * adds its setters in sequence and returns it typed as object. Every color lookup searches __root
 * first and then the running application's resources, and throws when neither holds the key, so
 * those color resources must be registered before any style method runs. Each AppThemeBinding
 * holds both a light and a dark value, and MAUI applies the one that matches the current theme.
 */
namespace __XamlGeneratedCode__ {
    using global::System;
    using global::Microsoft.Maui;
    using global::Microsoft.Maui.Controls;
    using global::Microsoft.Maui.Controls.Xaml;
    using global::Microsoft.Maui.Graphics;
    public partial class __Type50D2D500E00ADA5C : global::Microsoft.Maui.Controls.ResourceDictionary {
        private sealed partial class ab {
            /// <summary>
            /// Local keys win over application keys of the same name because __root is checked
            /// first. A null __root or a null Application.Current skips that source, and a key
            /// found in neither throws a XamlParseException whose XmlLineInfo is
            /// default-constructed and so carries no position.
            /// </summary>
            private object LookupStaticResource(string key) {
                if (__root != null && __root.TryGetValue(key, out var __Value))
                    return __Value;
                var __AppResources = global::Microsoft.Maui.Controls.Application.Current?.Resources;
                if (__AppResources != null && __AppResources.TryGetValue(key, out __Value))
                    return __Value;
                throw new global::Microsoft.Maui.Controls.Xaml.XamlParseException($"StaticResource not found for key {key}", new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo());
            }
            internal object csp() {
                var __Style = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Button));
// Both the Light and the Dark key are looked up while the style is built, so a missing dark key
// throws even when the app is in light theme.
var __Setter = new Setter{ Property = VisualElement.BackgroundColorProperty, Value = new global::Microsoft.Maui.Controls.AppThemeBinding{ Light = LookupStaticResource("LpBgCard2Light"), Dark = LookupStaticResource("LpBgCard2Dark") } };
__Style.Setters.Add(
__Setter);
__Setter = new Setter{ Property = Button.TextColorProperty, Value = new global::Microsoft.Maui.Controls.AppThemeBinding{ Light = LookupStaticResource("LpTextLight"), Dark = LookupStaticResource("LpTextDark") } };
__Style.Setters.Add(
__Setter);
__Setter = new Setter{ Property = Button.FontFamilyProperty, Value = "InterSemiBold" };
__Style.Setters.Add(
__Setter);
__Setter = new Setter{ Property = Button.FontSizeProperty, Value = 18d };
__Style.Setters.Add(
__Setter);
// Button.CornerRadiusProperty is an int property, so this value is the int 8 rather than the
// double 8d.
__Setter = new Setter{ Property = Button.CornerRadiusProperty, Value = 8 };
__Style.Setters.Add(
__Setter);
__Setter = new Setter{ Property = Button.PaddingProperty, Value = new global::Microsoft.Maui.Thickness(0d) };
__Style.Setters.Add(
__Setter);
// The 34 by 34 size request, together with zero padding and no border, gives a square button whose
// content fills the whole area.
__Setter = new Setter{ Property = VisualElement.WidthRequestProperty, Value = 34d };
__Style.Setters.Add(
__Setter);
__Setter = new Setter{ Property = VisualElement.HeightRequestProperty, Value = 34d };
__Style.Setters.Add(
__Setter);
__Setter = new Setter{ Property = Button.BorderWidthProperty, Value = 0d };
__Style.Setters.Add(
__Setter);
return __Style;
}
internal object csq() {
                var __Style = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Button));
// The transparent fill combined with the 1-unit themed border below produces an outlined button.
var __Setter = new Setter{ Property = VisualElement.BackgroundColorProperty, Value = Colors.Transparent };
__Style.Setters.Add(
__Setter);
__Setter = new Setter{ Property = Button.TextColorProperty, Value = new global::Microsoft.Maui.Controls.AppThemeBinding{ Light = LookupStaticResource("LpAccentLight"), Dark = LookupStaticResource("LpAccentDark") } };
__Style.Setters.Add(
__Setter);
__Setter = new Setter{ Property = Button.BorderColorProperty, Value = new global::Microsoft.Maui.Controls.AppThemeBinding{ Light = LookupStaticResource("LpBorderLight"), Dark = LookupStaticResource("LpBorderDark") } };
__Style.Setters.Add(
__Setter);
__Setter = new Setter{ Property = Button.BorderWidthProperty, Value = 1d };
__Style.Setters.Add(
__Setter);
__Setter = new Setter{ Property = Button.FontFamilyProperty, Value = "InterSemiBold" };
__Style.Setters.Add(
__Setter);
__Setter = new Setter{ Property = Button.FontSizeProperty, Value = 12d };
__Style.Setters.Add(
__Setter);
__Setter = new Setter{ Property = Button.CornerRadiusProperty, Value = 8 };
__Style.Setters.Add(
__Setter);
// Thickness(10d, 4d) sets 10 on the left and right and 4 on the top and bottom.
__Setter = new Setter{ Property = Button.PaddingProperty, Value = new global::Microsoft.Maui.Thickness(10d, 4d) };
__Style.Setters.Add(
__Setter);
__Setter = new Setter{ Property = VisualElement.HeightRequestProperty, Value = 32d };
__Style.Setters.Add(
__Setter);
// The list is rebuilt on every csq call, so no Style shares visual-state objects with another.
var __VisualStateGroupList = new global::Microsoft.Maui.Controls.VisualStateGroupList();
var __VisualStateGroup = new global::Microsoft.Maui.Controls.VisualStateGroup();
__VisualStateGroup.Name = "CommonStates";
var __VisualState = new global::Microsoft.Maui.Controls.VisualState();
// Normal has no setters, so leaving Pressed or Disabled returns the button to the values set
// above.
__VisualState.Name = "Normal";
__VisualStateGroup.States.Add(__VisualState);
__VisualState = new global::Microsoft.Maui.Controls.VisualState();
__VisualState.Name = "Pressed";
__VisualState.Setters.Add(
new global::Microsoft.Maui.Controls.Setter{Property = global::Microsoft.Maui.Controls.VisualElement.ScaleProperty, Value = 0.97});
__VisualStateGroup.States.Add(__VisualState);
__VisualState = new global::Microsoft.Maui.Controls.VisualState();
__VisualState.Name = "Disabled";
__VisualState.Setters.Add(
new global::Microsoft.Maui.Controls.Setter{Property = global::Microsoft.Maui.Controls.VisualElement.OpacityProperty, Value = 0.45});
__VisualStateGroup.States.Add(__VisualState);
__VisualStateGroupList.Add(__VisualStateGroup);
// The visual-state groups only reach the button through this setter on VisualStateGroupsProperty.
__Setter = new Setter{ Property = global::Microsoft.Maui.Controls.VisualStateManager.VisualStateGroupsProperty, Value = __VisualStateGroupList };
__Style.Setters.Add(
__Setter);
return __Style;
}
internal object csr() {
                var __Style = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.Label));
var __Setter = new Setter{ Property = Label.TextColorProperty, Value = new global::Microsoft.Maui.Controls.AppThemeBinding{ Light = LookupStaticResource("LpTextLight"), Dark = LookupStaticResource("LpTextDark") } };
__Style.Setters.Add(
__Setter);
__Setter = new Setter{ Property = Label.FontFamilyProperty, Value = "InterSemiBold" };
__Style.Setters.Add(
__Setter);
__Setter = new Setter{ Property = Label.FontSizeProperty, Value = 24d };
__Style.Setters.Add(
__Setter);
// Label text is themed like the first button style but drawn larger, at 24, and centered
// horizontally.
__Setter = new Setter{ Property = Label.HorizontalTextAlignmentProperty, Value = global::Microsoft.Maui.TextAlignment.Center };
__Style.Setters.Add(
__Setter);
return __Style;
}
        }
    }
}
