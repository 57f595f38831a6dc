/*
 * One incoming stock line: a product, its quantity in a given unit and its unit price, with
 * supplier, expiry, lot, document number, time and note optional.
 */
using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Inventory;

public record ReceiveStockRequest(
    [Required] Guid ProductId,
    decimal Quantity,
    [Required] Guid UnitId,
    decimal UnitPrice,
    Guid? SupplierId = null,
    DateOnly? ExpiryDate = null,
    string? LotNumber = null,
    string? DocumentNumber = null,
    DateTime? OccurredAt = null,
    string? Note = null);
