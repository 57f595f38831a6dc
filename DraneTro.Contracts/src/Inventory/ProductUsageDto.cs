/*
 * Immutable record pairing one product's consumed and wasted quantities with their costs.
 */
namespace DraneTro.Contracts.Inventory;

public record ProductUsageDto(
    Guid ProductId,
    string ProductName,
    Guid CategoryId,
    string UnitAbbreviation,
    decimal ConsumedQuantity,
    decimal ConsumedCost,
    decimal WasteQuantity,
    decimal WasteCost);
