namespace DraneTro.Mobile.Controls.CollapsibleCard;

/// <summary>
/// The card's two motions: the down-pointing chevron turns over while the card is open, and the
/// clipped body slides down into view or back up out of it. Without animation both land at once.
/// </summary>
internal static class Collapse
{
    private const uint DurationMs = 200;

    public static void Turn(VisualElement chevron, bool expanded, bool animate)
    {
        var angle = expanded ? 180d : 0d;
        chevron.CancelAnimations();
        if (animate)
            _ = chevron.RotateToAsync(angle, DurationMs, Easing.CubicOut);
        else
            chevron.Rotation = angle;
    }

    public static async void Slide(VisualElement body, bool expanded, bool animate)
    {
        body.CancelAnimations();
        if (!animate)
        {
            body.IsVisible = expanded;
            body.TranslationY = 0;
            body.Opacity = 1;
            return;
        }

        if (expanded)
        {
            // Starts a little above its place and transparent, so the first frame never shows it at rest.
            body.Opacity = 0;
            body.TranslationY = -12;
            body.IsVisible = true;
            await Task.WhenAll(body.FadeToAsync(1, DurationMs), body.TranslateToAsync(0, 0, DurationMs, Easing.CubicOut));
            return;
        }

        await Task.WhenAll(body.FadeToAsync(0, DurationMs), body.TranslateToAsync(0, -12, DurationMs, Easing.CubicIn));
        body.IsVisible = false;
        body.TranslationY = 0;
        body.Opacity = 1;
    }
}
