/*
 * Carries one external delivery item's link to a POS offer item, variant or modifier, plus its
 * status and last sync result.
 */
namespace DraneTro.Contracts.Delivery;

public record DeliveryMenuMappingDto(
    Guid Id,
    Guid ConnectionId,
    string ExternalItemId,
    string ExternalName,
    Guid? OfferItemId,
    Guid? VariantId,
    Guid? ModifierId,
    DeliveryMappingStatus Status,
    DateTime? LastSyncedAt,
    string? LastError);
