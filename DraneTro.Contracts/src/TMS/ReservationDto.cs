/*
 * A reservation as returned to callers, with table and floor plan names carried next to their ids.
 */
namespace DraneTro.Contracts.TMS;

/// <summary>
/// Status defaults to Confirmed; CancelledBy, SeatedAt and the client fields stay null unless they
/// are set.
/// </summary>
public record ReservationDto(
    Guid Id,
    Guid TableId,
    string TableName,
    Guid FloorPlanId,
    string FloorPlanName,
    string CustomerName,
    string? Phone,
    string? Notes,
    DateOnly Date,
    TimeOnly TimeFrom,
    TimeOnly TimeTo,
    DateTime CreatedAt,
    bool Prepayment = false,
    decimal? PrepaymentAmount = null,
    ReservationStatus Status = ReservationStatus.Confirmed, 
    string? CancelledBy = null,
    DateTime? SeatedAt = null,
    Guid? ClientId = null, 
    string? ClientName = null);
