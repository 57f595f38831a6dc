using Microsoft.Maui.Storage;
using DraneTro.Contracts.Identity;

namespace DraneTro.Core.Services.Auth;

/// <summary>
/// Carries a sign-in's PIN from the login form to where the session is actually established
/// (<see cref="LoginViewModel.RestoreSession"/>), so a staff member picking an offline account
/// signs in with their <b>own</b> role rather than the cached owner's.
/// <para>
/// <b>Why this is stashed rather than re-read from the UI or threaded through the workflow</b> — it
/// is the same recovery-path question from the other side. The session is established in
/// <c>OnDeviceFallbackRequested</c> and <c>RestoreSession</c>; threading a PIN into both would reopen
/// the offline-first / sign-in / recovery paths the working tree must not regress. An additive field
/// read only by the already-shipped online escalation leaves <c>SignInAsync</c> and
/// <c>SignInOfflineAsync</c> byte-for-byte as they are.
/// </para>
/// <para>
/// <b>Lifetime discipline is the safety property.</b> Peeked, never removed: a defensive second
/// session attempt must still see the PIN. Cleared on success AND at the start of every new sign-in
/// attempt (<see cref="LoginViewModel.RestoreSession"/> or <see cref="LoginViewModel.SignInCommand"/>),
/// so a stale PIN can never ride a later, different sign-in. Singleton — one sign-in at a time.
///
/// <b>Why a gate rather than a lock:</b> the read and the clear used to be separate statements with an
/// await between them, so interleaved logins could read one operator's PIN and another's cashier. Two
/// platform forms share this app — <see cref="LoginViewModel.SignInCommand"/> is <c>async void</c> and
/// unguarded, so a double-tap or Enter-repeat can run two sign-ins at once; <c>StackItem.attachOnEnter</c>
/// can fire alongside, and <c>RestoreSession</c> does not share the flag. A lock can never be HELD
/// across an awaited sign-in (monitors are thread-affine), so ownership is exposed as a
/// <see cref="SemaphoreSlim"/> the caller acquires BEFORE its own sync guard and holds only for the
/// stash-and-sign-in section — entirely after every network call.
/// </para>
/// </summary>
public sealed class OfflineReauthentication
{
    /// <summary>
    /// The lock guards only each single read or write; a read followed by a separate clear is not
    /// atomic. Callers serialise whole sign-ins through Gate.
    /// </summary>
    private readonly object _lock = new();
    private (string StaffId, string Pin)? _pending;

    /// <summary>
    /// The value is not removed: every caller in one sign-in sees the same PIN until Forget is
    /// called.
    /// </summary>
    public (string StaffId, string Pin)? Peek()
    {
        lock (_lock) return _pending;
    }

    public string? PendingStaffId
    {
        get { lock (_lock) return _pending?.StaffId; }
    }

    /// <summary>
    /// Calling this again replaces any earlier pending entry, so only the latest sign-in's PIN is
    /// held.
    /// </summary>
    public void Remember(string staffId, string pin)
    {
        lock (_lock) _pending = (staffId, pin);
    }

    // Serialises claim-the-sync-guard → stash+sign-in → RELEASE. Held while the LoginViewModel's
    // OnlineSessionGuard is claimed, which stays true THROUGH the follow-on OnDevice sync — so a
    // staff-vs-staff repick sees the sync in flight and queues behind it (run-after-release), exactly
    // as a manual sync request does. Required because the guard drops the claim before that sync, so
    // the guard alone no longer serialises a repick against it.
    public SemaphoreSlim Gate { get; } = new(1, 1);

    /// <summary>
    /// Callers are expected to clear on success and before each new attempt, so a PIN from one
    /// sign-in never carries into another.
    /// </summary>
    public void Forget()
    {
        lock (_lock) _pending = null;
    }
}

/// <summary>Result of a genuine staff re-auth: who it is and their permissions.</summary>
public readonly record struct OfflineStaffVerdict(
    OfflinePinOutcome Outcome,
    int               AttemptsRemaining,
    UserDto?          User)
{
    /// <summary>
    /// A success is expected to carry a User; other outcomes may leave it null.
    /// </summary>
    public bool IsSuccess => Outcome == OfflinePinOutcome.Ok;
}
