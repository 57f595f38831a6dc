namespace DraneTro.Core.ViewModels.OnlineOrdering;

/// <summary>The lanes of the online order queue, in the order an order passes them.</summary>
public enum OnlineQueueTab
{
    New,
    Preparing,
    Ready,
    InDelivery,
    Done,
}
