using DraneTro.Contracts.Notifications;
using DraneTro.Core.Services.Localization;
using DraneTro.Core.Services.Notifications;
using DraneTro.Lib.Services;

namespace DraneTro.Mobile.Services.Notifications;

/// <summary>
/// Default presenter: each notification from the server's hub shows as a toast, in the words
/// NotificationText gives it.
/// </summary>
public sealed class NotificationPresenter(IToastService toasts, ILocalizationService localization) : INotificationPresenter
{
    public void Present(NotificationDto notification) =>
        toasts.ShowWarning(NotificationText.Body(notification, key => localization[key]));

    /// <summary>
    /// A toast dismisses itself, so withdrawing a notification is a no-op.
    /// </summary>
    public void Withdraw(Guid notificationId) { }
}
