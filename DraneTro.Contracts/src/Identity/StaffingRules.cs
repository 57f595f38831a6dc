/*
 * Request payloads for creating, editing and switching staffing rules, which set a minimum staff
 * count for a role over chosen weekdays and a time window.
 */
using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Identity;

public record CreateStaffingRuleRequest(
    [Required] Guid RoleId,
    [Required] DayOfWeekMask Days,
    [Required] TimeOnly StartTime,
    [Required] TimeOnly EndTime,
    [Required] int MinStaff,
    bool IsEnabled = true);

/// <summary>
/// Carries no RoleId or IsEnabled, so an update leaves the rule's role unchanged, and the enabled
/// flag has its own request below.
/// </summary>
public record UpdateStaffingRuleRequest(
    [Required] DayOfWeekMask Days,
    [Required] TimeOnly StartTime,
    [Required] TimeOnly EndTime,
    [Required] int MinStaff);

public record SetStaffingRuleEnabledRequest(
    [Required] bool IsEnabled);
