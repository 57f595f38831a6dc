/*
 * Immutable record carrying one product category's flags, sort order and product count.
 */
using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Inventory;

/// <summary>
/// StandardKey is nullable; record equality compares all eight values.
/// </summary>
public record ProductCategoryDto(
    Guid Id,
    StandardProductCategory? StandardKey,
    string Name,
    bool IsActive,
    bool IsAgeRestricted,
    bool AllowedInRecipes,
    int SortOrder,
    int ProductCount
);
