/*
 * Three statuses; the zero default value is Pending.
 */
namespace DraneTro.Contracts.Identity;

public enum TimeOffStatus
{
    Pending = 0,
    Approved = 1,
    Rejected = 2,
}
