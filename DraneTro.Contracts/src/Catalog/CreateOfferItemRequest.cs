using System.ComponentModel.DataAnnotations;
using DraneTro.Contracts.Common;

namespace DraneTro.Contracts.Catalog;

/// <summary>
/// Request to add a new item to an existing offer.
/// </summary>
public record CreateOfferItemRequest(
    Guid? CategoryId,
    [Required] string Name,
    string Description,
    decimal Price,
    int DisplayOrder,
    int PreparationTimeMinutes,
    Guid? StationId,
    string ImageUrl,
    string Allergens,
    int? Calories,
    Guid? SubcategoryId = null,
    Guid? MeasurementUnitId = null,
    decimal? MeasurementValue = null,
    Guid? TaxId = null,
    bool IsFavorite = false,
    bool IsVegan = false,
    int SpicyLevel = 0,
    bool IsComplex = false,
    bool IsComponentOnly = false,
    ComplexConfigDto? ComplexConfig = null,
    IReadOnlyList<OfferItemComponentInput>? Components = null,
    AlcoholCategory? AlcoholCategory = null
);
