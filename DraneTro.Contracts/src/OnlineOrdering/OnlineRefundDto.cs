/*
 * Positional record holding an online refund's amount, status, optional reason and error, and
 * timestamps; RequestedAt defaults to null when omitted.
 */
using System;

namespace DraneTro.Contracts.OnlineOrdering;

public record OnlineRefundDto(
    Guid Id,
    decimal Amount,
    OnlineRefundStatus Status,
    string? Reason,
    string? Error,
    DateTime CreatedAt,
    DateTime? RequestedAt = null);
