/*
 * Audience flags, bits 1–8; e.g. Actor|Roles is 5.
 */
namespace DraneTro.Contracts.Notifications;

[Flags]
public enum NotificationAudience
{
    None = 0,
    Actor = 1 << 0,
    Subject = 1 << 1,
    Roles = 1 << 2,
    Station = 1 << 3,
}
