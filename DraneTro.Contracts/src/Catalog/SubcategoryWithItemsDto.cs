using System.Collections.Generic;

namespace DraneTro.Contracts.Catalog;

/// <summary>
/// Subcategoria con las ofertas que contiene.
/// </summary>
public record SubcategoryWithItemsDto(
    Guid Id,
    Guid CategoryId,
    string Name,
    string? Description,
    int DisplayOrder,
    bool IsActive,
    string? ImageUrl,
    string? Color,
    DateTime CreatedAt,
    IReadOnlyList<OfferItemDto> Items);
