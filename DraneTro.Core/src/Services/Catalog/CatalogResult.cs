using DraneTro.Contracts.Catalog;

namespace DraneTro.Core.Services.Catalog;

/// <summary>Outcome of a catalog fetch: the categories with their items, or an error, plus measurement units.</summary>
public readonly record struct CatalogResult(
    List<CategoryWithItemsDto>? Categories,
    string? Error,
    List<MeasurementUnitDto>? Units = null);
