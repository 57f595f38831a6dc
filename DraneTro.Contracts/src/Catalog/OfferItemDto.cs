/*
 * Holds one catalog offer item as an immutable positional record, bundling its price, tax, dietary
 * flags, status, and its modifier, variant, allergen and component lists into one value.
 */
using DraneTro.Contracts.Common;

namespace DraneTro.Contracts.Catalog;

/// <summary>
/// The last seven parameters have defaults, so callers may omit them: the item is then treated as
/// available now and in stock, with no components, complex config, effective price, note or alcohol
/// category. Record equality compares the list members by reference, so two copies holding separate
/// but equal lists are unequal.
/// </summary>
public record OfferItemDto(
    Guid Id,
    Guid? CategoryId,
    Guid? SubcategoryId,
    Guid? MeasurementUnitId,
    decimal? MeasurementValue,
    string Name,
    string Description,
    decimal Price,
    Guid? TaxId,
    TaxDto? Tax,
    string ImageUrl,
    bool IsAvailable,
    bool IsFavorite,
    bool IsVegan,
    int SpicyLevel,
    OfferItemStatus Status,
    int DisplayOrder,
    int PreparationTimeMinutes,
    Guid? StationId,
    string? Allergens,
    int? Calories,
    long Attributes,
    DateTime CreatedAt,
    IReadOnlyList<ModifierDto> Modifiers,
    IReadOnlyList<OfferItemVariantDto> Variants,
    IReadOnlyList<ModifierGroupDto> ModifierGroups,
    IReadOnlyList<AllergenDto> AllergenTags,
    IReadOnlyList<OfferItemComponentDto>? Components = null,
    ComplexConfigDto? ComplexConfig = null,
    decimal? EffectivePrice = null,
    bool IsComplexAvailableNow = true,
    string? UnavailableComponentsNote = null,
    bool IsStockAvailable = true,
    AlcoholCategory? AlcoholCategory = null
);
