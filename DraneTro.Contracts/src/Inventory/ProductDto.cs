/*
 * Immutable record carrying a product's inventory data: its stock unit, the unit's factor to the
 * root unit, default supplier, and optional cost and alcohol details.
 */
using DraneTro.Contracts.Common;

namespace DraneTro.Contracts.Inventory;

/// <summary>
/// The trailing parameters have defaults, so callers may omit them; an omitted CategoryId becomes
/// Guid.Empty.
/// </summary>
public record ProductDto(
    Guid Id,
    string Name,
    string Sku,
    Guid StockUnitId,
    string StockUnitAbbreviation,
    Guid RootUnitId,
    decimal StockUnitFactorToRoot,
    Guid? DefaultSupplierId,
    string? DefaultSupplierName,
    int? ShelfLifeDays,
    decimal? MinStock,
    bool IsActive,
    DateTime CreatedAt,
    decimal? UnitCost = null,
    bool IsCostEstimated = false,
    AlcoholCategory? AlcoholCategory = null,
    decimal? AlcoholPercent = null,
    Guid CategoryId = default,
    int SupplierItemCount = 0
);
