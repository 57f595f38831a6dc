/*
 * Variant with price and display order; measurement value, abbreviation and name may be null.
 */
namespace DraneTro.Contracts.Public;

public record PublicMenuVariantDto(Guid Id, string Name, decimal Price, int DisplayOrder, decimal? MeasurementValue, string? MeasurementUnitAbbr, string? MeasurementUnitName);
