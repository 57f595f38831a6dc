/*
 * Fields for creating a product; only the name is required, and the others default to null.
 */
using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Inventory;

public record NewProductFields(
    [Required] string Name,
    string? Sku = null,
    Guid? CategoryId = null,
    Guid? StockUnitId = null,
    int? ShelfLifeDays = null);
