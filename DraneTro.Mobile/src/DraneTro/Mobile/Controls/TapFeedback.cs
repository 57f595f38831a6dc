using System;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;

namespace DraneTro.Mobile.Controls;

/// <summary>
/// Immediate press feedback for every <see cref="Button"/>. Opt out with <c>controls:TapFeedback.IsOn="False"</c>.
///
/// <see cref="EnableForAllButtons"/> appends a mapping, once at app startup, to the button handler's property
/// mapper, which hooks each button's Pressed, Released and Clicked events. A press scales and dims the control,
/// a release brings it back, and a click adds a haptic tick where the device supports it.
///
/// A button that draws nothing itself (no text, image or background) animates its parent instead, and a
/// target that fills at least half the window each way is left alone, since it is a backdrop rather than a
/// control.
/// </summary>
public static class TapFeedback
{
    public static readonly BindableProperty IsOnProperty =
        BindableProperty.CreateAttached("IsOn", typeof(bool), typeof(TapFeedback), true);

    public static bool GetIsOn(BindableObject view) => (bool)view.GetValue(IsOnProperty);
    public static void SetIsOn(BindableObject view, bool value) => view.SetValue(IsOnProperty, value);

    private const double PressedScale = 0.97;
    private const double PressedOpacity = 0.8;
    private const uint PressMs = 60;
    private const uint ReleaseMs = 120;
    private const string Animation = "TapFeedback";

    public static void EnableForAllButtons()
    {
        Microsoft.Maui.PropertyMapperExtensions.AppendToMapping<Microsoft.Maui.IButton, Microsoft.Maui.Handlers.IButtonHandler>(Microsoft.Maui.Handlers.ButtonHandler.Mapper, Animation, (handler, _) =>
        {
            // The mapping runs again for the same button — subscribe once.
            if (handler.VirtualView is not Button button) return;
            // Removing before adding keeps exactly one subscription each; removing a handler not
            // yet added does nothing.
            button.Pressed -= OnPressed;
            button.Released -= OnReleased;
            button.Clicked -= OnClicked;
            button.Pressed += OnPressed;
            button.Released += OnReleased;
            button.Clicked += OnClicked;
        });
    }

    private static void OnPressed(object? sender, EventArgs e) => Animate(sender, PressedScale, PressedOpacity, PressMs);
    private static void OnReleased(object? sender, EventArgs e) => Animate(sender, 1, 1, ReleaseMs);

    /// <summary>
    /// The element to animate, or null to leave the control alone. Backdrops are excluded: scaling a
    /// full-window background would reveal its edges for the length of the animation.
    /// </summary>
    private static VisualElement? TargetOf(object? sender)
    {
        if (sender is not Button button || !GetIsOn(button)) return null;
        var draws = !string.IsNullOrEmpty(button.Text)
            || button.ImageSource is not null
            || button.BackgroundColor is { Alpha: > 0 }
            || button.Background is { IsEmpty: false };
        // A button drawing nothing animates its parent instead; a button without a visual parent
        // gets no feedback.
        var target = draws ? (VisualElement)button : button.Parent as VisualElement;
        if (target is null) return null;

        var window = button.Window;
        // Both sides must reach half the window; a full-width but short bar is still animated.
        // Without a window the target is always animated.
        return window is not null && target.Width >= window.Width * BackdropShare && target.Height >= window.Height * BackdropShare
            ? null
            : target;
    }

    // A target that fills half the window each way is a backdrop, not a control — animating it pulses
    // the whole screen.
    private const double BackdropShare = 0.5;

    private static void Animate(object? sender, double scale, double opacity, uint ms)
    {
        if (TargetOf(sender) is not VisualElement target) return;

        target.AbortAnimation(Animation);
        // Starts from the current values, so a release during the press animation eases back from
        // wherever it stopped.
        var fromScale = target.Scale;
        var fromOpacity = target.Opacity;
        // At v = 0.5 going from scale 1 toward 0.97, the scale is 0.985.
        new Animation(v =>
        {
            target.Scale = fromScale + (scale - fromScale) * v;
            target.Opacity = fromOpacity + (opacity - fromOpacity) * v;
        }, 0, 1, Easing.CubicOut).Commit(target, Animation, rate: 16, length: ms, finished: (_, cancelled) =>
        {
            // An aborted animation must not settle the control one frame into its pressed state.
            if (cancelled) return;
            target.Scale = scale;
            target.Opacity = opacity;
        });
    }

    private static void OnClicked(object? sender, EventArgs e)
    {
        // Haptics follow the same opt-out and backdrop rules as the visual press.
        if (TargetOf(sender) is null) return;
        try
        {
            // Any exception from the haptic call is swallowed, so a failing device never breaks
            // the click itself.
            if (HapticFeedback.Default.IsSupported) HapticFeedback.Default.Perform(HapticFeedbackType.Click);
        }
        catch (Exception)
        {
            // haptics are optional; the visual press is the feedback
        }
    }
}
