/*
 * Input for booking one table on a date between two times.
 */
using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.TMS;

/// <summary>
/// Only CustomerName is marked Required; the prepayment and client fields default to off or null.
/// </summary>
public record CreateReservationRequest(
    Guid TableId,
    [Required] string CustomerName,
    string? Phone,
    string? Notes,
    DateOnly Date,
    TimeOnly TimeFrom,
    TimeOnly TimeTo,
    bool Prepayment = false,
    decimal? PrepaymentAmount = null,
    Guid? ClientId = null);
