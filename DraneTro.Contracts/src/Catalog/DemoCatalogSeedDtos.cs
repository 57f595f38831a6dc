/*
 * Immutable records that carry demo seed data, which maps string keys or names to catalog Guids,
 * plus the request bodies for creating and updating measurement units.
 */
using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Catalog;

public record DemoInventorySeedDto(
    List<DemoMenuKeyDto> Items,
    List<DemoVariantKeyDto> Variants,
    List<DemoModifierKeyDto> Modifiers,
    List<DemoMeasurementUnitDto> Units);

public record DemoMenuKeyDto(string Key, Guid OfferItemId);
public record DemoVariantKeyDto(string Key, Guid VariantId);
public record DemoModifierKeyDto(string Name, Guid ModifierId);
/// <summary>
/// Each unit carries its root unit's id and the factor relating it to that root.
/// </summary>
public record DemoMeasurementUnitDto(Guid Id, string Abbreviation, Guid RootUnitId, decimal FactorToRoot);

/// <summary>
/// If no base unit is given, the factor defaults to 1.
/// </summary>
public record CreateMeasurementUnitRequest(
    [Required] string Name,
    [Required] string Abbreviation,
    Guid? BaseUnitId = null,
    decimal FactorToBaseUnit = 1m
);

public record UpdateMeasurementUnitRequest(
    [Required] string Name,
    [Required] string Abbreviation,
    Guid? BaseUnitId = null,
    decimal FactorToBaseUnit = 1m
);
