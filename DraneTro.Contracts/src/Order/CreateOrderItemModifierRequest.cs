/*
 * Immutable request record for one order item modifier; data-annotation validation requires Name,
 * and both flags default to false.
 */
using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Order;

public record CreateOrderItemModifierRequest(
    Guid ModifierId,
    [Required] string Name,
    decimal PriceAdjustment,
    bool IsPercent = false,
    bool ExcludeFromKitchen = false);
