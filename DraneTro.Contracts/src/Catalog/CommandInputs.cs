/*
 * Immutable request records carry the data for updating an offer item, its list of components, its
 * status and its alcohol category.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using DraneTro.Contracts.Common;

namespace DraneTro.Contracts.Catalog;

/// <summary>
/// Parameters from CategoryId onward have defaults (null, false or 0), so callers may leave them
/// out. Only Name carries a Required validation attribute.
/// </summary>
public record UpdateOfferItemRequest(
    [Required] string Name,
    string? Description,
    decimal Price,
    int DisplayOrder,
    int PreparationTimeMinutes,
    Guid? StationId,
    string? ImageUrl,
    string? Allergens,
    int? Calories,
    Guid? CategoryId = null,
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
    AlcoholCategory? AlcoholCategory = null);

/// <summary>
/// Each entry refers to a child offer item by id, with a quantity and a display position.
/// </summary>
public record OfferItemComponentInput(
    Guid ChildOfferItemId,
    int Quantity,
    int DisplayOrder);

public record SetOfferItemStatusRequest(OfferItemStatus Status);

/// <summary>
/// AlcoholCategory is nullable, so this request may carry null.
/// </summary>
public record SetAlcoholCategoryRequest(AlcoholCategory? AlcoholCategory);
