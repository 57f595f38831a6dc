/*
 * Immutable record for one entry of OfferItemOrderInfoDto.Leaves; TaxRate may be null.
 */
namespace DraneTro.Contracts.Catalog;

public record ComplexLeafInfoDto(
    Guid OfferItemId,
    string Name,
    int Quantity,
    int PreparationTimeMinutes,
    decimal Weight,
    decimal? TaxRate,
    IReadOnlyList<Guid> ModifierGroupIds);
