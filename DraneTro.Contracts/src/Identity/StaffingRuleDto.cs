/*
 * Staffing rule for a role: days mask, time window, minimum staff, and enabled flag.
 */
namespace DraneTro.Contracts.Identity;

public record StaffingRuleDto(
    Guid Id,
    Guid RoleId,
    string RoleName,
    DayOfWeekMask Days,
    TimeOnly StartTime,
    TimeOnly EndTime,
    int MinStaff,
    bool IsEnabled,
    DateTime CreatedAt);
