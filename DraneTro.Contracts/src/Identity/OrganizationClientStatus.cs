/*
 * Six statuses, 0–5; the zero default value is New.
 */
namespace DraneTro.Contracts.Identity;

public enum OrganizationClientStatus
{
    New = 0,
    Demo = 1,
    Requested = 2,
    Pending = 3,
    Expired = 4,
    Blocked = 5,
}
