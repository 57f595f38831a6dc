using Microsoft.Maui.Controls;

namespace DraneTro.Mobile.Controls;

/// <summary>
/// Creates its <see cref="Template"/> content only when it first becomes active,
/// and hides it again when it is deactivated. See <see cref="Release"/>.
/// </summary>
/// <remarks>
/// Content is built lazily, so hidden panels (e.g. collapsed rows of a list) cost
/// no layout or bindings until the user actually opens them. Once built, the
/// content is kept and only its visibility follows <see cref="IsActive"/>, unless
/// it is explicitly released.
/// </remarks>
[ContentProperty("Template")]
public sealed class DeferredView : ContentView
{
    public static readonly BindableProperty TemplateProperty = BindableProperty.Create(
        nameof(Template), typeof(DataTemplate), typeof(DeferredView), null,
        propertyChanged: OnChanged);

    public static readonly BindableProperty IsActiveProperty = BindableProperty.Create(
        nameof(IsActive), typeof(bool), typeof(DeferredView), false,
        propertyChanged: OnChanged);

    public static readonly BindableProperty AnimatedProperty = BindableProperty.Create(
        nameof(Animated), typeof(bool), typeof(DeferredView), false);

    private const uint ExpandMs = 180;
    private const string ExpandAnimation = "DeferredExpand";

    /// <summary>
    /// Binding context seen at the most recent <see cref="OnBindingContextChanged"/>.
    /// A transition is only animated when it happens for this same context.
    /// </summary>
    private object? _shownFor;

    /// <summary>
    /// <c>TickCount64</c> at the last <see cref="OnBindingContextChanged"/>.
    /// A state change arriving within a few milliseconds of a context change comes
    /// from a recycled row, not from the user, and is not animated.
    /// </summary>
    private long _rowChangedAt;

    /// <summary>Starting vertical shift for the expanding/collapsing panel.</summary>
    private const double SlideFrom = -8;

    /// <summary>Raised when content has been created from <see cref="Template"/>.</summary>
    public event EventHandler? ContentCreated;

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();
        _shownFor = BindingContext;
        _rowChangedAt = Environment.TickCount64;
    }

    public DeferredView()
    {
        // Hidden until IsActive first becomes true, so an inactive view takes no space.
        IsVisible = false;
    }

    /// <summary>
    /// <c>DataTemplate</c> to instantiate (e.g., a text field,
    /// a nested <c>CollectionView</c>, a <c>Picker</c>).
    /// Its <c>BindingContext</c> is that of the parent element.
    /// </summary>
    public DataTemplate? Template
    {
        get => (DataTemplate?)GetValue(TemplateProperty);
        set => SetValue(TemplateProperty, value);
    }

    /// <summary>
    /// Whether the content is shown. The content is built the first time this
    /// becomes <c>true</c>; when <c>false</c>, the content is hidden.
    /// </summary>
    public bool IsActive
    {
        get => (bool)GetValue(IsActiveProperty);
        set => SetValue(IsActiveProperty, value);
    }

    /// <summary>
    /// Whether showing and hiding is animated: a fade in with a slight downward
    /// slide when the content is shown, and a fade out when it is hidden.
    /// </summary>
    /// <remarks>
    /// Only transitions on the same binding context while a handler exists are
    /// animated; all other changes apply visibility immediately.
    /// </remarks>
    public bool Animated
    {
        get => (bool)GetValue(AnimatedProperty);
        set => SetValue(AnimatedProperty, value);
    }

    /// <summary>
    /// Releases the already instantiated content. When <see cref="IsActive"/> is
    /// still <c>true</c>, this is a no-op.
    /// </summary>
    public void Release()
    {
        // Releasing active content would blank a visible panel; with no content there is nothing
        // to disconnect.
        if (IsActive || Content is null) return;

        var content = Content;
        // Detached before its handlers are disconnected, so the view no longer displays it; the
        // next activation builds fresh content from Template.
        Content = null;

        content.DisconnectHandlers();
    }

    private static void OnChanged(BindableObject bindable, object oldValue, object newValue)
        => ((DeferredView)bindable).Apply();

    /// <summary>
    /// Builds the content when activated for the first time and applies
    /// visibility.
    /// <para>
    /// If <see cref="Animated"/> is set, the handler exists and the change happens
    /// on the same row, the transition is animated. Otherwise visibility is applied
    /// right away, with the content reset to full opacity and no offset.
    /// </para>
    /// </summary>
    private void Apply()
    {
        var active = IsActive;

        if (active && Content is null)
        {
            var template = Template;

            if (template is not null)
            {
                // A template whose root is not a View yields null content, and ContentCreated is
                // still raised.
                Content = template.CreateContent() as View;
                ContentCreated?.Invoke(this, EventArgs.Empty);
            }
        }

        // A change counts as the same row only if the context is unchanged and more than 50 ms
        // have passed since it was last set; e.g. a recycled row whose IsActive flips 10 ms after
        // rebinding applies visibility instantly.
        var sameRow = ReferenceEquals(_shownFor, BindingContext)
            && Environment.TickCount64 - _rowChangedAt > 50;

        // Any running expand or collapse is cancelled first, so its finished callback sees
        // cancelled and does not hide a view the new transition is about to show.
        this.AbortAnimation(ExpandAnimation);

        // Equal active and IsVisible means no visible change, so nothing is animated; without a
        // handler there is nothing to render the animation on.
        if (!Animated || !sameRow || Handler is null || Content is null
            || active == IsVisible)
        {
            // Resets leftovers of an aborted animation so content shown without animation is never
            // stuck faded or shifted.
            if (Content is { } shown)
            {
                shown.Opacity = 1;
                shown.TranslationY = 0;
            }

            IsVisible = active;

            return;
        }

        if (active)
        {
            Expand();
        }
        else
        {
            Collapse();
        }
    }

    private void Expand()
    {
        var content = Content;

        if (content is null)
        {
            IsVisible = true;

            return;
        }

        // Starts fully transparent and 8 units up, so the first frame after IsVisible is set shows
        // no flash of the final state.
        content.Opacity = 0;
        content.TranslationY = SlideFrom;
        IsVisible = true;

        new Animation(v =>
            {
                content.Opacity = v;
                // Offset goes from -8 at v = 0 to 0 at v = 1, e.g. -4 halfway.
                content.TranslationY = SlideFrom * (1 - v);
            }, 0, 1, Easing.CubicOut)
            .Commit(this, ExpandAnimation, 16, ExpandMs, finished: (v, cancel) =>
            {
                content.Opacity = 1;
                content.TranslationY = 0;
            });
    }

    private void Collapse()
    {
        var content = Content;

        if (content is null)
        {
            IsVisible = false;

            return;
        }

        // Starts from the current opacity, so collapsing in the middle of an expand does not jump
        // back to fully opaque.
        var from = content.Opacity;

        // With from below 1 the offset still follows SlideFrom * (1 - v), so it ends at -8 when
        // opacity reaches 0.
        new Animation(v =>
            {
                content.Opacity = v;
                content.TranslationY = SlideFrom * (1 - v);
            }, from, 0, Easing.CubicIn)
            .Commit(this, ExpandAnimation, 16, 90, finished: (v, cancelled) =>
            {
                // When cancelled, a new transition has taken over and decides
                // visibility itself; only a completed collapse hides the view.
                content.Opacity = 1;
                // Reset after either outcome so the next expand or instant show starts from a
                // clean state.
                content.TranslationY = 0;

                if (!cancelled)
                {
                    IsVisible = false;
                }
            });
    }
}
