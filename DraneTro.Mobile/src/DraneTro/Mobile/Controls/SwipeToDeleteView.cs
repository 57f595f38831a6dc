using System;
using System.Runtime.CompilerServices;
using Microsoft.Maui.Controls;

namespace DraneTro.Mobile.Controls;

/// <summary>
/// A SwipeView with a threshold set as a fraction of the row's width, a switch to block swiping, and
/// suppression of a swipe that comes with a scroll.
///
/// The platform executes a swipe at <see cref="PlatformExecuteFraction"/> of Threshold, so Threshold is scaled
/// so that a swipe executes at <see cref="ThresholdFraction"/> of the row's width. It is recomputed whenever the
/// row is sized or the fraction changes.
///
/// <see cref="AllowSwipe"/> set to false closes an open row and blocks new swipes until it is set back.
///
/// A swipe that starts while the hosting vertical ScrollView is still moving, or during which it scrolls, is
/// suppressed: its threshold is pushed out of reach and the row is closed, until the swipe ends.
/// </summary>
public class SwipeToDeleteView : SwipeView
{
    public static readonly BindableProperty ThresholdFractionProperty =
        BindableProperty.Create(
            nameof(ThresholdFraction),
            typeof(double),
            typeof(SwipeToDeleteView),
            0.3,
            propertyChanged: (b, _, _) => ((SwipeToDeleteView)b).ApplyThreshold());

    public static readonly BindableProperty AllowSwipeProperty =
        BindableProperty.Create(
            nameof(AllowSwipe),
            typeof(bool),
            typeof(SwipeToDeleteView),
            true,
            propertyChanged: (b, _, n) => ((SwipeToDeleteView)b).ApplyAllowSwipe((bool)n));

    // One watcher per hosting ScrollView, shared by its rows. Weak on its keys, so a ScrollView that goes away
    // is not kept reachable by its watcher.
    private static readonly ConditionalWeakTable<ScrollView, ScrollWatcher> Watchers = new();
    private static readonly TimeSpan ScrollSettle = TimeSpan.FromMilliseconds(250);
    private SwipeItems? _keptLeft;
    private SwipeItems? _keptRight;
    private ScrollWatcher? _watcher;
    private double _startScrollY;
    private bool _suppressed;
    private const double PlatformExecuteFraction = 0.6;

    public double ThresholdFraction
    {
        get => (double)GetValue(ThresholdFractionProperty);
        set => SetValue(ThresholdFractionProperty, value);
    }

    public bool AllowSwipe
    {
        get => (bool)GetValue(AllowSwipeProperty);
        set => SetValue(AllowSwipeProperty, value);
    }

    private void ApplyAllowSwipe(bool allow)
    {
        // Suspend by stashing the item collections and swapping in empty ones: with no items there is nothing
        // to open. The stashed collections are put back when swiping is allowed again.
        if (!allow)
        {
            // A second false would stash the empty collections put in below and lose the real
            // items for good.
            if (_keptLeft is not null || _keptRight is not null) return; // already suspended — never re-overwrite the stash
            Close(false);
            var left = LeftItems;
            var right = RightItems;
            _keptLeft = left;
            _keptRight = right;
            LeftItems = [];
            RightItems = [];
        }
        else if (_keptLeft is not null || _keptRight is not null)
        {
            // Either stash may be null if its collection was null when suspended; an empty
            // collection stands in.
            var left = _keptLeft ?? [];
            var right = _keptRight ?? [];
            LeftItems = left;
            RightItems = right;
            _keptLeft = null;
            _keptRight = null;
        }
    }

    public SwipeToDeleteView()
    {
        SwipeStarted += OnSwipeStarted;
        SwipeChanging += OnSwipeChanging;
        SwipeEnded += OnSwipeEnded;
    }

    protected override void OnSizeAllocated(double width, double height)
    {
        base.OnSizeAllocated(width, height);
        // Threshold depends on Width, so each new size recomputes it; with a fraction of 0.3 and a
        // 400-wide row, Threshold is 400 × 0.3 / 0.6 = 200, executing at 120.
        ApplyThreshold();
    }

    protected override void OnParentSet()
    {
        base.OnParentSet();
        // A row can be reparented; the watcher belongs to the old scroll.
        _watcher = null;
    }

    private void ApplyThreshold()
    {
        // Skipped while suppressed, so a resize mid-swipe does not pull the threshold back into
        // reach.
        if (Width > 0 && !_suppressed)
            Threshold = Width * ThresholdFraction / PlatformExecuteFraction;
    }

    private void OnSwipeStarted(object? sender, SwipeStartedEventArgs e)
    {
        _watcher ??= FindWatcher();
        if (_watcher is null) return;

        _startScrollY = _watcher.ScrollY;
        // A swipe starting within 250ms of a scroll is taken as the tail of that scroll's fling.
        if (_watcher.MovedWithin(ScrollSettle))
            Suppress();
    }

    private void OnSwipeChanging(object? sender, SwipeChangingEventArgs e)
    {
        // More than one unit of vertical movement since the swipe began means the finger is
        // scrolling, not swiping.
        if (!_suppressed && _watcher is not null && Math.Abs(_watcher.ScrollY - _startScrollY) > 1)
            Suppress();
    }

    private void OnSwipeEnded(object? sender, SwipeEndedEventArgs e)
    {
        if (!_suppressed) return;
        _suppressed = false;
        // Restores the fraction-based threshold that Suppress overwrote.
        ApplyThreshold();
    }

    // The swipe belongs to a scroll: push the threshold out of reach so releasing the finger cannot execute
    // the row's delete, and close the row once the current gesture pass is done. The threshold is restored
    // when the swipe ends.
    private void Suppress()
    {
        _suppressed = true;
        // A hundred row widths, which the finger cannot reach within the row.
        if (Width > 0) Threshold = Width * 100;
        // Closed on the next dispatcher pass, since closing inside the current gesture callback
        // may be undone by the platform.
        Dispatcher.Dispatch(() => Close(false));
    }

    // The nearest ancestor ScrollView that is not purely horizontal, and its shared watcher.
    private ScrollWatcher? FindWatcher()
    {
        for (Element? e = Parent; e is not null; e = e.Parent)
            if (e is ScrollView sv && sv.Orientation != ScrollOrientation.Horizontal)
                return Watchers.GetValue(sv, s => new ScrollWatcher(s));
        return null;
    }

    // Tracks a ScrollView's offset and when it last moved.
    private sealed class ScrollWatcher
    {
        /// <summary>
        /// Without the sentinel, a small TickCount64 early after boot could make an unscrolled view
        /// look as if it just moved.
        /// </summary>
        private long _lastMoved = long.MinValue; // not set yet — so not in motion just because the clock is young

        public ScrollWatcher(ScrollView scroll)
        {
            ScrollY = scroll.ScrollY;
            scroll.Scrolled += OnScrolled;
        }

        public double ScrollY { get; private set; }

        public bool MovedWithin(TimeSpan window) =>
            _lastMoved != long.MinValue && Environment.TickCount64 - _lastMoved < window.TotalMilliseconds;

        private void OnScrolled(object? sender, ScrolledEventArgs e)
        {
            ScrollY = e.ScrollY;
            _lastMoved = Environment.TickCount64;
        }
    }
}
