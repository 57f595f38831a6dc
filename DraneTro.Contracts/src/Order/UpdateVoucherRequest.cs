/*
 * Carries the fields for updating a voucher; the data annotations require Code and Name, while the
 * scope, start, position-limit and online fields are optional.
 */
using System.ComponentModel.DataAnnotations;
using DraneTro.Contracts.Common;

namespace DraneTro.Contracts.Order;

/// <summary>
/// The last five parameters default to null, so a caller may leave them out when constructing the
/// request.
/// </summary>
public record UpdateVoucherRequest(
    [Required] string Code,
    [Required] string Name,
    string? Description,
    VoucherType Type,
    decimal Value,
    Guid? OfferItemId,
    string? OfferItemName,
    bool IsActive,
    int? MaxUses,
    DateTime? ExpiresAt,
    Guid? CategoryId = null,
    Guid? SubcategoryId = null,
    DateTime? StartsAt = null,
    int? MaxPositionsPerCheck = null,
    bool? UsableOnline = null
);
