/*
 * Immutable per-product record pairing shortage and surplus quantities and values with a stocktake
 * count.
 */
namespace DraneTro.Contracts.Inventory;

public record ProductVarianceDto(
    Guid ProductId,
    string ProductName,
    Guid CategoryId,
    string UnitAbbreviation,
    decimal ShortageQuantity,
    decimal ShortageValue,
    decimal SurplusQuantity,
    decimal SurplusValue,
    int Stocktakes);
