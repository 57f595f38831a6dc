/*
 * Filters order lists by type and decides which order types can be offered. Offered narrows All by
 * the enabled set and the online-ordering rule, and UsableDefault picks a default from that
 * result.
 */
using DraneTro.Contracts.Order;

namespace DraneTro.Core.Ordering;

public static class OrderTypeFilter
{
    public static readonly IReadOnlyList<OrderType> All =
    [
        OrderType.DineIn,
        OrderType.TakeOut,
        OrderType.Delivery,
    ];

    /// <summary>
    /// An empty selection means no filter, and the same list instance is returned.
    /// </summary>
    public static IReadOnlyList<OrderDto> Apply(
        IReadOnlyList<OrderDto> orders,
        IReadOnlyCollection<OrderType> selected) =>
        selected.Count == 0
            ? orders
            : orders.Where(o => selected.Contains(o.Type)).ToList();

    public static IReadOnlyList<OrderType> Offered(
        bool onlineOrderingEnabled,
        IReadOnlyCollection<OrderType>? enabled = null)
    {
        // A null or empty enabled set allows every type. Types that need online ordering are
        // dropped while it is off.
        List<OrderType> list = All
            .Where(t => enabled is null || enabled.Count == 0 || enabled.Contains(t))
            .Where(t => onlineOrderingEnabled || !OrderTypeRules.NeedsOnlineOrdering(t))
            .ToList();
        // The result always has at least one element, falling back to DineIn even if DineIn was
        // not enabled. Because of this, offered[0] below always exists.
        return list.Count > 0 ? list : [OrderType.DineIn];
    }

    public static OrderType UsableDefault(
        OrderType configured,
        bool onlineOrderingEnabled,
        IReadOnlyCollection<OrderType>? enabled = null)
    {
        IReadOnlyList<OrderType> offered = Offered(onlineOrderingEnabled, enabled);
        if (offered.Contains(configured))
            return configured;

        // Falls back to dine-in if offered, otherwise the first offered type in All order.
        return offered.Contains(OrderType.DineIn) ? OrderType.DineIn : offered[0];
    }
}
