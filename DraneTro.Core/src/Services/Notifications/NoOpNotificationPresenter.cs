/*
 * Implements the notification presenter with empty methods, so presenting or withdrawing a
 * notification has no effect.
 */
using DraneTro.Contracts.Notifications;

namespace DraneTro.Core.Services.Notifications;

public sealed class NoOpNotificationPresenter : INotificationPresenter
{
    public void Present(NotificationDto notification) { }
    public void Withdraw(Guid notificationId) { }
}
