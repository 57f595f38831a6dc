using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Platform;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Input;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Animation;
using DraneTro.Mobile.Controls;
using WPoint = Windows.Foundation.Point;

namespace DraneTro.Mobile.Handlers;

// Pointer handling for a reorderable stack on Windows. A long press picks a row; dragging up or
// down moves it past its neighbours and the release drops it. A click passes through as a tap on
// the row, and a second pointer is ignored. Built once per native panel, lives with it.
internal sealed class ReorderPointerTracker
{
    /// <summary>
    /// Holding the press this long without moving past HoldSlop grants the row for dragging.
    /// </summary>
    static readonly TimeSpan LongPress = TimeSpan.FromMilliseconds(500);
    // Moving this far from the press point starts the drag; a smaller motion stays a click.
    const double Slop = 8;
    // How far the finger may drift during the hold period before the arming press is disarmed.
    const double HoldSlop = 16;
    // How long a row takes to slide into its place while dragging — kept short so the gesture
    // still feels immediate, long enough that the eye sees the swap rather than a glitch.
    static readonly TimeSpan Slide = TimeSpan.FromMilliseconds(150);
    // How visible the rows that are NOT picked become while a drag is in flight. The picked row
    // stays at full opacity so the eye keeps it.
    const double DimmedOpacity = 0.7;

    /// <summary>
    /// Per-panel state; only one pointer is tracked at a time, so a second pointer fails the
    /// PointerId checks and is ignored.
    /// </summary>
    readonly LayoutPanel _panel;
    /// <summary>
    /// Read afresh on each event, because the layout may be gone or have reorder turned off between
    /// presses.
    /// </summary>
    readonly Func<ReorderStackLayout?> _layout;
    readonly DispatcherQueueTimer _timer;
    /// <summary>
    /// The delegates are kept so that Detach removes exactly the instances that were added.
    /// </summary>
    readonly PointerEventHandler _pressed, _moved, _released, _lost, _canceled;

    /// <summary>
    /// Non-null only while a gesture is in flight; every handler except Pressed checks against it
    /// first.
    /// </summary>
    Pointer? _pointer;
    bool _timerPending;
    WPoint _down;
    double _lastY;
    Drag? _drag;
    // Where the finger went down — Released must answer for the row it started on (panel
    // coordinates stay valid across the swaps the drag does, so it is remembered).
    int _pressIndex = -1;

    public ReorderPointerTracker(LayoutPanel panel, Func<ReorderStackLayout?> layout)
    {
        _panel = panel;
        _layout = layout;

        _timer = panel.DispatcherQueue.CreateTimer();
        _timer.Interval = LongPress;
        _timer.IsRepeating = false;
        _timer.Tick += OnLongPress;

        _pressed = OnPressed;
        _moved = OnMoved;
        _released = OnReleased;
        _lost = OnLost;
        _canceled = OnCanceled;
        // handledEventsToo is true, so presses on rows that handle their own input still reach the
        // tracker.
        panel.AddHandler(UIElement.PointerPressedEvent, _pressed, true);
        panel.AddHandler(UIElement.PointerMovedEvent, _moved, true);
        panel.AddHandler(UIElement.PointerReleasedEvent, _released, true);
        panel.AddHandler(UIElement.PointerCanceledEvent, _canceled, true);
        panel.AddHandler(UIElement.PointerCaptureLostEvent, _lost, true);
    }

    public void Detach()
    {
        // Reset runs before unhooking, so a running timer cannot tick into a detached tracker.
        Reset();
        _timer.Tick -= OnLongPress;
        _panel.RemoveHandler(UIElement.PointerPressedEvent, _pressed);
        _panel.RemoveHandler(UIElement.PointerMovedEvent, _moved);
        _panel.RemoveHandler(UIElement.PointerReleasedEvent, _released);
        _panel.RemoveHandler(UIElement.PointerCanceledEvent, _canceled);
        _panel.RemoveHandler(UIElement.PointerCaptureLostEvent, _lost);
    }

    void OnPressed(object sender, PointerRoutedEventArgs e)
    {
        // A new press drops any half-finished gesture, so stale transforms or timers never carry
        // over.
        Reset();
        if (_layout() is not { IsReorderEnabled: true } layout) return;

        var point = e.GetCurrentPoint(_panel);
        // A single-button device (finger or pen) has the press already; only a mouse needs its
        // left button checked. Secondary buttons are always ignored.
        if (point.PointerDeviceType == PointerDeviceType.Mouse && !point.Properties.IsLeftButtonPressed) return;

        // RowAt's index counts hidden children as well, so it matches Children and RowContext for
        // the same row.
        var index = RowAt(point.Position.Y);
        if (index < 0) return;
        // A control inside the row (the × delete button) takes its own press; arming would start
        // the long-press countdown or swallow the following click.
        if (OnControl(e, index)) return;

        _pointer = e.Pointer;
        _pressIndex = index;
        _down = point.Position;
        _lastY = point.Position.Y;
        if (ReorderStackLayout.IsPicked(RowContext(layout, index)))
            // A picked row is draggable at once, with no hold period.
            BeginDrag(index, _lastY, byLongPress: false);
        else
        {
            // A fresh press starts the hold period; when the timer elapses the row is granted and
            // the drag continues from wherever the finger is by then.
            _timerPending = true;
            _timer.Start();
        }
    }

    void OnMoved(object sender, PointerRoutedEventArgs e)
    {
        // Moves from any pointer other than the armed one are ignored.
        if (_pointer is null || e.Pointer.PointerId != _pointer.PointerId) return;

        var point = e.GetCurrentPoint(_panel).Position;
        _lastY = point.Y;
        // Moved during the hold period: a swipe, not a hold — disarm.
        if (_timerPending &&
            (Math.Abs(point.X - _down.X) > HoldSlop || Math.Abs(point.Y - _down.Y) > HoldSlop))
            CancelPress();
        if (_drag is not { } drag) return;

        // Below Slop MoveTo returns false, so the event stays unhandled and the press can still
        // end as a click.
        if (drag.MoveTo(_lastY))
        {
            if (drag.Moved && !drag.Captured)
                // Capture may not stick on the first try; ask again on each move until it does.
                drag.Captured = _panel.CapturePointer(e.Pointer);
            e.Handled = true;
        }
    }

    void OnReleased(object sender, PointerRoutedEventArgs e)
    {
        if (_pointer is null || e.Pointer.PointerId != _pointer.PointerId) return;

        // Sampled before Finish clears _drag; a press that turned into a drag must not also be
        // reported as a click.
        var begunByLongPress = _drag?.Moved == true || _drag?.ByLongPress == true;
        // A press released before the hold period elapsed is a tap on the row it started on.
        object? row = _timerPending && _layout() is { } layout ? RowContext(layout, _pressIndex) : null;
        Finish(cancelled: false);
        if (row is not null) ReorderStackLayout.TapRow(row);
        if (begunByLongPress) e.Handled = true;
    }

    void OnCanceled(object sender, PointerRoutedEventArgs e)
    {
        if (_pointer is null || e.Pointer.PointerId != _pointer.PointerId) return;
        Finish(cancelled: true);
    }

    // The platform took the gesture away — treated as a cancel. Only a loss reported by the panel
    // itself counts; a loss raised by an element inside a row is ignored.
    void OnLost(object sender, PointerRoutedEventArgs e)
    {
        if (_pointer is null || e.Pointer.PointerId != _pointer.PointerId) return;
        // Only a capture loss on the panel itself cancels, since nested elements can raise their
        // own losses.
        if (!ReferenceEquals(e.OriginalSource, _panel)) return;
        if (_drag?.Captured == true || _timerPending) Finish(cancelled: true);
    }

    // The hold period elapsed with the finger still down: ask the layout to begin reordering and,
    // if it agreed, the picked row becomes draggable in place.
    void OnLongPress(object? sender, object? args)
    {
        // A Tick that was already queued after the timer was stopped is dropped here.
        if (!_timerPending) return;
        _timerPending = false;
        if (_pointer is null || _pressIndex < 0 || _layout() is not { } layout) return;
        // If the layout refuses, the press stays armed with no drag, and the release becomes
        // neither a tap nor a drop.
        if (!layout.TryBeginReorder(RowContext(layout, _pressIndex))) return;

        BeginDrag(_pressIndex, _lastY, byLongPress: true);
        if (_drag is not null)
            _drag.Captured = _panel.CapturePointer(_pointer);
    }

    void Finish(bool cancelled)
    {
        CancelPress();
        if (_drag is { } drag)
        {
            _drag = null;
            // For example, a row taken from 1 and dropped at 3 gives Drop(2); a cancelled drag or
            // one that never passed Slop drops nothing.
            int offset = cancelled || !drag.Moved ? 0 : drag.To - drag.From;
            if (offset != 0) _layout()?.Drop(offset);
            // Transforms are restored before Drop's relayout settles, so rows never show both
            // offsets at once.
            drag.Clear();
            if (drag.Captured && _pointer is not null) _panel.ReleasePointerCapture(_pointer);
            // A press without a drag (neither moved nor long-pressed) is a tap: the row stops
            // being picked. A drag stays put: the picked row is where it was dropped.
            if (!cancelled && !drag.Moved && !drag.ByLongPress) _layout()?.EndReorder();
        }
        _pointer = null;
        _pressIndex = -1;
    }

    // Disarm the hold period: the finger lifted or swiped before the long-press elapsed.
    void CancelPress()
    {
        if (!_timerPending) return;
        _timerPending = false;
        _timer.Stop();
    }

    void Reset()
    {
        CancelPress();
        _drag?.Clear();
        _drag = null;
        _pointer = null;
        _pressIndex = -1;
    }

    // Seizes the rows of the layout as they are laid out now and starts a drag of the row at `index`.
    void BeginDrag(int index, double y, bool byLongPress)
    {
        if (_layout() is not { } layout) return;

        var views = new List<FrameworkElement>();
        foreach (var child in layout.Children)
            if (PlatformOf(child) is { } view)
                views.Add(view);
        // Children without a native view are skipped, so a row past the end of the seized list
        // cannot be dragged.
        if (index >= views.Count) return;

        _drag = new Drag(views, index, y, byLongPress);
    }

    // The row under the pointer, hidden rows excluded.
    int RowAt(double y)
    {
        if (_layout() is not { } layout) return -1;

        var index = 0;
        foreach (var child in layout.Children)
        {
            if (PlatformOf(child) is { Visibility: Microsoft.UI.Xaml.Visibility.Visible } view)
            {
                var top = view.ActualOffset.Y;
                if (y >= top && y < top + view.ActualHeight) return index;
            }
            index++;
        }
        return -1;
    }

    // Whether the press landed on a button inside the row at `index` rather than on the row itself;
    // a button that serves as the row's surface counts as the row.
    bool OnControl(PointerRoutedEventArgs e, int index)
    {
        // An empty or absent layout, or an index past the end, counts as a press on the row
        // itself.
        if (_layout() is not { Children.Count: > 0 } layout || index >= layout.Children.Count) return false;
        if (PlatformOf(layout.Children[index]) is not { } view) return false;
        if (_panel.XamlRoot?.Content is not { } root) return false;

        // Hit-testing is done in root coordinates but limited to this row's subtree.
        foreach (var element in VisualTreeHelper.FindElementsInHostCoordinates(e.GetCurrentPoint(root).Position, view))
            if (element is Microsoft.UI.Xaml.Controls.Button button) return !ReorderStackLayout.IsSurface(button);
        return false;
    }

    static object? RowContext(ReorderStackLayout layout, int index)
        => index < layout.Children.Count && layout.Children[index] is BindableObject child ? child.BindingContext : null;

    // The whole cell, not the label inside it: a row swaps by the cell's rectangle, so gaps and
    // padding move with their row instead of detaching from it on the first slide.
    static FrameworkElement? PlatformOf(IView child)
        => child.Handler is IPlatformViewHandler handler ? handler.ContainerView ?? handler.PlatformView : null;

    // One run of a drag, from press to release: the rows seized at that moment, in panel order.
    // From is where the picked row started, To where it would drop. While the run is in flight the
    // rows are moved by render transforms alone, the layout behind them untouched; Clear puts every
    // row back exactly as the panel left it.
    sealed class Drag
    {
        readonly List<FrameworkElement> _views;
        readonly double[] _mids;
        readonly double _height;
        readonly double _startY;
        readonly List<Transform?> _original = [];
        readonly List<TranslateTransform> _offsets = [];

        public Drag(List<FrameworkElement> views, int from, double startY, bool byLongPress)
        {
            _views = views;
            // To starts at From, so a drag with no slot change gives an offset of zero.
            From = To = from;
            _startY = startY;
            ByLongPress = byLongPress;
            // Midpoints are captured once at the start; rows are moved only by transforms, so
            // layout offsets stay valid for the whole run.
            _mids = views.Select(v => v.ActualOffset.Y + v.ActualHeight / 2).ToArray();
            _height = views[from].ActualHeight;
        }

        public bool ByLongPress { get; }

        public int From { get; }
        public int To { get; private set; }
        public bool Moved { get; private set; }
        // Whether the pointer is captured — re-asked on each move until it sticks.
        public bool Captured { get; set; }

        // Returns whether the gesture is now a drag and the move was consumed.
        public bool MoveTo(double y)
        {
            // The offset is taken from where the drag began, which for a long press may already be
            // away from _down.
            var dy = y - _startY;
            if (!Moved)
            {
                // Not a drag until the pointer has decidedly moved — a click must not shuffle the row.
                if (Math.Abs(dy) <= Slop) return false;
                Moved = true;

                // At the start of the run every seized row gets its own translation to slide with,
                // the picked row is raised above the others and the others are dimmed. Clear()
                // restores all of it.
                foreach (var v in _views)
                {
                    _original.Add(v.RenderTransform);
                    var offset = new TranslateTransform();
                    _offsets.Add(offset);
                    v.RenderTransform = offset;
                }
                Canvas.SetZIndex(_views[From], 1);
                for (var i = 0; i < _views.Count; i++)
                    if (i != From) _views[i].Opacity = DimmedOpacity;
            }

            _offsets[From].Y = dy;

            // Walk the target to where the picked row's centre has strayed, past the middle of each
            // neighbour, then commit if it moved: every row in between gives way by exactly one slot
            // height, each with a short slide, and a drag that doubles back slides them back. The
            // one-slot shifts assume rows of equal height.
            var centre = _mids[From] + dy;
            var target = To;
            while (target < _views.Count - 1 && centre > _mids[target + 1]) target++;
            while (target > 0 && centre < _mids[target - 1]) target--;
            if (target == To) return true;

            To = target;
            for (var i = 0; i < _views.Count; i++)
            {
                if (i == From) continue;
                var move = 0.0;
                // The rows between the origin and the target close the gap the picked row left.
                if (From < target && i > From && i <= target) move = -_height; // slides up one slot
                if (From > target && i < From && i >= target) move = _height;  // slides down one slot
                SlideTo(_offsets[i], move);
            }
            return true;
        }

        // Animate a row into its place instead of letting it jump, so the row the picked one is
        // walking past is seen to slide. A row already in place starts no animation.
        static void SlideTo(TranslateTransform t, double y)
        {
            // An unchanged target also leaves the rows that were already in place alone.
            if (t.Y == y) return;

            // HoldEnd keeps the final offset after the animation ends; Clear swaps the transform
            // out, which discards it.
            var animation = new DoubleAnimation { To = y, Duration = new Duration(Slide), FillBehavior = FillBehavior.HoldEnd };
            Storyboard.SetTarget(animation, t);
            Storyboard.SetTargetProperty(animation, nameof(TranslateTransform.Y));
            var storyboard = new Storyboard();
            storyboard.Children.Add(animation);
            storyboard.Begin();
        }

        public void Clear()
        {
            // Nothing was changed before Moved, so there is nothing to restore.
            if (!Moved) return;
            for (var i = 0; i < _views.Count; i++)
            {
                _views[i].RenderTransform = _original[i];
                _views[i].Opacity = 1;
                Canvas.SetZIndex(_views[i], 0);
            }
        }
    }
}
