using System;

namespace DraneTro.Contracts.Inventory;

/// <summary>
/// Read-only view of a supplier article: a supplier's SKU for an existing canonical product.
/// </summary>
public record SupplierItemDto(
    Guid Id,
    Guid ProductId,
    Guid? SupplierId,
    string SupplierName,
    string? SupplierSku,
    string Name,
    Guid UnitId,
    string UnitAbbreviation,
    decimal? PackQuantity,
    string? PackLabel,
    decimal? LastUnitPrice,
    DateTime? LastReceivedAt,
    bool IsActive,
    int LotCount);
