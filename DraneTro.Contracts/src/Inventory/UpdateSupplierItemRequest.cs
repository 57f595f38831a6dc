using System;
using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Inventory;

/// <summary>
/// Edits a supplier article's descriptive fields. The product it belongs to cannot be changed
/// here — use move/split for that.
/// </summary>
public record UpdateSupplierItemRequest(
    [Required] string Name,
    string? SupplierSku,
    Guid? SupplierId,
    [Required] Guid UnitId,
    decimal? PackQuantity = null,
    string? PackLabel = null,
    bool IsActive = true);

/// <summary>Re-points a supplier article to an existing canonical product.</summary>
public record MoveSupplierItemRequest([Required] Guid ProductId);

/// <summary>
/// Splits a supplier article off into a new product, with optional name, SKU and category overrides.
/// </summary>
public record SplitSupplierItemRequest(string? Name = null, string? Sku = null, Guid? CategoryId = null);
