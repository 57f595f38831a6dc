/*
 * Defines an immutable positional record carrying one delivery order line: item identity,
 * quantity, prices, optional mapping flags, notes and options.
 */
namespace DraneTro.Contracts.Delivery;

/// <summary>
/// Parameters from OfferItemId on have defaults, so callers may omit them; record equality compares
/// each property, the Options list by reference.
/// </summary>
public record DeliveryOrderLineDto(
    Guid Id,
    string? ExternalItemId,
    string Name,
    int Quantity,
    decimal UnitPrice,
    decimal TotalPrice,
    Guid? OfferItemId = null,
    Guid? VariantId = null,
    decimal? PosUnitPrice = null,
    bool IsMapped = false,
    bool IsPriceMismatch = false,
    string? Notes = null,
    IReadOnlyList<DeliveryOrderLineOptionDto>? Options = null);
