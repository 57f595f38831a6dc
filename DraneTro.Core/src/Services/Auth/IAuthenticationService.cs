using System;
using System.Threading;
using System.Threading.Tasks;
using DraneTro.Contracts.Identity;

namespace DraneTro.Core.Services.Auth;

public interface IAuthenticationService
{
    /// <summary>
    /// Cached from the last organization lookup and cleared by ForgetOrganization.
    /// </summary>
    string SavedOrganizationSlug { get; }
    string SavedOrganizationName { get; }
    string SavedOrganizationLogoUrl { get; }

    /// <summary>
    /// Logout / switch-organization path. Forgets the persisted device key, the
    /// stored session AND the cached org identity (slug/name/logo).
    /// </summary>
    void ForgetOrganization();

    /// <summary>
    /// Resolves the organization behind a typed domain. The single lookup the
    /// Connect page and the Settings area-address dialog share, so they honour
    /// exactly the same contract and never drift: empty slug -> InvalidDomain,
    /// &lt;2 chars -> TooShort, 404 -> NotFound, connectivity -> NetworkError.
    /// </summary>
    System.Threading.Tasks.Task<OrganizationLookup> LoadOrganizationAsync(string slug, CancellationToken cancellationToken = default);

    /// <summary>
    /// Online sign-in; the result carries one of the AuthOutcome values.
    /// </summary>
    Task<AuthResult> LoginAsync(string login, string password, CancellationToken cancellationToken = default);
    /// <summary>
    /// PIN sign-in for a chosen staff id, separate from the offline PIN paths below.
    /// </summary>
    Task<AuthResult> PinLoginAsync(string staffId, string pin, CancellationToken cancellationToken = default);
    /// <summary>
    /// Takes no cancellation token, so the call always runs until it finishes.
    /// </summary>
    Task<AuthResult> PinScreenLoginAsync(string staffId, string pin);
    /// <summary>
    /// Lock keeps the session, while Logout and LogoutAsync end it.
    /// </summary>
    void Lock();
    Task LogoutAsync(CancellationToken cancellationToken = default);
    /// <summary>
    /// Synchronous logout for OS-quit paths where awaiting the server-side logout
    /// races against the process exit. Wipes the local state immediately and never
    /// blocks the caller.
    /// </summary>
    void Logout();

    /// <summary>
    /// Restores the stored session at startup.
    /// </summary>
    Task<string> RestoreSessionAsync();

    /// <summary>
    /// Unlock of a locked session; an outcome other than Ok leaves it locked.
    /// </summary>
    Task<OfflinePinResult> OfflineUnlockAsync(string staffId, string pin);

    /// <summary>
    /// Verifies credentials offline against the local PIN-verifier registry and, on
    /// success, establishes the local session. Used by the connection-free sign-in
    /// path so staff sign in from the device-local registry when there is no server
    /// to reach. Returns NotListed when the device's list holds no entry for the staff
    /// member (false <c>countWrongPin</c> skips the failure bookkeeping for callers
    /// probing multiple staff ids for the same attempt).
    /// </summary>
    Task<OfflinePinResult> OfflineStaffSignInAsync(string staffId, string pin, bool countWrongPin = true);

    /// <summary>
    /// Verifies staff credentials against THIS device's print-agent hot-list OFFLINE
    /// so the agent-only sign-in screen works fully offline. <paramref name="allowSearch"/>
    /// false for the instant single-candidate probe (no whole-list fallback).
    /// </summary>
    Task<OfflinePinResult> AgentStaffSignInAsync(string staffId, string pin, bool allowSearch = true);

    /// <summary>
    /// Called once at POS shell start while online, so an offline start has what it
    /// needs. Returns false when prep failed.
    /// </summary>
    Task<bool> PrepareOfflineStartAsync();

    /// <summary>
    /// Reports which offline sign-in routes this device can use right now.
    /// </summary>
    Task<OfflineSignInOptions> CheckOfflineSignInAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// True when the current session was created without a confirmed server
    /// authentication (offline sign-in). Cleared when the session is confirmed against
    /// the server, so offline transactions are detectable.
    /// </summary>
    bool IsSignedInFromOfflineList { get; }

    /// <summary>
    /// Signs in again with what is stored, without asking the user.
    /// </summary>
    Task<AuthResult> ReauthenticateAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// Fired when a server request goes unanswered while an existing session is in use.
    /// Not fired for the initial sign-in request, which instead surfaces as a network error.
    /// </summary>
    event Action OfflineSignInRefused;

    /// <summary>
    /// Fired once the app has established an authenticated server session, so the
    /// offline context-warning popup can react to connectivity returning.
    /// </summary>
    event Action SessionBecameOnline;

    /// <summary>
    /// Background heal after an offline session restore: with a reachable API and a
    /// stored session token, re-adopt that token without clearing the device slot or
    /// restarting sync.
    /// </summary>
    Task<bool> EnsureServerSessionAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// Offline session lock: deserializes the locally stored session, proves THIS
    /// device remembers its staff member, and adopts the session with NO server call.
    /// Returns the stored user when unlocked, or null when the device has no session for
    /// <paramref name="expectedStaffId"/>.
    /// </summary>
    Task<UserDto> UnlockWithStoredSessionAsync(string expectedStaffId);

    /// <summary>
    /// Forgets this device's identity on the server side as well as locally.
    /// </summary>
    Task ForgetDeviceAsync(CancellationToken cancellationToken = default);
}

/// <summary>
/// Store for the app session token and user snapshot kept after a sign-in.
/// </summary>
public interface ISessionVault
{
    /// <summary>Missing, unreadable and <c>Clear</c>-failed all collapse to an empty snapshot (never throws).</summary>
    Task<StoredSession> LoadAsync();
    /// <summary>
    /// Replaces the stored snapshot in one write.
    /// </summary>
    Task SaveAsync(StoredSession session);
    Task ClearAsync();
}

public enum OfflinePinOutcome
{
    /// <summary>
    /// Ok is the only outcome that grants an offline sign-in.
    /// </summary>
    Ok,
    WrongPin,
    NotEnrolled,
    Expired,
    /// <summary>
    /// Set after repeated wrong PINs; a correct PIN still fails until the lock ends.
    /// </summary>
    LockedOut,
    /// <summary>PIN right, but the verifier is not THIS device's own stored
    /// session. Deliberately not LockedOut; callers treat this as a failed
    /// offline attempt.</summary>
    NotThisDevicesSession,
    /// <summary>The offline staff list holds no entry for this staff member.</summary>
    NotListed,
    /// <summary>The device's stored session belongs to another staff member.</summary>
    OtherUser,
}
