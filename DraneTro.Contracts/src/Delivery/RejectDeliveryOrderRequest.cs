/*
 * Request body for rejecting a delivery order: a required reason and an optional note.
 */
using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Delivery;

public record RejectDeliveryOrderRequest([Required] DeliveryRejectReason Reason, string? Note = null);
