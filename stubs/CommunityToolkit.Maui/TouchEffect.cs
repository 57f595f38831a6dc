// Stand-in for the toolkit's TouchEffect attached flag (the toolkit is not served here).
using Microsoft.Maui.Controls;

namespace CommunityToolkit.Maui.Views;

public static class TouchEffect
{
    /// <summary>Asks the platform for its own press animation on the element; plain net10.0 has none to give.</summary>
    public static readonly BindableProperty NativeAnimationProperty =
        BindableProperty.CreateAttached("NativeAnimation", typeof(bool), typeof(TouchEffect), false);

    public static bool GetNativeAnimation(BindableObject view) => (bool)view.GetValue(NativeAnimationProperty);

    public static void SetNativeAnimation(BindableObject view, bool value) => view.SetValue(NativeAnimationProperty, value);
}
