using System;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;

namespace DraneTro.Mobile.Controls;

/// <summary>
/// A 160ms fade-and-slide reveal for a view, driven by the attached <c>IsOpen</c> property: opening fades the
/// view in while it slides into place, closing fades it out and then hides it.
///
/// <see cref="ShowDelayMsProperty"/> holds an open back for that many milliseconds; if the view was closed again
/// in the meantime, it stays hidden.
/// </summary>
public static class Reveal
{
    public static readonly BindableProperty IsOpenProperty =
        BindableProperty.CreateAttached("IsOpen", typeof(bool), typeof(Reveal), false, propertyChanged: OnIsOpenChanged);

    public static readonly BindableProperty ShowDelayMsProperty =
        BindableProperty.CreateAttached("ShowDelayMs", typeof(int), typeof(Reveal), 0);

    private static readonly BindableProperty SettledProperty =
        BindableProperty.CreateAttached("Settled", typeof(bool), typeof(Reveal), false);

    private const uint DurationMs = 160;
    private const double SlideFrom = 10;

    public static bool GetIsOpen(BindableObject view) => (bool)view.GetValue(IsOpenProperty);
    public static void SetIsOpen(BindableObject view, bool value) => view.SetValue(IsOpenProperty, value);

    public static int GetShowDelayMs(BindableObject view) => (int)view.GetValue(ShowDelayMsProperty);
    public static void SetShowDelayMs(BindableObject view, int value) => view.SetValue(ShowDelayMsProperty, value);

    private static async void OnIsOpenChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is not VisualElement view) return;
        var open = (bool)newValue;
        // Both reveal animations are stopped first, so a quick open-close-open never has two fades
        // fighting over Opacity.
        view.AbortAnimation("RevealFade");
        view.AbortAnimation("RevealSlide");

        // The first change applies without the delay; only later opens wait for it.
        var first = !(bool)view.GetValue(SettledProperty);
        // Marked before any await, so a second change arriving during the delay already counts as
        // a later one.
        view.SetValue(SettledProperty, true);

        try
        {
            if (open)
            {
                // A delay of zero or less skips the wait entirely, as does the very first change.
                var delay = first ? 0 : GetShowDelayMs(view);
                if (delay > 0)
                {
                    await Task.Delay(delay);
                    // Re-read after the wait: if IsOpen went false meanwhile, the close already
                    // ran and this open must not show the view.
                    if (!GetIsOpen(view)) return;
                }

                // Starts transparent and 10 units to the right before becoming visible, so the
                // first drawn frame never shows the view at rest.
                view.Opacity = 0;
                view.TranslationX = SlideFrom;
                view.IsVisible = true;
                await Task.WhenAll(
                    view.FadeToAsync(1, DurationMs),
                    view.TranslateToAsync(0, 0, DurationMs, Easing.CubicOut));
                return;
            }

            // An already hidden view skips the fade, so closing it costs no 160ms wait.
            if (view.IsVisible)
                await view.FadeToAsync(0, DurationMs);
            if (GetIsOpen(view)) return;
            view.IsVisible = false;
            // Reset so a later close-then-show without animation does not leave the view offset.
            view.TranslationX = 0;
        }
        // If an animation fails, settle the view in its target state rather than leaving it half through a fade.
        catch (Exception)
        {
            view.Opacity = open ? 1 : 0;
            view.TranslationX = 0;
            view.IsVisible = open;
        }
    }
}
