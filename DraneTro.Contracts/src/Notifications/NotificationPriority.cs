/*
 * Four priorities, 1–4, rising from Low to Critical.
 */
namespace DraneTro.Contracts.Notifications;

public enum NotificationPriority
{
    Low = 1,
    Default = 2,
    High = 3,
    Critical = 4,
}
