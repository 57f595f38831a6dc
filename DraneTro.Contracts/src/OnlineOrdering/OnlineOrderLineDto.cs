using DraneTro.Contracts.Order;

namespace DraneTro.Contracts.OnlineOrdering;

/// <summary>
/// Jedna položka online objednávky.
/// </summary>
/// <param name="ItemId">Master catalogue item.</param>
/// <param name="OfferItemId">Offer-specific item.</param>
/// <param name="VariantId">Per-size variant when the master <paramref name="ItemId"/> is a variant-bearing product; <see langword="null"/> otherwise.</param>
/// <param name="Name">Master-item name at order time.</param>
/// <param name="VariantName">Variant name at order time; <see langword="null"/> for a simple item.</param>
/// <param name="Quantity">Ordered quantity.</param>
/// <param name="UnitPrice">Per-unit price at order time.</param>
/// <param name="LineTotal">Line total.</param>
/// <param name="Status">Lifecycle of this online line itself.</param>
/// <param name="Modifiers">Names of the extras the customer picked on this line; empty while none.</param>
/// <param name="Notes">Free-text note the customer attached to this line; <see langword="null"/> while none.</param>
/// <param name="IsDeliveryFee">Priced as a delivery fee, not a real catalogue entry.</param>
/// <param name="RejectionNote">Why the kitchen rejected this single line, or <see langword="null"/> while none.</param>
/// <param name="RejectionAcknowledged">Whether the operator already saw a rejection of this line.</param>
/// <param name="IsAgeRestricted">The catalogue item is age-restricted (18+). Defaults to <see langword="false"/>.</param>
public record OnlineOrderLineDto(
    Guid ItemId,
    Guid OfferItemId,
    Guid? VariantId,
    string Name,
    string? VariantName,
    int Quantity,
    decimal UnitPrice,
    decimal LineTotal,
    OrderItemStatus Status,
    IReadOnlyList<string> Modifiers,
    string? Notes,
    bool IsDeliveryFee,
    string? RejectionNote = null,
    bool RejectionAcknowledged = false,
    bool IsAgeRestricted = false);
