/*
 * Channel flags 1–8, combinable; InApp|Push|Email|Sms equals 15.
 */
namespace DraneTro.Contracts.Notifications;

[Flags]
public enum NotificationChannel
{
    None = 0,
    InApp = 1 << 0,
    Push = 1 << 1,
    Email = 1 << 2,
    Sms = 1 << 3,
}
