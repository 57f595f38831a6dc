/*
 * Two statuses; the zero default value is Scheduled.
 */
namespace DraneTro.Contracts.Identity;

public enum PlannedShiftStatus
{
    Scheduled = 0,
    Cancelled = 1,
}
