using DraneTro.Contracts.OnlineOrdering;

namespace DraneTro.Contracts.Order;

/// <summary>
/// The per-<see cref="OrderType"/> behaviour of order taking. A Delivery or a Pickup
/// order is taken on the phone and leaves from the online queue, so the till does not
/// collect a table or a pager for it. Every other type keeps the usual order taking.
/// </summary>
public static class OrderTypeRules
{
    public static bool HidesTable(OrderType type) => LeavesFromQueue(type);

    public static bool HidesPager(OrderType type) => LeavesFromQueue(type);

    public static bool NeedsClient(OrderType type) => LeavesFromQueue(type);

    /// <summary>
    /// Only Delivery needs an address. A Pickup order still needs a client but no address.
    /// </summary>
    public static bool NeedsAddress(OrderType type) => type == OrderType.Delivery;

    public static bool PaysInQueue(OrderType type) => LeavesFromQueue(type);

    /// <summary>
    /// Only Delivery asks for a courier tender, even though Pickup also pays in the queue.
    /// </summary>
    public static bool AsksCourierTender(OrderType type) => type == OrderType.Delivery;

    public static bool JoinsOnlineQueue(OrderType type) => LeavesFromQueue(type);

    /// <summary>
    /// The fulfilment a queue-bound type is taken under, or <c>null</c> for a type that
    /// is not taken on the phone.
    /// </summary>
    public static OnlineFulfillment? FulfillmentOf(OrderType type) => type switch
    {
        OrderType.Delivery => OnlineFulfillment.Delivery,
        OrderType.Pickup => OnlineFulfillment.Pickup,
        _ => null,
    };

    /// <summary>
    /// Same test as LeavesFromQueue but written out on its own, so it keeps answering even if the
    /// queue rule changes.
    /// </summary>
    public static bool IsTakenByPhone(OrderType type) => type is OrderType.Delivery or OrderType.Pickup;

    public static bool NeedsOnlineOrdering(OrderType type) => LeavesFromQueue(type);

    /// <summary>
    /// Delivery and Pickup are the only queue-bound types. Every predicate that delegates here
    /// flips together when this test changes.
    /// </summary>
    private static bool LeavesFromQueue(OrderType type) => type is OrderType.Delivery or OrderType.Pickup;
}
