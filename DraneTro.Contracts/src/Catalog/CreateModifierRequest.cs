/*
 * Carries what a client sends to create a modifier; only name, price, type and default flag are
 * required, and every other field has a default.
 */
using DraneTro.Contracts.Common;

namespace DraneTro.Contracts.Catalog;

public record CreateModifierRequest(
    string Name,
    decimal Price,
    ModifierType Type,
    bool IsDefault,
    bool IsPercent = false,
    bool IsInternalUsage = false,
    Guid? TaxId = null,
    Guid? MeasurementUnitId = null,
    decimal? MeasurementValue = null,
    bool ExcludeFromKitchen = false,
    bool IsDiscountable = false,
    AlcoholCategory? AlcoholCategory = null
);
