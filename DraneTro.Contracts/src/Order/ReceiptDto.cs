namespace DraneTro.Contracts.Order;

/// <summary>
/// Receipt (payment ticket) for an order.
/// </summary>
/// <param name="Amount">Pre-discount total (sum of item subtotals).</param>
/// <param name="DiscountAmount">Sum of (priceBeforeDiscount - price) * qty across items.</param>
/// <param name="VoucherId">Set together with VoucherCode/VoucherDiscountAmount when a voucher was redeemed.</param>
/// <param name="VoucherCode">Verbatim code the cashier typed (for receipt print).</param>
/// <param name="VoucherDiscountAmount">Amount the voucher knocked off the total.</param>
/// <param name="Total">Amount - DiscountAmount - VoucherDiscountAmount.</param>
/// <param name="DiscountCardId">
/// Set together with DiscountCardName/DiscountCardAmount when a discount card was applied
/// to the whole ticket. Mutually exclusive with <see cref="VoucherId"/> — the till only lets
/// one of the two through per ticket.
/// </param>
/// <param name="DiscountCardName">The card's name at the moment the ticket was rung up.</param>
/// <param name="DiscountCardAmount">
/// What the card actually knocked off the ticket — a snapshot, not recomputed, so a later
/// re-pricing of the menu does not restate a card that was rung up under the old prices.
/// </param>
public record ReceiptDto(
    Guid Id,
    Guid OrderId,
    decimal Amount,
    Guid? DiscountId,
    string? DiscountName,
    decimal DiscountAmount,
    Guid? VoucherId,
    string? VoucherCode,
    decimal VoucherDiscountAmount,
    decimal Total,
    PaymentStatus PaymentStatus,
    PaymentMethod? PaymentMethod,
    DateTime? PaidAt,
    string? Notes,
    DateTime CreatedAt,
    Guid? DiscountCardId = null,
    decimal DiscountCardAmount = 0m,
    string? DiscountCardName = null);
