/*
 * Holds one recognized menu item. Price, calories and measurement value may be null, and
 * SuggestedCategoryName defaults to null when omitted.
 */
namespace DraneTro.Contracts.Catalog;

public record RecognizedItemDto(
    string Name,
    string Description,
    decimal? Price,
    int? Calories,
    decimal? MeasurementValue,
    string MeasurementUnit,
    int SpicyLevel,
    bool IsVegan,
    string Allergens,
    string? SuggestedCategoryName = null);
