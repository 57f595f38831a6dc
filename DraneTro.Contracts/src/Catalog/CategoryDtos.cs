/*
 * Immutable records that carry a category together with its subcategories and offer items, and the
 * image URL returned after an upload.
 */
using System;
using System.Collections.Generic;

namespace DraneTro.Contracts.Catalog
{
    /// <summary>
    /// Nested collections are exposed only as read-only lists.
    /// </summary>
    public record CategoryWithItemsDto(
        Guid Id,
        string Name,
        string? Description,
        int DisplayOrder,
        bool IsActive,
        string? ImageUrl,
        string? Color,
        long Attributes,
        DateTime CreatedAt,
        IReadOnlyList<SubcategoryDto> Subcategories,
        IReadOnlyList<OfferItemDto> Items
    );

    public record ImageUploadResponse(string ImageUrl);
}
