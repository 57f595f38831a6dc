/*
 * Locks the app when it returns to the foreground after having been stopped, but only if the
 * device setting asks for locking on background, a user is signed in and that user has a PIN.
 * Attach must be called with the window so the stop and resume events reach the guard. The flag
 * set on stop is what allows the next resume to act.
 */
using DraneTro.Core.Services.Auth;
using DraneTro.Core.Services.Profile;
using DraneTro.Core.Services.Settings;
using DraneTro.Mobile.Services.Auth;
using DraneTro.Lib.Extensions;

namespace DraneTro.Mobile.Services.Auth;

public sealed class AppLockGuard
{
    private readonly IDeviceSettingsService _deviceSettings;
    private readonly IProfileService _profileService;
    private readonly IAuthenticationService _authenticationService;

    private bool _wasBackgrounded;

    public AppLockGuard(
        IDeviceSettingsService deviceSettings,
        IProfileService profileService,
        IAuthenticationService authenticationService)
    {
        _deviceSettings = deviceSettings;
        _profileService = profileService;
        _authenticationService = authenticationService;
    }

    public void Attach(Window window)
    {
        window.Stopped += OnStopped;
        window.Resumed += OnResumed;
    }

    private void OnStopped(object? sender, EventArgs e)
    {
        _wasBackgrounded = true;
    }

    private void OnResumed(object? sender, EventArgs e)
    {
        // A resume with no stop since the last handled resume does nothing.
        if (!_wasBackgrounded)
        {
            return;
        }

        _wasBackgrounded = false;

        if (!_deviceSettings.LockOnBackground || !_profileService.IsLoggedIn)
        {
            return;
        }

        if (_profileService.CurrentUser?.HasPin != true)
        {
            return;
        }

        // Runs on the main thread: the authentication service is marked locked first, then the
        // coordinator shows the lock flow.
        TasksExtensions.BeginSafeInvokeOnMainThread(async () =>
        {
            _authenticationService.Lock();
            await Coordinator.Instance.LockAsync();
        });
    }
}
