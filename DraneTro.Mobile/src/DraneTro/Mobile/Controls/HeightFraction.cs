using Microsoft.Maui.Controls;

namespace DraneTro.Mobile.Controls;

/// <summary>
/// Attached height given as a fraction of the window height.
/// </summary>
/// <remarks>
/// Setting a positive value sets the view's <c>HeightRequest</c> to that fraction
/// of the window height, capped at the parent's height minus its vertical padding,
/// and lifts the view's <c>MaximumHeightRequest</c> while active. Setting zero or
/// less restores the saved <c>MaximumHeightRequest</c> and clears the height request.
/// </remarks>
public static class HeightFraction
{
    public static double GetValue(BindableObject view) => (double)view.GetValue(ValueProperty);

    public static void SetValue(BindableObject view, double value) => view.SetValue(ValueProperty, value);

    private static readonly BindableProperty SavedMaxProperty = BindableProperty.CreateAttached(
        "SavedMax", typeof(double?), typeof(HeightFraction), null);

    private static readonly BindableProperty HookedParentProperty = BindableProperty.CreateAttached(
        "HookedParent", typeof(VisualElement), typeof(HeightFraction), null);

    private static readonly BindableProperty HandlerProperty = BindableProperty.CreateAttached(
        "Handler", typeof(EventHandler), typeof(HeightFraction), null);

    public static readonly BindableProperty ValueProperty = BindableProperty.CreateAttached(
        "Value", typeof(double), typeof(HeightFraction), 0d,
        propertyChanged: OnValueChanged);

    private static void OnValueChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is not VisualElement view)
        {
            return;
        }

        // Removing before adding keeps exactly one subscription however often the value changes.
        view.ParentChanged -= OnParentChanged;
        view.ParentChanged += OnParentChanged;

        Hook(view);
        Apply(view);
    }

    private static void OnParentChanged(object? sender, EventArgs e)
    {
        if (sender is not VisualElement view)
        {
            return;
        }

        Hook(view);
        Apply(view);
    }

    /// <summary>
    /// Subscribes to the size changes of the parent, whose height caps the result.
    /// </summary>
    /// <remarks>
    /// The parent may not have a height yet when the value is first applied; its
    /// later <c>SizeChanged</c> re-applies the fraction.
    /// </remarks>
    private static void Hook(VisualElement view)
    {
        var old = (VisualElement?)view.GetValue(HookedParentProperty);
        var current = view.Parent as VisualElement;

        // Same parent: already subscribed, so nothing to move.
        if (ReferenceEquals(old, current))
        {
            return;
        }

        // One handler per view, so it can be moved from the old parent to the new one.
        var handler = (EventHandler?)view.GetValue(HandlerProperty);

        if (handler is null)
        {
            // Stored per view so the same delegate instance can later be unsubscribed from the old
            // parent.
            handler = (_, _) => Apply(view);

            view.SetValue(HandlerProperty, handler);
        }

        if (old is not null)
        {
            old.SizeChanged -= handler;
        }

        view.SetValue(HookedParentProperty, current);

        if (current is not null)
        {
            current.SizeChanged += handler;
        }
    }

    private static void Apply(VisualElement view)
    {
        var fraction = GetValue(view);

        if (fraction <= 0)
        {
            // Restore the MaximumHeightRequest saved when the fraction was applied.
            if (view.GetValue(SavedMaxProperty) is double max)
            {
                view.MaximumHeightRequest = max;
                view.ClearValue(SavedMaxProperty);
            }

            // -1 returns the height to automatic sizing.
            view.HeightRequest = -1;

            return;
        }

        // Saved only once, so repeated applies do not overwrite the original with the infinity set
        // below.
        if (view.GetValue(SavedMaxProperty) is null)
        {
            view.SetValue(SavedMaxProperty, view.MaximumHeightRequest);
        }

        // Overrides MaximumHeightRequest so it doesn't clamp the fractional height.
        view.MaximumHeightRequest = double.PositiveInfinity;

        // Fraction of the window height, capped at the parent height minus its padding.
        if (view.Parent is not VisualElement parent || parent.Height <= 0)
        {
            // Parent not laid out yet; its SizeChanged applies the value later.
            return;
        }

        var padding = (parent as Microsoft.Maui.Controls.Layout)?.Padding.VerticalThickness ?? 0;
        var available = Math.Max(0, parent.Height - padding);
        // Without a window height, available / fraction makes the product equal available, so the
        // view fills the parent's free height.
        var windowHeight = view.Window?.Height is > 0 ? view.Window.Height : available / fraction;

        // E.g. window 800, fraction 0.5, parent 600 with padding 20: min(580, 400) = 400.
        view.HeightRequest = Math.Min(available, windowHeight * fraction);
    }
}
