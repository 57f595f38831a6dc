using DraneTro.Lib.Services;

namespace DraneTro.Core.Services.Auth;

/// <summary>
/// What the terminal owes the floor the longer it sits unattended — docs/agent/identity-security.md,
/// "Em paralelo: API online e terminal atendido".
/// <para>
/// A PIN is a <i>human</i> gate, and a venue that set PINs on purpose wants the till guarded while
/// someone is being served. An immortal session left behind a server outage is a session nobody
/// can log out of.
/// </para>
/// <para>Pure, so the decision is unit-tested on its own rather than buried in a view model.</para>
/// </summary>
public static class InactivityPolicy
{
    /// <summary>
    /// <paramref name="autoLockEnabled"/> is the venue's LOGOUT switch (<c>securityConfig.offlineAutoLock</c>,
    /// historically server enforced). <paramref name="hasPin"/> tells whether a verifier could actually
    /// be enrolled — without one the only safe answer is to leave, not to leave a PIN gate nobody can open.
    /// </summary>
    /// <param name="timeoutSeconds">The <b>effective</b> idle window — from <see cref="LockWindow.Enabled"/>
    /// + <see cref="LockWindow.TimeoutSeconds"/> (returned by <see cref="DeviceLockPolicy.Resolve"/>),
    /// which is the server rule and the device override resolved together. It is <b>not</b> the raw
    /// <c>securityConfig.pinAutoLockTimeout</c>; passing that instead would make the device override inert.</param>
    public static InactivityAction Resolve(bool loggedIn, bool autoLockEnabled, int timeoutSeconds, double secondsInactive, bool hasPin)
    {
        // A non-positive timeout disables the policy even when the switch is on, so a zero window
        // never triggers instantly.
        if (!loggedIn || !autoLockEnabled || timeoutSeconds <= 0) return InactivityAction.None;
        // The boundary is inclusive: with a 120-second window, 119.9 idle seconds do nothing and
        // exactly 120 act.
        if (secondsInactive < timeoutSeconds) return InactivityAction.None;
        // Without a PIN a lock screen could never be opened, so the session is ended instead of
        // locked.
        return hasPin ? InactivityAction.Lock : InactivityAction.Logout;
    }
}
