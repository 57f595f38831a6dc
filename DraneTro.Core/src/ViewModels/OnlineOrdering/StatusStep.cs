namespace DraneTro.Core.ViewModels.OnlineOrdering;

/// <summary>The steps a guest sees on the order status page.</summary>
public enum StatusStep
{
    Paid,
    Received,
    Accepted,
    Ready,
    OnTheWay,
    Done,
}
