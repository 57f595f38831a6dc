/*
 * Getter-only line view with TotalPrice and PercentRate; shares four members with IReceiptLine
 * without extending it.
 */
using DraneTro.Contracts.Order;

namespace DraneTro.Core.Ordering;

public interface ILockedLine
{
    decimal TotalPrice { get; }
    int Quantity { get; }
    bool IsModifierLine { get; }
    decimal? PercentRate { get; }
    decimal? TaxRate { get; }
    IReadOnlyList<OrderItemComponentSnapshot> Components { get; }
}
