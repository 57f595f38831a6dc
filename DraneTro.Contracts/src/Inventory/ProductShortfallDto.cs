/*
 * Per-product shortage: required and available quantities, deficit, and optional unit
 * abbreviation.
 */
namespace DraneTro.Contracts.Inventory;

public record ProductShortfallDto(
    Guid ProductId,
    string ProductName,
    decimal Required,
    decimal Available,
    decimal Deficit,
    string? UnitAbbreviation);
