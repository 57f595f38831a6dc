/*
 * Input for creating a supplier; only Name is marked [Required].
 */
using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Inventory;

/// <summary>
/// Every optional field defaults to null when omitted.
/// </summary>
public record CreateSupplierRequest(
    [Required] string Name,
    string? ContactName = null,
    string? Phone       = null,
    string? Email       = null,
    string? TaxId       = null,
    string? Address     = null,
    string? Notes       = null
);
