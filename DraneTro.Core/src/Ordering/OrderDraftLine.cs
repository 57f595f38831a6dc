/*
 * Describes one line of an order draft as an immutable record holding prices, quantity, tax,
 * variant, flags and optional modifiers.
 */
namespace DraneTro.Core.Ordering;

/// <summary>
/// Record equality compares Modifiers through the list's own Equals, so separate lists with equal
/// contents usually make two lines unequal.
/// </summary>
public sealed record OrderDraftLine(
    Guid LineId,
    Guid ItemId,
    string Name,
    decimal BasePrice,
    decimal UnitPrice,
    int Quantity,
    decimal? TaxRate,
    Guid? TaxId,
    Guid? VariantId,
    string? VariantName,
    bool IsModifierLine,
    bool IsPercent,
    bool IsDiscountable,
    bool ExcludeFromKitchen,
    bool IsPostponed,
    string? Note,
    string? CategoryName,
    Guid? CategoryId,
    Guid? SubcategoryId,
    long Attributes,
    IReadOnlyList<OrderDraftModifier>? Modifiers);
