/*
 * Immutable per-user report row of session count, total hours and average hours per session.
 */
namespace DraneTro.Contracts.Reports;

public record StaffHoursDto(
    Guid UserId,
    string FullName,
    string StaffId,
    string RoleName,
    int SessionCount,
    double TotalHours,
    double AvgSessionHours);
