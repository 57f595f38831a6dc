/*
 * Request to consume a quantity of one product, measured in a given unit.
 */
using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Inventory;

public record ConsumeStockRequest(
    [Required] Guid ProductId,
    decimal Quantity,
    [Required] Guid UnitId,
    DateTime? OccurredAt = null,
    string? Note = null);
