/*
 * Data shapes for subcategories within a category: create names the parent category but no display
 * order, which only update sets; responses add id, active flag and creation time.
 */
using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Catalog;

/// <summary>
/// Color defaults to null, so callers may leave it out.
/// </summary>
public record CreateSubcategoryRequest(
    Guid CategoryId,
    [Required] string Name,
    string Description,
    string ImageUrl,
    string Color = null);

public record UpdateSubcategoryRequest(
    [Required] string Name,
    string Description,
    int DisplayOrder,
    string ImageUrl,
    string Color = null);

public record SubcategoryDto(
    Guid Id,
    Guid CategoryId,
    string Name,
    string Description,
    int DisplayOrder,
    bool IsActive,
    string ImageUrl,
    string Color,
    DateTime CreatedAt);
