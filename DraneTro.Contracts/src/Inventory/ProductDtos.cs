/*
 * Request records for creating and updating products, with the using bringing in AlcoholCategory.
 * Both require a name and a stock unit, while every other field is optional and left null when
 * omitted.
 */
using DraneTro.Contracts.Common;

namespace DraneTro.Contracts.Inventory;

public record CreateProductRequest(
    [System.ComponentModel.DataAnnotations.Required] string Name,
    [System.ComponentModel.DataAnnotations.Required] System.Guid StockUnitId,
    string? Sku = null,
    System.Guid? DefaultSupplierId = null,
    int? ShelfLifeDays = null,
    decimal? MinStock = null,
    AlcoholCategory? AlcoholCategory = null,
    decimal? AlcoholPercent = null,
    System.Guid? CategoryId = null);

/// <summary>
/// Unlike the create request, this also carries IsActive, which defaults to true when left out.
/// </summary>
public record UpdateProductRequest(
    [System.ComponentModel.DataAnnotations.Required] string Name,
    [System.ComponentModel.DataAnnotations.Required] System.Guid StockUnitId,
    string? Sku = null,
    System.Guid? DefaultSupplierId = null,
    int? ShelfLifeDays = null,
    decimal? MinStock = null,
    bool IsActive = true,
    AlcoholCategory? AlcoholCategory = null,
    decimal? AlcoholPercent = null,
    System.Guid? CategoryId = null);
