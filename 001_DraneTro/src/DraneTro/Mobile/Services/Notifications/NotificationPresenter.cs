using DraneTro.Contracts.Notifications;
using DraneTro.Core.Services.Notifications;

namespace DraneTro.Mobile.Services.Notifications;

/// <summary>
/// Default presenter. Deliberately does nothing.
/// </summary>
public sealed class NotificationPresenter : INotificationPresenter
{
    /// <summary>
    /// Notifications are accepted and discarded; withdrawing one is also a no-op.
    /// </summary>
    public void Present(NotificationDto notification) { }

    public void Withdraw(Guid notificationId) { }
}
