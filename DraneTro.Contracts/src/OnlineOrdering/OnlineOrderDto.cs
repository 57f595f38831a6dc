using DraneTro.Contracts.Order;

namespace DraneTro.Contracts.OnlineOrdering
{
    /// <summary>
    /// The POS-side detail view of an online order — what the queue shows and what the confirm
    /// dialog renders. Money in the shop's currency; <see cref="Lines"/> are the requested lines,
    /// never committed orders.
    /// </summary>
    public record OnlineOrderDto(
        Guid Id,
        int OrderNumber,
        OnlineOrderState State,
        OrderStatus OrderStatus,
        OnlineFulfillment Fulfillment,
        OnlinePaymentChoice Payment,
        PaymentStatus PaymentStatus,
        OnlinePaymentStatus? OnlinePaymentStatus,
        string CustomerName,
        string? CustomerPhone,
        string? CustomerEmail,
        OnlineDeliveryAddressDto? Address,
        string? Notes,
        string? PickupNote,
        DateTime CreatedAt,
        DateTime? RequestedFor,
        DateTime? AcceptBy,
        DateTime? AcceptedAt,
        DateTime? EstimatedReadyAt,
        string Currency,
        decimal Total,
        decimal DeliveryFee,
        decimal PaidOnline,
        decimal RefundedAmount,
        decimal BalanceDue,
        Guid? ClientId,
        OnlineRejectReason? RejectReason,
        string? RejectNote,
        OnlineOrderOrigin Origin,
        string? EmbedHost,
        IReadOnlyList<OnlineOrderLineDto> Lines,
        IReadOnlyList<OnlineRefundDto> Refunds,
        IReadOnlyList<OnlineOrderAction> AllowedActions,
        // The courier leg: who is carrying it and when it left. Null until a courier claims it.
        Guid? CourierId = null,
        string? CourierName = null,
        DateTime? OutForDeliveryAt = null,
        DateTime? DeliveredAt = null,
        DateTime? QueuedAt = null,
        DateTime? ReadyAt = null,
        /// <summary>
        /// The kitchen refused it. <see cref="State"/> goes back to Received so it can be
        /// re-accepted; the <c>ACCEPTED → REJECTED</c> audit row stays. The UI shows that the
        /// clock is running again — the promise was taken off, not broken.
        /// </summary>
        bool KitchenRejected = false,
        // What the customer paid it with. The kitchen sees it on the ticket, so it can carry
        // change.
        PaymentMethod? PaidWith = null,
        // Whoever accepted it.
        Guid? AcceptedBy = null,
        string? AcceptedByName = null,
        // For a pickup that was not collected: what the shop refunded.
        OnlineNoShowRefund? NotCollectedRefund = null,
        // The basket was below the shop's minimum — the queue flags it, it never blocks.
        bool BelowMinimum = false,
        decimal MinimumOrder = 0m,
        /// <summary>
        /// When the kitchen set to work, or null while it waits.
        /// </summary>
        DateTime? KitchenStartAt = null,
        /// <summary>How long the ride to the door is, in minutes — the delivery half of the promise.</summary>
        int? DeliveryMinutes = null,
        /// <summary>When the accept clock began.</summary>
        DateTime? AcceptClockStartsAt = null,
        GeoPoint? DeliveryPoint = null,
        // The coupon can't be recomputed afterwards, so the order itself says what code was
        // used and what it saved.
        string? CouponCode = null,
        decimal CouponDiscount = 0m,
        Guid? DiscountCardId = null,
        decimal CardDiscount = 0m,
        AgeCheckState AgeCheck = AgeCheckState.NotRequired
    );
}
