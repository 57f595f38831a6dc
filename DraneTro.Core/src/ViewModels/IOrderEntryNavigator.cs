namespace DraneTro.Core.ViewModels.OrderEntry;

/// <summary>
/// Where the order-entry screen goes when it is done: closing, starting a new order, or payment.
/// </summary>
public interface IOrderEntryNavigator
{
    Task CloseAsync();
    Task StartOverAsync();
    /// <summary>Whether the order was paid.</summary>
    Task<bool> PayAsync(Guid orderId);
}
