/*
 * Classifies orders by source and state. POS orders without a cashier count as QR-menu orders, and
 * the online-queue test accepts either an online source or the InOnlineQueue flag.
 */
using DraneTro.Contracts.Order;

namespace DraneTro.Core.Ordering;

public static class OrderOrigin
{
    public static bool IsQrMenu(OrderDto order) =>
        order.Source == OrderSource.QrMenu
        || (order.Source == OrderSource.Pos && !order.CashierId.HasValue);

    public static bool IsAwaitingOnlineAcceptance(OrderDto order) =>
        order.Source == OrderSource.Online && order.Status == OrderStatus.Created;

    public static bool IsPaidInOnlineQueue(OrderDto order) =>
        order.Source == OrderSource.Online || order.InOnlineQueue;
}
