using System;
using System.Collections.Generic;

namespace DraneTro.Contracts.Inventory;

/// <summary>
/// One ingredient's consumption for the period. Quantity is in the product's own unit; cost is
/// the value of what was consumed, and of what was wasted.
/// </summary>
public record ProductCogsDto(
    Guid ProductId,
    string ProductName,
    string UnitAbbreviation,
    decimal ConsumedQuantity,
    decimal ConsumedCost,
    decimal WasteQuantity,
    decimal WasteCost);

/// <summary>
/// A menu item's (variant's) cost for the period: what selling it consumed. TimesSold is the
/// count; TotalCost is the summed cost of the recipe's ingredients across those sales.
/// </summary>
public record MenuItemCogsDto(
    Guid OfferItemId,
    Guid? VariantId,
    int TimesSold,
    decimal TotalCost);

/// <summary>
/// Cost-of-goods-sold over a period. Ingredient-level cost, grouped by product; plus the
/// per-menu-item roll-up. Cost only — no revenue, by design.
/// </summary>
public record CogsReportDto(
    DateTime From,
    DateTime To,
    decimal ConsumedCost,
    decimal WasteCost,
    decimal RefundedCost,
    IReadOnlyList<ProductCogsDto> Products,
    IReadOnlyList<MenuItemCogsDto> MenuItems);
