using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Identity;

/// <summary>One timed span inside a shift — a work or break period, open when EndedAt is null.</summary>
public record ShiftPeriodDto(Guid Id, ShiftPeriodType Type, DateTime StartedAt, DateTime? EndedAt);

/// <summary>
/// Read projection of a work shift: the employee's identity plus their timeline of work/break
/// periods. Datetimes are UTC.
/// </summary>
public record WorkShiftDto(
    Guid Id,
    Guid UserId,
    string UserName,
    DateTime StartedAt,
    DateTime? EndedAt,
    WorkShiftStatus Status,
    IReadOnlyList<ShiftPeriodDto> Periods);

/// <summary>Request to start a period (work or break) on one's own open shift.</summary>
public record StartPeriodRequest([Required] ShiftPeriodType Type);
