/*
 * Immutable records carry a received delivery, with totals, optional supplier data and a read-only
 * list of per-lot lines.
 */
namespace DraneTro.Contracts.Inventory;

/// <summary>
/// The four trailing purchase fields default to null, so callers can leave them out.
/// </summary>
public record DeliveryLineDto(
    Guid LotId,
    Guid ProductId,
    string ProductName,
    string Sku,
    string LotNumber,
    decimal Quantity,
    decimal Remaining,
    string UnitAbbreviation,
    decimal UnitCost,
    decimal LineTotal,
    DateOnly? ExpiryDate,
    bool IsClosed,
    string? SupplierItemName = null,
    decimal? PurchaseQuantity = null,
    string? PurchaseUnit = null,
    decimal? PurchaseUnitPrice = null);

public record DeliveryDto(
    Guid Id,
    DateTime ReceivedAt,
    Guid? SupplierId,
    string? SupplierName,
    string? DocumentNumber,
    decimal TotalValue,
    decimal RemainingValue,
    IReadOnlyList<DeliveryLineDto> Lines);
