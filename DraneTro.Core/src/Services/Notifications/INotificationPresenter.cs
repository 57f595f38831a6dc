using DraneTro.Contracts.Notifications;

namespace DraneTro.Core.Services.Notifications;

/// <summary>
/// Shows and withdraws system notifications on the device.
/// </summary>
public interface INotificationPresenter
{
    void Present(NotificationDto notification);
    void Withdraw(Guid notificationId);
}
