namespace DraneTro.Mobile.Controls.Tap;

/// <summary>
/// Rings an element to draw the eye: while IsRinging is true it rocks a few degrees either way,
/// pausing between rings; set false, it stops and comes back upright.
/// </summary>
public static class AlertRing
{
    private const string AnimationName = "AlertRing";
    private const uint RingMs = 600;
    private const uint PauseMs = 1400;

    public static readonly BindableProperty IsRingingProperty = BindableProperty.CreateAttached(
        "IsRinging", typeof(bool), typeof(AlertRing), false, propertyChanged: OnIsRingingChanged);

    public static bool GetIsRinging(BindableObject view) => (bool)view.GetValue(IsRingingProperty);

    public static void SetIsRinging(BindableObject view, bool value) => view.SetValue(IsRingingProperty, value);

    private static void OnIsRingingChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is not VisualElement view) return;
        view.AbortAnimation(AnimationName);
        view.Rotation = 0;
        if (newValue is not true) return;

        // Rocks to 12 degrees, back through -12, and settles, then rests until the next ring.
        var ring = new Animation
        {
            { 0, 0.15, new Animation(v => view.Rotation = v, 0, 12) },
            { 0.15, 0.45, new Animation(v => view.Rotation = v, 12, -12) },
            { 0.45, 0.6, new Animation(v => view.Rotation = v, -12, 0) },
        };
        ring.Commit(view, AnimationName, 16, RingMs + PauseMs, Easing.SinInOut,
            (_, _) => view.Rotation = 0, () => GetIsRinging(view));
    }
}
