/*
 * Ties the session to server notifications and push registration. StartAsync asks for notification
 * permission, hooks the hub and token-refresh events once, connects the hub and registers the
 * device token. StopAsync unhooks the events, disconnects, unregisters the token on the server and
 * deletes it locally. Both run under one semaphore, so a start and a stop never interleave. Hub
 * events go straight to the presenter, and a refreshed token is re-registered in the background.
 */
using DraneTro.Api.Services;
using DraneTro.Core;
using DraneTro.Core.Services.Notifications;
using DraneTro.Contracts.Notifications;
using DraneTro.Lib.Extensions;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using Microsoft.Extensions.DependencyInjection;
using ContractsPlatform = DraneTro.Contracts.Identity.DevicePlatform;

namespace DraneTro.Mobile.Services.Notifications;

public sealed class NotificationSession : INotificationSession
{
    private readonly NotificationHubService _hub;
    private readonly INotificationPresenter _presenter;
    private readonly IPushRegistrar _registrar;
    private readonly SemaphoreSlim _gate = new(1, 1);
    /// <summary>
    /// Guards against a second event subscription when StartAsync runs again without a StopAsync in
    /// between. Repeat starts still reconnect and re-register.
    /// </summary>
    private bool _subscribed;

    public NotificationSession(
        NotificationHubService hub, INotificationPresenter presenter, IPushRegistrar registrar)
    {
        _hub = hub;
        _presenter = presenter;
        _registrar = registrar;
    }

    public async Task StartAsync()
    {
        await _gate.WaitAsync();
        try
        {
            // Ask for the notification permission up front.
            await RequestNotificationPermissionAsync();

            if (!_subscribed)
            {
                _hub.NotificationReceived += OnReceived;
                _hub.NotificationRemoved += OnRemoved;
                _registrar.TokenRefreshed += OnTokenRefreshed;
                _subscribed = true;
            }

            // The hub connects before registering. A push failure cannot fail the start because
            // registration swallows its own errors.
            await _hub.EnsureConnectedAsync();
            await RegisterForPushAsync();
        }
        finally { _gate.Release(); }
    }

    public async Task StopAsync()
    {
        await _gate.WaitAsync();
        try
        {
            if (_subscribed)
            {
                _hub.NotificationReceived -= OnReceived;
                _hub.NotificationRemoved -= OnRemoved;
                _registrar.TokenRefreshed -= OnTokenRefreshed;
                _subscribed = false;
            }
            // Disconnect and unregister still run when the events were never hooked.
            await _hub.DisconnectAsync();
            await UnregisterFromPushAsync();
        }
        finally { _gate.Release(); }
    }

    // --- Push registration ------------------------------------------------

    /// <summary>
    /// Fetches the current device token and registers it with the server.
    /// Does nothing when push isn't available.
    /// </summary>
    private async Task RegisterForPushAsync()
    {
        if (!_registrar.IsAvailable) return;

        try
        {
            string? token = await _registrar.GetTokenAsync();
            // Without a usable token there is nothing to register.
            if (string.IsNullOrWhiteSpace(token)) return;

            await SendRegistrationAsync(token);
        }
        catch
        {
            // Push is best-effort — never block sign-in over a push error.
        }
    }

    private async Task UnregisterFromPushAsync()
    {
        if (!_registrar.IsAvailable) return;
        try
        {
            string? token = await _registrar.GetTokenAsync();
            if (!string.IsNullOrWhiteSpace(token))
            {
                // Resolves PushService with its own scope, which is disposed once unregistration
                // finishes.
                var (push, scope) = DependencyResolver.GetServiceWithScope<PushService>();
                using (scope) await push.UnregisterAsync(token);
            }
            // The local token is deleted even when there was none to unregister on the server.
            await _registrar.DeleteTokenAsync();
        }
        catch { /* best-effort */ }
    }

    /// <summary>
    /// Runs on the thread pool without being awaited, so the event raiser is not held up; errors
    /// are dropped.
    /// </summary>
    private void OnTokenRefreshed(string token) =>
        Task.Run(async () =>
        {
            try { await SendRegistrationAsync(token); }
            catch { /* best-effort */ }
        }).Forget();

    private static async Task SendRegistrationAsync(string token)
    {
        // Each registration gets a fresh scope that is disposed when the call completes.
        var (push, scope) = DependencyResolver.GetServiceWithScope<PushService>();
        using var _ = scope;
        await push.RegisterAsync(token, CurrentPlatform(), null, AppInfo.VersionString, null);
    }

    private static ContractsPlatform CurrentPlatform()
    {
        var p = DeviceInfo.Current.Platform;
        if (p == DevicePlatform.Android) return ContractsPlatform.Android;
        if (p == DevicePlatform.iOS) return ContractsPlatform.iOS;
        if (p == DevicePlatform.WinUI) return ContractsPlatform.Windows;
        if (p == DevicePlatform.macOS) return ContractsPlatform.Mac;
        return ContractsPlatform.Android;
    }

    // --- Server-sent events ----------------------------------------------

    private void OnReceived(NotificationDto notification) => _presenter.Present(notification);

    private void OnRemoved(Guid notificationId) => _presenter.Withdraw(notificationId);

    private static async Task RequestNotificationPermissionAsync()
    {
        try
        {
            // Runs on the main thread because the request can show a system prompt. Any failure is
            // swallowed so StartAsync carries on.
            await MainThread.InvokeOnMainThreadAsync(async () =>
            {
                var status = await Permissions.CheckStatusAsync<Permissions.PostNotifications>();
                // Only asks when permission is not already granted. The outcome is not checked, so
                // start proceeds whether or not the user allows notifications.
                if (status != PermissionStatus.Granted)
                    await Permissions.RequestAsync<Permissions.PostNotifications>();
            });
        }
        catch { /* not critical */ }
    }
}
