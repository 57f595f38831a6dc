using DraneTro.Contracts.Order;

namespace DraneTro.Contracts.OnlineOrdering;

/// <summary>
/// Discount and AgeCheck default to 0 and NotRequired, so responses built without them still
/// deserialize. TimeZone and AllowedEmbedDomains may be null. RejectReason and RejectNote may be
/// null.
/// </summary>
public record PublicOnlineOrderStatusDto(
    int OrderNumber,
    string OrganizationName,
    string Slug,
    OnlineOrderState State,
    OnlineFulfillment Fulfillment,
    OnlinePaymentChoice Payment,
    bool IsPaid,
    DateTime CreatedAt,
    DateTime? RequestedFor,
    // Moment waarop de bestelling naar verwachting gereed is.
    DateTime? EstimatedReadyAt,
    string Currency,
    decimal Total,
    decimal DeliveryFee,
    decimal RefundedAmount,
    decimal BalanceDue,
    OnlineRejectReason? RejectReason,
    string? RejectNote,
    bool CanRetryPayment,
    IReadOnlyList<PublicOnlineOrderLineDto> Lines,
    string? TimeZone = null,
    IReadOnlyList<string>? AllowedEmbedDomains = null,
    decimal Discount = 0m,
    // MD-0029 Fase C3 — bezoeker-zijde leeftijd-status.
    // Default NotRequired voor backwards-compat met pre-deploy responses.
    AgeCheckState AgeCheck = AgeCheckState.NotRequired);
