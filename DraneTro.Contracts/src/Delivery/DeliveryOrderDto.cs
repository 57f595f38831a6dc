/*
 * Carries a marketplace delivery order to clients: the provider connection it came from, its
 * optional link to a POS order, customer details, money totals, who collects payment and delivers,
 * flags needing attention, the actions currently allowed, and its lines.
 */
namespace DraneTro.Contracts.Delivery;

/// <summary>
/// FeeNotOnReceipt is the only parameter with a default, so positional construction may omit it and
/// get false.
/// </summary>
public record DeliveryOrderDto(Guid Id, Guid ConnectionId, DeliveryProvider Provider, string ConnectionName, string ExternalOrderId,
	string? ExternalDisplayCode, DeliveryOrderStatus Status, Guid? PosOrderId, int? PosOrderNumber, string? CustomerName, string? CustomerPhone,
	string? DeliveryAddress, string? Notes, string Currency, decimal Subtotal, decimal DeliveryFee, decimal Discount, decimal Total, MarketplacePaymentState PaymentState,
	PaymentCollector
		PaymentCollector,
	DeliveredBy DeliveredBy, DateTime ReceivedAt, DateTime? AcceptBy, DateTime? PickupEta, bool HasUnmappedLines, bool HasPriceMismatch,
	bool NeedsRefund, bool NeedsPosAttention, string? LastError, IReadOnlyList<DeliveryOrderAction>
		AllowedActions,
	IReadOnlyList<DeliveryOrderLineDto> Lines,
	// Provider omits the delivery fee from printable/fiscal totals yet still charges for delivery (Glovo pickup).
	bool FeeNotOnReceipt = false);
