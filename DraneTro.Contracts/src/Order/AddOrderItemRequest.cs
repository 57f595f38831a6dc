/*
 * Describes one line to add to an order: the offered item, its name, unit price, quantity, station
 * and chosen modifiers, plus optional variant, notes, tax, category, timing, course, position and
 * component details.
 */
using DraneTro.Contracts.Common;
using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Order;

/// <summary>
/// Parameters after Modifiers all have defaults, so callers may omit them: Attributes is zero,
/// IsModifierLine is false and the rest are null.
/// </summary>
public record AddOrderItemRequest(
    Guid OfferItemId,
    [Required]string Name,
    decimal UnitPrice,
    int Quantity,
    string Station,
    List<CreateOrderItemModifierRequest> Modifiers,
    Guid? VariantId = null,
    string? VariantName = null,
    string? Notes = null,
    OrderItemStatus? InitialStatus = null,
    Guid? TaxId = null,
    DateTime? ReadyByTime = null,
    string? CategoryName = null,
    bool IsModifierLine = false,
    Guid? CategoryId = null,
    Guid? SubcategoryId = null,
    long Attributes = 0,
    decimal? PercentRate = null,
    IReadOnlyList<OrderItemComponentSnapshot>? Components = null,
    AlcoholCategory? AlcoholCategory = null,
    int? Course = null,
    int? Position = null);
