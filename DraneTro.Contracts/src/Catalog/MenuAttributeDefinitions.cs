/*
 * Publishes API descriptors for menu item attribute flags. Each definition pairs a
 * MenuItemAttributes flag with a snake_case key, a display name and a description. Two long
 * constants mark which flags admins may toggle and which start enabled on a new item. They are
 * held as raw bitmask numbers, not built from the enum members, so they must be updated by hand
 * when flag values change.
 */
using System.Collections.Generic;

namespace DraneTro.Contracts.Catalog;

/// <summary>
/// One restriction/attribute exposed by the API.
/// </summary>
public sealed record MenuAttributeDefinition(
    MenuItemAttributes Flag,
    string Key,
    string Name,
    string Description);

/// <summary>
/// API-level descriptors for <see cref="MenuItemAttributes"/>.
/// </summary>
public static class MenuAttributeDefinitions
{
    // Flags that admins may toggle on/off on a menu item.
    public const long Configurable = 232L;

    // Flags enabled by default on a brand-new menu item.
    public const long DefaultEnabled = 1535L;

    /// <summary>
    /// Holds eleven definitions in a fixed order, built once when the class is first initialized.
    /// It is exposed as IReadOnlyList, which offers no add or remove. Nothing here derives entries
    /// from the enum, so a new flag is exposed only after its own entry is added with a key that
    /// does not repeat an existing one.
    /// </summary>
    public static readonly IReadOnlyList<MenuAttributeDefinition> All =
    [
        new(MenuItemAttributes.ManualPrice, "manual_price",
            "Manual price in order",
            "Cashier enters the price when adding this item to an order (open-price item)."),
        new(MenuItemAttributes.BackOfficeOnly, "back_office_only",
            "Back-office only",
            "Hidden from ordering. Exists only inside the system for internal use."),
        new(MenuItemAttributes.BreakfastMenu, "breakfast_menu",
            "Breakfast menu",
            "Item is part of the breakfast menu."),
        new(MenuItemAttributes.LunchMenu, "lunch_menu",
            "Lunch menu",
            "Item is part of the lunch menu."),
        new(MenuItemAttributes.Favorite, "favorite",
            "Favorite",
            "Quick-access favorite item."),
        new(MenuItemAttributes.Vegan, "vegan",
            "Vegan",
            "Item is vegan."),
        new(MenuItemAttributes.Available, "available",
            "Available",
            "Item is available for ordering."),
        new(MenuItemAttributes.AgeRestricted, "age_restricted",
            "Age-restricted",
            "Requires age verification at the point of sale (e.g. alcohol)."),
        new(MenuItemAttributes.NonDiscountable, "non_discountable",
            "Non-discountable",
            "Discounts and promotions cannot be applied to this item."),
        new(MenuItemAttributes.ComponentOnly, "component_only",
            "Only in complex",
            "Sold only as part of a complex item; hidden from standalone ordering."),
        new(MenuItemAttributes.Complex, "complex",
            "Complex item",
            "Composed of other catalog items; price and restrictions roll up from its components."),
    ];
}
