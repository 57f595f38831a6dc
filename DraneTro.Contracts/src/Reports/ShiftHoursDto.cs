/*
 * Immutable per-user report row that pairs a shift count and NotClosedCount with hour totals held
 * as doubles.
 */
namespace DraneTro.Contracts.Reports;

public record ShiftHoursDto(
    Guid UserId,
    string FullName,
    string StaffId,
    string RoleName,
    int ShiftCount,
    double TotalHours,
    double NetHours,
    double BreakHours,
    double SmokeHours,
    double UnpaidHours,
    double OvertimeHours,
    int NotClosedCount);
