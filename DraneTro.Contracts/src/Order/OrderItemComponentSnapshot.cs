/*
 * Snapshot of an order item's component; unless set, its status is Pending, its price zero, and
 * its modifiers and tax rate null.
 */
namespace DraneTro.Contracts.Order;

public record OrderItemComponentSnapshot(
    Guid OfferItemId,
    string Name,
    int Quantity,
    string Station,
    int PreparationTimeMinutes,
    IReadOnlyList<string>? Modifiers = null,
    OrderItemStatus Status = OrderItemStatus.Pending,
    decimal UnitPrice = 0m,
    decimal? TaxRate = null);
