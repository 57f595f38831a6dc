/*
 * Immutable modifier contracts: an update request with only editable fields, and a read shape
 * adding identity, ownership, resolved tax, linked offer items and allergens.
 */
using DraneTro.Contracts.Common;
using System.Text.Json.Serialization;

namespace DraneTro.Contracts.Catalog;

/// <summary>
/// Only Name, Price, Type and IsDefault must be passed; other parameters default to false, null or
/// zero.
/// </summary>
public record UpdateModifierRequest(string Name, decimal Price, ModifierType Type, bool IsDefault, bool IsPercent = false, bool IsInternalUsage = false, Guid? TaxId = null, int DisplayOrder = 0, Guid? MeasurementUnitId = null, decimal? MeasurementValue = null, bool ExcludeFromKitchen = false, bool IsDiscountable = false, AlcoholCategory? AlcoholCategory = null);
/// <summary>
/// IsStockAvailable defaults to true, unlike the other optional flags.
/// </summary>
public record ModifierDto(Guid Id, Guid OrganizationId, Guid? GroupId, string Name, decimal Price, Guid? TaxId, TaxDto? Tax, ModifierType Type, bool IsDefault, bool IsPercent, bool IsInternalUsage, int DisplayOrder, Guid? MeasurementUnitId, decimal? MeasurementValue, IReadOnlyList<Guid> OfferItemIds, IReadOnlyList<AllergenDto> Allergens, bool ExcludeFromKitchen = false, bool IsDiscountable = false, bool IsStockAvailable = true, AlcoholCategory? AlcoholCategory = null);
