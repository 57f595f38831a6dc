/*
 * Immutable record describing one child offer item; StationId may be null.
 */
namespace DraneTro.Contracts.Catalog;

public record OfferItemComponentDto(
    Guid ChildOfferItemId,
    string Name,
    int Quantity,
    decimal EffectivePrice,
    Guid? StationId,
    int PreparationTimeMinutes,
    int DisplayOrder);
