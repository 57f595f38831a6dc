/*
 * Immutable request data for creating an order receipt, with optional discount, voucher and card
 * references.
 */
using System;
using System.Collections.Generic;

namespace DraneTro.Contracts.Order;

/// <summary>
/// Callers may omit the last two arguments; both then default to null.
/// </summary>
public record CreateReceiptRequest(
    Guid OrderId,
    decimal Amount,
    Guid? DiscountId,
    string VoucherCode,
    string Notes,
    Guid? DiscountCardId = null,
    IReadOnlyList<string> VoucherCodes = null
);
