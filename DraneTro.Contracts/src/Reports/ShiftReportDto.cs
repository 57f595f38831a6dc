/*
 * Immutable per-shift report row: EndedAt and DurationMinutes are nullable, while break, smoke and
 * unpaid minutes are non-nullable ints.
 */
namespace DraneTro.Contracts.Reports;

public record ShiftReportDto(
    Guid ShiftId,
    Guid UserId,
    string FullName,
    string StaffId,
    DateTime StartedAt,
    DateTime? EndedAt,
    int? DurationMinutes,
    int BreakMinutes,
    int SmokeMinutes,
    int UnpaidMinutes,
    string Status);
