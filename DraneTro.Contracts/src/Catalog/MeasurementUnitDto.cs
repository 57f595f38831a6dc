/*
 * Describes a measurement unit and its conversion factors to its base and root units.
 */
namespace DraneTro.Contracts.Catalog;

public record MeasurementUnitDto(
    Guid Id,
    string Name,
    string Abbreviation,
    Guid? BaseUnitId,
    decimal FactorToBaseUnit,
    Guid RootUnitId,
    decimal FactorToRoot,
    bool IsSystem);
