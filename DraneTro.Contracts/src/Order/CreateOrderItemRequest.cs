using System.ComponentModel.DataAnnotations;
using DraneTro.Contracts.Common;

namespace DraneTro.Contracts.Order;

/// <summary>
/// Only Name carries a validation attribute, so an empty Modifiers list, a zero or negative
/// Quantity, or an optional value left null passes DataAnnotations validation unchanged. Optional
/// members default to null, zero or false, so callers can leave them out.
/// </summary>
public record CreateOrderItemRequest(
    Guid OfferItemId,
    [Required] string Name,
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
    // Denormalized behavior bits captured from the catalog item at order time.
    // Zero means "no behavior bits".
    long Attributes = 0,
    decimal? PercentRate = null,
    // Snapshot of the components that make up the line's monetary impact.
    // Null for a regular menu item.
    IReadOnlyList<OrderItemComponentSnapshot>? Components = null,
    AlcoholCategory? AlcoholCategory = null,
    int? Course = null,
    int? Position = null);
