/*
 * Carries one received stock lot's quantities, unit cost, remaining value, supplier, expiry and
 * closed state as an immutable record.
 */
namespace DraneTro.Contracts.Inventory;

/// <summary>
/// ReceiptBatchId defaults to null, so callers may omit it.
/// </summary>
public record StockLotDto(
    Guid Id,
    Guid ProductId,
    string ProductName,
    string LotNumber,
    Guid? SupplierId,
    string SupplierName,
    decimal InitialQuantity,
    decimal RemainingQuantity,
    string UnitAbbreviation,
    decimal UnitCost,
    decimal RemainingValue,
    DateTime ReceivedAt,
    DateOnly? ExpiryDate,
    string DocumentNumber,
    bool IsClosed,
    Guid? ReceiptBatchId = null);
