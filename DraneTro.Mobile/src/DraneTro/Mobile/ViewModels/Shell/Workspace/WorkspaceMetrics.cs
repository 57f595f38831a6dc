using DraneTro.Contracts.Order;
using DraneTro.Core.Ordering;

namespace DraneTro.Mobile.ViewModels.Shell.Workspace;

/// <summary>
/// The workspace board's figures, worked out from the orders the server returned. Modifier lines
/// are not dishes and are never counted.
/// </summary>
public static class WorkspaceMetrics
{
    /// <summary>All orders for the venue; only the ones the user rang up for their own.</summary>
    public static IReadOnlyList<OrderDto> ForScope(IReadOnlyList<OrderDto> orders, WorkspaceScope scope, Guid? userId)
        => scope == WorkspaceScope.All ? orders : [.. orders.Where(o => userId is { } id && o.CashierId == id)];

    public static KitchenLoad Kitchen(IReadOnlyList<OrderDto> active)
    {
        var live = active.Where(IsLive).ToList();
        int Dishes(OrderItemStatus status) => live.Sum(o => Count(o, status));
        int Orders(OrderItemStatus status) => live.Count(o => Count(o, status) > 0);
        return new KitchenLoad(
            Dishes(OrderItemStatus.Pending), Dishes(OrderItemStatus.InProgress), Dishes(OrderItemStatus.Ready),
            Dishes(OrderItemStatus.Rejected),
            Orders(OrderItemStatus.Pending), Orders(OrderItemStatus.InProgress), Orders(OrderItemStatus.Ready));
    }

    /// <summary>The open checks, oldest first, with what each still owes.</summary>
    public static IReadOnlyList<OpenCheck> OpenChecks(IReadOnlyList<OrderDto> active, DateTime nowUtc)
        => [.. active.Where(o => IsLive(o) && o.PaymentStatus != PaymentStatus.Paid && o.Type != OrderType.Refund)
            .OrderBy(o => o.CreatedAt)
            .Select(o => new OpenCheck(o, o.Total, AgeMinutes(o, nowUtc)))];

    public static OpenChecksSummary OpenChecksSummary(IReadOnlyList<OrderDto> active)
    {
        var open = OpenChecks(active, DateTime.UtcNow);
        return new OpenChecksSummary(open.Count, open.Sum(c => c.Outstanding));
    }

    /// <summary>Takings of the paid orders; refunds and cancelled orders are not sales.</summary>
    public static SalesSummary Sales(IReadOnlyList<OrderDto> orders)
    {
        var paid = orders.Where(o => o.PaymentStatus == PaymentStatus.Paid && o.Type != OrderType.Refund
                                     && o.Status != OrderStatus.Cancelled).ToList();
        return new SalesSummary(paid.Sum(o => o.Total), paid.Count);
    }

    /// <summary>Orders with dishes ready to take, oldest first, with what is still in the kitchen beside them.</summary>
    public static IReadOnlyList<ReadyTicket> ReadyToTake(IReadOnlyList<OrderDto> active, DateTime nowUtc)
        => [.. active.Where(o => IsLive(o) && Count(o, OrderItemStatus.Ready) > 0)
            .OrderBy(o => o.CreatedAt)
            .Select(o => new ReadyTicket(o, Count(o, OrderItemStatus.Ready),
                Count(o, OrderItemStatus.Pending) + Count(o, OrderItemStatus.InProgress), AgeMinutes(o, nowUtc)))];

    /// <summary>
    /// Orders the kitchen has not finished, oldest first. One with a ready-by time is due then;
    /// any other is late once it has waited longer than <paramref name="lateAfterMinutes"/>.
    /// </summary>
    public static IReadOnlyList<KitchenTicket> InKitchen(IReadOnlyList<OrderDto> active, DateTime nowUtc,
        DateTime nowLocal, double lateAfterMinutes)
        => [.. active.Where(IsLive)
            .Select(o => (Order: o, Open: Count(o, OrderItemStatus.Pending) + Count(o, OrderItemStatus.InProgress)))
            .Where(t => t.Open > 0)
            .OrderBy(t => t.Order.CreatedAt)
            .Select(t =>
            {
                var age = AgeMinutes(t.Order, nowUtc);
                var due = t.Order.ReadyByTime?.ToLocalTime();
                var stage = Count(t.Order, OrderItemStatus.InProgress) > 0 ? KitchenStage.Cooking : KitchenStage.Waiting;
                return new KitchenTicket(t.Order, stage, t.Open, age, due,
                    due is { } d ? nowLocal > d : age > lateAfterMinutes);
            })];

    private static bool IsLive(OrderDto order) => order.Status is not (OrderStatus.Cancelled or OrderStatus.Completed);

    private static int Count(OrderDto order, OrderItemStatus status)
        => order.Items.Where(i => !i.IsModifierLine && i.Status == status).Sum(i => i.Quantity);

    private static double AgeMinutes(OrderDto order, DateTime nowUtc)
        => Math.Max(0d, (nowUtc - order.CreatedAt).TotalMinutes);
}
