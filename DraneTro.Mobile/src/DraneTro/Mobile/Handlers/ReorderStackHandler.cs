/*
 * Attaches a pointer tracker to the native layout panel while the handler is connected, and
 * detaches it on disconnect.
 */
using Microsoft.Maui.Controls;
using DraneTro.Mobile.Controls;

namespace DraneTro.Mobile.Handlers;

/// <summary>Layout handler that tracks pointer drags for reordering.</summary>
public class ReorderStackHandler : Microsoft.Maui.Handlers.LayoutHandler
{
    private ReorderPointerTracker? _tracker;

    protected override void ConnectHandler(Microsoft.Maui.Platform.LayoutPanel platformView)
    {
        base.ConnectHandler(platformView);
        // The delegate reads VirtualView on each call rather than capturing the view now.
        _tracker = new ReorderPointerTracker(platformView, () => (VirtualView as ReorderStackLayout)!);
    }

    protected override void DisconnectHandler(Microsoft.Maui.Platform.LayoutPanel platformView)
    {
        // The tracker is detached before the base disconnect, while the panel is still connected.
        _tracker?.Detach();
        _tracker = null;
        base.DisconnectHandler(platformView);
    }

    private ReorderStackLayout ReorderLayout() => (VirtualView as ReorderStackLayout)!;
}
