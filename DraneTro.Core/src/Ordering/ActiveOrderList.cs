using DraneTro.Contracts.Order;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace DraneTro.Core.Ordering;

/// <summary>
/// Pure Active-Orders reconciliation rules: how an incoming
/// <c>OrderUpdated</c> changes the in-memory working set, and whether two
/// copies of an order differ in content.
/// </summary>
public static class ActiveOrderList
{
    /// <summary>
    /// A fingerprint is the body's full JSON. A <see cref="ConditionalWeakTable"/>
    /// caches it per DTO instance, so repeat checks with the same instance don't
    /// serialize again, and the entry is dropped as soon as the DTO is collected.
    /// </summary>
    private static readonly ConditionalWeakTable<OrderDto, string> Fingerprints = [];

    /// <summary>
    /// Returns the reconciled working set for an incoming update, or
    /// <c>null</c> when the order is not in the set. Pure:
    /// <paramref name="orders"/> is never mutated.
    /// </summary>
    public static List<OrderDto>? WithOrder(IReadOnlyList<OrderDto> orders, OrderDto updated)
    {
        // This is a linear scan, and only the first order with a matching id is replaced or
        // removed.
        var idx = -1;
        for (var i = 0; i < orders.Count; i++)
        {
            if (orders[i].Id == updated.Id)
            {
                idx = i;
                break;
            }
        }
        // Null, rather than an unchanged copy, lets callers tell an untracked order apart from one
        // whose update changed nothing.
        if (idx < 0) return null;

        // Changes go into a copy, so the caller's list is never touched.
        var list = new List<OrderDto>(orders);
        switch (updated.Status)
        {
            // The order has left the board.
            case OrderStatus.Completed or OrderStatus.Cancelled:
                list.RemoveAt(idx);
                break;

            default:
                // An update cannot clear the online-queue flag once the
                // current copy has it set.
                list[idx] = updated.InOnlineQueue || !orders[idx].InOnlineQueue
                    ? updated
                    : updated with { InOnlineQueue = true };
                break;
        }

        return list;
    }

    /// <summary>
    /// Whether two copies of an order have the same content — the same
    /// instance, or the same id and the same serialized body (see
    /// <see cref="Fingerprints"/>).
    /// </summary>
    public static bool SameContent(OrderDto a, OrderDto b) =>
        ReferenceEquals(a, b) || (a.Id == b.Id && Fingerprint(a) == Fingerprint(b));

    /// <summary>
    /// The fingerprint is computed at the first check of an instance and then reused, so it
    /// reflects that instance's state at that moment.
    /// </summary>
    private static string Fingerprint(OrderDto order) =>
        Fingerprints.GetValue(order, static o => JsonSerializer.Serialize(o));
}
