/*
 * Checks DeviceLockPolicy, which merges the server's lock rule with the device override into a
 * window, and InactivityPolicy, which turns idle seconds into no action, a lock or a logout.
 */
using DraneTro.Core.Services.Auth;
using DraneTro.Lib.Services;

namespace DraneTro.Tests.Core;

/// <summary>The idle lock: the window from the server rule and the device override, then what an idle terminal does.</summary>
public class LockRulesTests
{
    [Fact]
    public void The_server_window_locks_a_terminal_idle_that_long_and_logs_out_one_without_a_pin()
    {
        var window = DeviceLockPolicy.Resolve(serverEnabled: true, serverTimeoutSeconds: 300, DeviceAutoLockMode.Organization, deviceTimeoutSeconds: 0);

        Assert.Equal(new LockWindow(true, 300), window);
        Assert.Equal(InactivityAction.None, InactivityPolicy.Resolve(true, window.Enabled, window.TimeoutSeconds, 299.9, hasPin: true));
        // The window is inclusive: 299.9 idle seconds do nothing and 300 lock, while without a PIN
        // to unlock with the same 300 seconds log out.
        Assert.Equal(InactivityAction.Lock, InactivityPolicy.Resolve(true, window.Enabled, window.TimeoutSeconds, 300, hasPin: true));
        Assert.Equal(InactivityAction.Logout, InactivityPolicy.Resolve(true, window.Enabled, window.TimeoutSeconds, 300, hasPin: false));
    }

    [Fact]
    public void The_device_override_wins_over_the_server_unless_its_custom_window_is_empty()
    {
        // Never turns the lock off even when the server has it on, and Custom 60 turns it on
        // although the server has it off. Custom 0 falls back to the server's 300, and a server
        // timeout of 0 means no lock.
        Assert.Equal(new LockWindow(false, 0), DeviceLockPolicy.Resolve(true, 300, DeviceAutoLockMode.Never, 60));
        Assert.Equal(new LockWindow(true, 60), DeviceLockPolicy.Resolve(false, 0, DeviceAutoLockMode.Custom, 60));
        Assert.Equal(new LockWindow(true, 300), DeviceLockPolicy.Resolve(true, 300, DeviceAutoLockMode.Custom, 0));
        Assert.Equal(new LockWindow(false, 0), DeviceLockPolicy.Resolve(true, 0, DeviceAutoLockMode.Organization, 0));
    }

    [Fact]
    public void Nothing_happens_signed_out_or_with_the_lock_off()
    {
        // Signed out, with the lock disabled, or with a zero timeout, an hour of idleness still
        // does nothing.
        Assert.Equal(InactivityAction.None, InactivityPolicy.Resolve(false, true, 60, 3600, true));
        Assert.Equal(InactivityAction.None, InactivityPolicy.Resolve(true, false, 60, 3600, true));
        Assert.Equal(InactivityAction.None, InactivityPolicy.Resolve(true, true, 0, 3600, true));
    }
}
