using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Delivery;

/// <summary>
/// Manual override of one external product's POS link. At most one of
/// OfferItemId/VariantId/ModifierId is set (item, portion, or option); all three null means "unmapped".
/// </summary>
public record UpsertDeliveryMenuMappingRequest(
    [Required] string ExternalItemId,
    [Required] string ExternalName,
    Guid? OfferItemId,
    Guid? VariantId,
    Guid? ModifierId);
