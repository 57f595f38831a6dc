// Stand-in for CommunityToolkit.Maui.Core's touch types (the toolkit is not served here).
namespace CommunityToolkit.Maui.Core;

public enum TouchState { Default, Pressed }

public class TouchStateChangedEventArgs(TouchState state) : EventArgs
{
    public TouchState State { get; } = state;
}

public class TouchGestureCompletedEventArgs(object? touchCommandParameter) : EventArgs
{
    public object? TouchCommandParameter { get; } = touchCommandParameter;
}
