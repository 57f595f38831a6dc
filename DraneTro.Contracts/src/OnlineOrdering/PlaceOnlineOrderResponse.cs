namespace DraneTro.Contracts.OnlineOrdering;

/// <summary>Returned when an online order has been placed.</summary>
/// <param name="StatusToken">
/// Opaque token the client uses to poll the order status.
/// </param>
/// <param name="OrderNumber">Human-readable order number.</param>
/// <param name="PaymentUrl">
/// The hosted-payment URL the guest should be redirected to, when the order is paid online.
/// </param>
public record PlaceOnlineOrderResponse(
    string StatusToken,
    int OrderNumber,
    string? PaymentUrl);
