/*
 * Defines the public shape of a menu item: price, dietary flags, optional measurement and
 * subcategory details, and lists of allergens, variants, modifier groups and modifiers. An item
 * may also list components, each with a child item id, quantity and name.
 */
using System;
using System.Collections.Generic;
using DraneTro.Contracts.Catalog;

namespace DraneTro.Contracts.Public
{
    /// <summary>
    /// The trailing parameters have defaults, so callers may omit them: the item is then available
    /// now, not age restricted, and has no components or notes.
    /// </summary>
    public record PublicMenuItemDto(
        Guid Id,
        string Name,
        string Description,
        decimal Price,
        string ImageUrl,
        bool IsAvailable,
        bool IsFavorite,
        bool IsVegan,
        int SpicyLevel,
        int? Calories,
        decimal? MeasurementValue,
        string? MeasurementUnitAbbr,
        string? MeasurementUnitName,
        Guid? SubcategoryId,
        string? SubcategoryName,
        string? SubcategoryDescription,
        string? SubcategoryColor,
        string? SubcategoryImageUrl,
        List<AllergenDto> AllergenTags,
        List<PublicMenuVariantDto> Variants,
        List<PublicMenuModifierGroupDto> ModifierGroups,
        List<PublicMenuModifierDto> Modifiers,
        bool IsAvailableNow = true,
        string? AvailableFromNote = null,
        bool IsAgeRestricted = false,
        IReadOnlyList<PublicMenuComponentDto>? Components = null,
        string? UnavailableComponentsNote = null
    );
    /// <summary>Sichtbarer Einzelposten eines Offer-Kits.</summary>
    public record PublicMenuComponentDto(Guid ChildOfferItemId, int Quantity, string Name);
}
