using System;
using DraneTro.Contracts.Order;

namespace DraneTro.Core.Ordering;

/// <summary>Snapshot of how loaded the kitchen is right now.</summary>
/// <param name="Waiting">Dishes not yet started.</param>
/// <param name="Cooking">Dishes in progress.</param>
/// <param name="Ready">Dishes ready to serve.</param>
/// <param name="Missing">Dishes reported out of stock.</param>
/// <param name="WaitingOrders">Orders holding at least one waiting dish.</param>
/// <param name="CookingOrders">Orders holding at least one dish in progress.</param>
/// <param name="ReadyOrders">Orders holding at least one dish ready to serve.</param>
public sealed record KitchenLoad(
    int Waiting,
    int Cooking,
    int Ready,
    int Missing,
    int WaitingOrders,
    int CookingOrders,
    int ReadyOrders);

/// <summary>An open tab: the order plus what the guest still owes on it.</summary>
public sealed record OpenCheck(OrderDto Order, decimal Outstanding, double AgeMinutes);

/// <summary>Running total of checks that are open but not yet settled.</summary>
/// <param name="Count">Number of open checks.</param>
/// <param name="ToCollect">Amount still owed across them.</param>
public sealed record OpenChecksSummary(int Count, decimal ToCollect);

/// <summary>
/// Running total of paid checks, for the counter's "how are we doing" tile.
/// Owns the average-check maths, including the empty case.
/// </summary>
/// <param name="Total">Takings across the paid checks.</param>
/// <param name="Orders">Number of paid checks.</param>
public sealed record SalesSummary(decimal Total, int Orders)
{
    /// <summary>What the average guest spent; zero when nothing has been paid yet.</summary>
    public decimal AverageCheck => Orders == 0 ? 0m : Math.Round(Total / Orders, 2);
}

/// <summary>A paid order, with what is still sitting in the kitchen alongside it.</summary>
public sealed record ReadyTicket(OrderDto Order, int ReadyItems, int KitchenItems, double AgeMinutes);

/// <summary>
/// One open order on the kitchen board: its stage, the count of dishes the kitchen
/// has not yet finished, and the age and lateness of the order.
/// <para>
/// <see cref="AgeMinutes"/> is the minutes since the order was taken, for the tile's
/// foot. <see cref="DueAt"/> is the moment its lateness was measured from; it is null
/// when there is nothing to be late against. <see cref="IsLate"/> is whether that
/// moment has passed.
/// </para>
/// </summary>
/// <param name="Order">The order to put on the board.</param>
/// <param name="Stage">Whether its dishes are all ready yet.</param>
/// <param name="OpenItems">The dishes on it the kitchen has not yet finished.</param>
/// <param name="AgeMinutes">Minutes since it was taken.</param>
/// <param name="DueAt">When its lateness was measured from, if there was such.</param>
/// <param name="IsLate">Whether <see cref="DueAt"/> has passed.</param>
public sealed record KitchenTicket(OrderDto Order, KitchenStage Stage, int OpenItems,
    double AgeMinutes, DateTime? DueAt, bool IsLate);
