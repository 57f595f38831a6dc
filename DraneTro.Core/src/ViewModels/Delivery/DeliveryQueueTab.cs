namespace DraneTro.Core.ViewModels.Delivery;

/// <summary>The lanes of the delivery platform orders.</summary>
public enum DeliveryQueueTab
{
    New,
    InProgress,
    Problems,
    Done,
}
