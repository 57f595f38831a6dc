/*
 * Immutable record holding one product's purchased quantity, spend, delivery count and unit-cost
 * range.
 */
namespace DraneTro.Contracts.Inventory;

public record ProductPurchaseDto(
    Guid ProductId,
    string ProductName,
    Guid CategoryId,
    string UnitAbbreviation,
    decimal Quantity,
    decimal Spend,
    int Deliveries,
    decimal MinUnitCost,
    decimal MaxUnitCost,
    decimal AvgUnitCost);
