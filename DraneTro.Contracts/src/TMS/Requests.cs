/*
 * Immutable records for reservation updates, floor capacity and table unavailability; only
 * CustomerName is validated through a DataAnnotations attribute.
 */
using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.TMS;

/// <summary>
/// Omitted optional arguments default to no prepayment, Confirmed status and null completions and
/// client.
/// </summary>
public record UpdateReservationRequest(
    [Required] string CustomerName,
    string? Phone,
    string? Notes,
    TimeOnly TimeFrom,
    TimeOnly TimeTo,
    bool Prepayment = false,
    decimal? PrepaymentAmount = null,
    ReservationStatus Status = ReservationStatus.Confirmed,
    IReadOnlyList<ReservationItemCompletionDto>? ItemCompletions = null,
    Guid? ClientId = null);

public record ReservationItemCompletionDto(
    int OrderNumber,
    string ItemName,
    DateTime DeliveredAt);

public record FloorCapacityDto(int Tables, int Seats);

public record TableUnavailabilityDto(
    Guid Id,
    Guid TableId,
    UnavailabilityMode Mode,
    DateOnly? DateFrom,
    DateOnly? DateTo,
    TimeOnly? TimeFrom,
    TimeOnly? TimeTo,
    DateTime CreatedAt);

/// <summary>
/// Only Mode is required; every date and time bound defaults to null.
/// </summary>
public record SetTableUnavailabilityRequest(
    UnavailabilityMode Mode,
    DateOnly? DateFrom = null,
    DateOnly? DateTo = null,
    TimeOnly? TimeFrom = null,
    TimeOnly? TimeTo = null);
