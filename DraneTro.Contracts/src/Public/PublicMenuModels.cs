/*
 * Record shapes for a public menu: categories that each carry their own items, plus a separate
 * list of items that belong to no category.
 */
using System;
using System.Collections.Generic;

namespace DraneTro.Contracts.Public;

public record PublicMenuDto(
    List<PublicMenuCategoryDto> Categories,
    List<PublicMenuItemDto> UncategorizedItems);

public record PublicMenuCategoryDto(
    Guid Id,
    string Name,
    string? Description,
    string? ImageUrl,
    int DisplayOrder,
    string? Color,
    List<PublicMenuItemDto> Items);
