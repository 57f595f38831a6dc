/*
 * Order-time catalog data for one offer item; omitted PreparationTimeMinutes defaults to 0 and
 * Leaves to null.
 */
namespace DraneTro.Contracts.Catalog;

public record OfferItemOrderInfoDto(
    Guid OfferItemId,
    string Station,
    Guid? TaxId,
    decimal? TaxRate,
    Guid? CategoryId,
    string? CategoryName,
    Guid? SubcategoryId,
    long Attributes,
    bool IsComplex,
    int PreparationTimeMinutes = 0,
    IReadOnlyList<ComplexLeafInfoDto>? Leaves = null);
