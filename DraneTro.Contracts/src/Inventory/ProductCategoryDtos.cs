/*
 * Request records for creating and updating product categories, sharing the same four fields.
 */
namespace DraneTro.Contracts.Inventory;

public record CreateProductCategoryRequest(
    [System.ComponentModel.DataAnnotations.Required] string Name,
    bool IsActive = true,
    bool IsAgeRestricted = false,
    bool AllowedInRecipes = true);

/// <summary>
/// Defaults match the create request, but Name is not marked Required here.
/// </summary>
public record UpdateProductCategoryRequest(
    string Name,
    bool IsActive = true,
    bool IsAgeRestricted = false,
    bool AllowedInRecipes = true);
