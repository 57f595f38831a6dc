// MD-0027 E1 Fase A2 — request-input voor het pickup-slot grid.
// Front-end stuurt de line-shape (OfferItemId + qty), zodat
// de server isLocked() + slot-availability + per-slot count (incl. de
// SlotWeight-multiplier) kan baseren op de werkelijke mix.

using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.OnlineOrdering;

/// <summary>
/// Lines is required and capped at 50 entries; each line's quantity must be 1 to 99. Street and
/// HouseNumber default to null, so callers may omit them.
/// </summary>
public record PublicSlotsRequest(
    OnlineFulfillment Fulfillment,
    [MaxLength(16)] string? PostalCode,
    [MaxLength(100)] string? City,
    [Required, MaxLength(50)] IReadOnlyList<PublicSlotsLine> Lines,
    [MaxLength(200)] string? Street = null,
    [MaxLength(20)] string? HouseNumber = null);

/// <summary>
/// One basket line per offer item, with the quantity ordered.
/// </summary>
public record PublicSlotsLine(
    Guid OfferItemId,
    [Range(1, 99)] int Quantity);
