namespace DraneTro.Mobile.Services.Gestures;

/// <summary>
/// Carries horizontal swipes from the platform into the visible page, which
/// registers itself as the target and is held weakly.
/// </summary>
public static class HorizontalSwipeRelay
{
    private static WeakReference<IHorizontalSwipeTarget>? _target;

    public static void Register(IHorizontalSwipeTarget target)
    {
        // A new registration replaces the previous target without checking it.
        _target = new WeakReference<IHorizontalSwipeTarget>(target);
    }

    public static void Unregister(IHorizontalSwipeTarget target)
    {
        // Only the current target can unregister, so a page leaving late does not remove its
        // successor.
        var current = Target;
        if (current is not null && current == target)
            _target = null;
    }

    public static IHorizontalSwipeTarget? Target =>
        _target is not null && _target.TryGetTarget(out var target) ? target : null;
}
