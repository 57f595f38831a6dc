/*
 * Input for updating a supplier: the create fields plus an IsActive flag.
 */
using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Inventory;

/// <summary>
/// Omitting IsActive sends true, so deactivating requires passing false explicitly.
/// </summary>
public record UpdateSupplierRequest(
    [Required] string Name,
    string? ContactName = null,
    string? Phone       = null,
    string? Email       = null,
    string? TaxId       = null,
    string? Address     = null,
    string? Notes       = null,
    bool IsActive       = true
);
