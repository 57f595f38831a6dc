/*
 * Request records for adding a modifier to a group and for giving a group a new display order.
 */
using System.ComponentModel.DataAnnotations;
using DraneTro.Contracts.Common;

namespace DraneTro.Contracts.Catalog;

/// <summary>
/// Only Name carries a Required check, and every optional parameter defaults to null, zero or
/// false.
/// </summary>
public record AddGroupModifierRequest(
    [Required] string Name,
    decimal Price,
    ModifierType Type,
    Guid? TaxId = null,
    int DisplayOrder = 0,
    bool IsDefault = false,
    bool IsPercent = false,
    bool IsInternalUsage = false,
    Guid? MeasurementUnitId = null,
    decimal? MeasurementValue = null,
    bool ExcludeFromKitchen = false,
    AlcoholCategory? AlcoholCategory = null);

public record ReorderModifierGroupRequest(Guid GroupId, int DisplayOrder);
