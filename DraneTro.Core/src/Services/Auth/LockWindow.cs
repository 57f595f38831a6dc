using DraneTro.Contracts.Identity;
using DraneTro.Core.Services.Auth;

namespace DraneTro.Core.Services.Auth;

/// <summary>The effective inactivity window: whether to arm the lock at all, and for how long.</summary>
public readonly record struct LockWindow(bool Enabled, int TimeoutSeconds);

/// <summary>
/// Resolves the effective inactivity policy from the venue's <em>server</em> rule and the
/// terminal's <em>local</em> override (docs/agent/identity-security.md):
/// <para>
/// • <b>Server</b> defines the <em>default policy</em>: a venue rule the manager set.
/// </para>
/// <para>
/// • The <b>device</b> may override it locally: <see cref="DeviceAutoLockMode.Never"/> switches the
///   lock off, <see cref="DeviceAutoLockMode.Custom"/> sets its own window.
/// </para>
/// <para>
/// Without a local override the server rule is what applies — which is also the whole story
/// when the terminal is offline and knows nothing else.
/// </para>
/// </summary>
public static class DeviceLockPolicy
{
    /// <summary>
    /// A Custom mode with a zero or negative device timeout is not an override: it falls through to
    /// the server rule. A disabled result always carries TimeoutSeconds 0.
    /// </summary>
    public static LockWindow Resolve(
        bool serverEnabled,
        int  serverTimeoutSeconds,
        DeviceAutoLockMode deviceMode,
        int  deviceTimeoutSeconds)
    {
        // "Never" on the device switches the inactivity lock off.
        if (deviceMode == DeviceAutoLockMode.Never)
            return new LockWindow(Enabled: false, TimeoutSeconds: 0);

        // A custom local window takes precedence over the server rule.
        if (deviceMode == DeviceAutoLockMode.Custom && deviceTimeoutSeconds > 0)
            return new LockWindow(Enabled: true, TimeoutSeconds: deviceTimeoutSeconds);

        // Otherwise the server default — the whole story when offline.
        if (!serverEnabled || serverTimeoutSeconds <= 0)
            return new LockWindow(Enabled: false, TimeoutSeconds: 0);

        // Example: server enabled at 300 with device Default gives (true, 300); the same server
        // rule with device Custom 60 gives (true, 60).
        return new LockWindow(Enabled: true, TimeoutSeconds: serverTimeoutSeconds);
    }
}
