/*
 * Immutable records carry client data at several levels of detail, from a full view with nested
 * phones, addresses and tags down to a lookup entry, plus a phone input.
 */
namespace DraneTro.Contracts.CRM;

using System.ComponentModel.DataAnnotations;

public record ClientDto(
    Guid Id, string FirstName, string LastName, string? Email, string? Notes, bool IsActive,
    IReadOnlyList<ClientPhoneDto> Phones, IReadOnlyList<ClientAddressDto> Addresses,
    IReadOnlyList<ClientTagDto> Tags, DateTime CreatedAt, DateTime? UpdatedAt,
    string? CompanyName = null, string? TaxId = null,
    bool? SendInvoiceCopies = null, string? InvoiceEmail = null);

public record ClientListItemDto(
    Guid Id, string FirstName, string LastName, string? PrimaryPhone, string? Email,
    IReadOnlyList<ClientTagDto> Tags, bool IsActive, DateTime CreatedAt,
    string? CompanyName = null, string? TaxId = null);

public record ClientLookupDto(Guid Id, string DisplayName, string? Phone);

/// <summary>
/// Required only marks Number for DataAnnotations validation; the record constructor itself does
/// not reject null.
/// </summary>
public record ClientPhoneRequest([Required] string Number, string? Description = null,
    bool IsPrimary = false);
