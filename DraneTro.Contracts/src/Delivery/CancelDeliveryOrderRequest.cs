using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Delivery;

/// <summary>Body for `POST /delivery/orders/{id}/cancel` — the reject reason is mandatory.</summary>
public record CancelDeliveryOrderRequest(
    [Required] DeliveryRejectReason Reason,
    string? Note = null);
