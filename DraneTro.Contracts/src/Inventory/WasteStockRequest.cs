/*
 * Describes a request to write off a product quantity in a given unit.
 */
using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Inventory;

/// <summary>
/// Reason defaults to Other; OccurredAt and Note may be omitted.
/// </summary>
public record WasteStockRequest(
    [Required] Guid ProductId,
    decimal Quantity,
    [Required] Guid UnitId,
    WasteReason Reason = WasteReason.Other,
    DateTime? OccurredAt = null,
    string? Note = null);
