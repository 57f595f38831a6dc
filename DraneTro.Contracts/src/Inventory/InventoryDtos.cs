/*
 * Immutable positional records carrying inventory data: one describes a single stock movement, the
 * other summarizes a product's current stock.
 */
namespace DraneTro.Contracts.Inventory;

/// <summary>
/// Keeps two quantity-unit pairs, Quantity with UnitAbbreviation and EnteredQuantity with
/// EnteredUnitAbbreviation; DocumentNumber defaults to null, so callers may omit it.
/// </summary>
public record StockMovementDto(
    Guid Id,
    Guid ProductId,
    string ProductName,
    Guid? LotId,
    string? LotNumber,
    StockMovementType Type,
    decimal Quantity,
    string? UnitAbbreviation,
    decimal EnteredQuantity,
    string? EnteredUnitAbbreviation,
    decimal CostAmount,
    WasteReason? Reason,
    string? Note,
    DateTime OccurredAt,
    Guid? UserId,
    string? UserName,
    string? DocumentNumber = null);

/// <summary>
/// IsPastShelfLife defaults to false when omitted; MinStock and EarliestExpiry are nullable, so an
/// absent value is null, not zero.
/// </summary>
public record ProductStockDto(
    Guid ProductId,
    string ProductName,
    string? Sku,
    string? UnitAbbreviation,
    decimal OnHand,
    decimal Value,
    decimal? MinStock,
    bool IsBelowMinimum,
    int OpenLotCount,
    DateOnly? EarliestExpiry,
    bool IsPastShelfLife = false);
