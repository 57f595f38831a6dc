/*
 * Supplier data record that adds Id, IsActive and CreatedAt to the request fields.
 */
namespace DraneTro.Contracts.Inventory;

/// <summary>
/// Unlike the request records, no parameter has a default.
/// </summary>
public record SupplierDto(
    Guid Id,
    string Name,
    string? ContactName,
    string? Phone,
    string? Email,
    string? TaxId,
    string? Address,
    string? Notes,
    bool IsActive,
    DateTime CreatedAt
);
