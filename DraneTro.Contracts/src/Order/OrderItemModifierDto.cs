/*
 * Record for one modifier on an order line; both flags default to false when omitted.
 */
using System;

namespace DraneTro.Contracts.Order;

public record OrderItemModifierDto(
    Guid Id,
    Guid ModifierId,
    string Name,
    decimal PriceAdjustment,
    bool IsPercent = false,
    bool ExcludeFromKitchen = false);
