using DraneTro.Api.Services;
using DraneTro.Contracts.Identity;
using DraneTro.Core.Services.Modules;
using DraneTro.Core.Services.Offline;
using DraneTro.Core.Services.Profile;
using DraneTro.Lib.Extensions;
using DraneTro.Lib.Services;
using DraneTro.PrintAgent.Lan;

namespace DraneTro.Core.Services.Auth;

/// <summary>
/// The one real login. Everything that talks to the server to prove who is using the
/// app, to sign someone out, or to resume a session, goes through here.
/// </summary>
public class AuthenticationService : IAuthenticationService
{
    private readonly AuthService              nd;
    private readonly OrganizationService      ne;
    private readonly ITokenProvider           nf;
    private readonly IProfileService          ng;
    private readonly IStorageService          nh;
    private readonly ModuleService            nj;
    private readonly ISessionVault            nk;
    private readonly IOfflinePinVerifier      nl;
    private readonly OfflineStaffList         nm;
    private readonly OfflineReauthentication  nn;
    private readonly AgentPinCheck            no;
    private readonly AgentPinConnection       np;
    private readonly Microsoft.Maui.Networking.IConnectivity nq;

    private const int MaxRetries = 2;

    public AuthenticationService(
        AuthService             authService,
        OrganizationService     organizationService,
        ITokenProvider          tokenProvider,
        IProfileService         profileService,
        IStorageService         storageService,
        ModuleService           moduleService,
        ISessionVault           sessionVault,
        IOfflinePinVerifier     pinVerifier,
        OfflineStaffList        staffList,
        OfflineReauthentication reauthentication,
        AgentPinCheck           agentPinCheck,
        AgentPinConnection      agentConnection,
        Microsoft.Maui.Networking.IConnectivity? connectivity = null)
    {
        nd = authService;
        ne = organizationService;
        nf = tokenProvider;
        ng = profileService;
        nh = storageService;
        nj = moduleService;
        nk = sessionVault;
        nl = pinVerifier;
        nm = staffList;
        nn = reauthentication;
        no = agentPinCheck;
        np = agentConnection;
        nq = connectivity;
    }

    /// <summary>
    /// The three organisation keys are written together by LoadOrganizationAsync and removed
    /// together by ForgetOrganization; add a key to both or neither.
    /// </summary>
    public string? SavedOrganizationSlug     => nh.GetString("organization_slug");
    public string? SavedOrganizationName     => nh.GetString("organization_name");
    public string? SavedOrganizationLogoUrl  => nh.GetString("organization_logo_url");

    /// <summary>
    /// Forgets the venue on this device as well as its offline staff list, remembered agent
    /// connection and any parked PIN, so a later venue cannot use any of them. The clears run
    /// without being awaited, so they may still be running when this returns.
    /// </summary>
    public void ForgetOrganization()
    {
        nh.Remove("organization_slug");
        nh.Remove("organization_name");
        nh.Remove("organization_logo_url");
        nm.ClearAsync().Forget();
        np.ClearAsync().Forget();
        nn.Forget();
    }

    // ---------------------------------------------------------------
    // Organisation lookup
    // ---------------------------------------------------------------

    public async Task<OrganizationLookup> LoadOrganizationAsync(
        string slug, CancellationToken cancellationToken = default)
    {
        if (slug.IsEmpty())
            return OrganizationLookup.Failed(AuthOutcome.NotFound);

        // At most MaxRetries + 1 lookups, waiting 500 ms and then 1000 ms between them, so a slug
        // that stays unreachable costs about 1.5 s before NetworkError.
        var attempt = 0;
        while (true)
        {
            var result = await ne.GetBySlugAsync(slug);

            if (result is { IsSuccess: true, Data: not null })
            {
                ng.OrganizationSlug = slug;
                nh.SetString("organization_slug", slug);
                nh.SetString("organization_name", result.Data.Name);
                // A lookup that returns no logo removes the stored one, so the previous venue's
                // logo is never shown under a new name.
                if (string.IsNullOrEmpty(result.Data.LogoUrl))
                    nh.Remove("organization_logo_url");
                else
                    nh.SetString("organization_logo_url", result.Data.LogoUrl);

                return OrganizationLookup.Found(result.Data);
            }

            // Transient failures get a couple of tries; a genuine "no such organisation"
            // does not, or a typo costs you four seconds every time.
            if (!IsTransient(result.ErrorCode))
            {
                ng.OrganizationSlug = string.Empty;   // a failed lookup must not leave yesterday's slug behind
                return OrganizationLookup.Failed(AuthOutcome.NotFound);
            }

            if (attempt >= MaxRetries)
            {
                ng.OrganizationSlug = string.Empty;
                return OrganizationLookup.Failed(AuthOutcome.NetworkError);
            }
            // A cancelled token ends the wait by throwing, not by returning a failed lookup, and
            // in that case the session slug is left as it was.
            await Task.Delay(500 * (attempt + 1), cancellationToken);
            attempt++;
        }
    }

    // ---------------------------------------------------------------
    // Login
    // ---------------------------------------------------------------

    public Task<AuthResult> LoginAsync(
        string login, string password, CancellationToken cancellationToken = default)
    {
        // Password login depends on LoadOrganizationAsync having set the slug first; without it
        // the server is never called.
        var slug = ng.OrganizationSlug;
        if (slug.IsEmpty())
            return Task.FromResult(AuthResult.Failed(AuthOutcome.NotFound));

        return CompleteAsync(nd.LoginAsync(new LoginRequest(slug, login, password, null, null)), slug);
    }

    public Task<AuthResult> PinLoginAsync(
        string staffId, string pin, CancellationToken cancellationToken = default) =>
        PinLoginAsync(staffId, pin, serverBudget: null, cancellationToken);

    /// <summary>
    /// The PIN screen's Sign In. Same server call, but capped by what the network
    /// could do. See <see cref="PinScreenServerBudget"/>.
    /// </summary>
    public Task<AuthResult> PinScreenLoginAsync(string staffId, string pin) =>
        PinLoginAsync(staffId, pin, PinScreenServerBudget.For(NetworkAccessNow()));

    private Microsoft.Maui.Networking.NetworkAccess NetworkAccessNow()
    {
        // Falls back to the platform connectivity when none was injected, and reports Unknown if
        // even that throws, so the PIN screen still gets a budget.
        try { return (nq ?? Microsoft.Maui.Networking.Connectivity.Current).NetworkAccess; }
        catch (Exception) { return Microsoft.Maui.Networking.NetworkAccess.Unknown; }
    }

    /// <summary>
    /// The cancellation token only limits the wait against the budget. The server call is not given
    /// the token and keeps running once started.
    /// </summary>
    private async Task<AuthResult> PinLoginAsync(
        string staffId, string pin, TimeSpan? serverBudget,
        CancellationToken cancellationToken = default)
    {
        var slug = ng.OrganizationSlug;
        if (slug.IsEmpty())
            return AuthResult.Failed(AuthOutcome.NotFound);

        // The caller has already spent part (or all) of its budget on detection, so
        // the server is asked only for what is left — and not at all if nothing is.
        if (serverBudget is { } budget && budget <= TimeSpan.Zero)
            return AuthResult.Failed(AuthOutcome.NetworkError, code: DraneTro.Contracts.Common.ErrorCode.NetworkUnreachable);

        var request = new DraneTro.Contracts.Identity.PinLoginRequest(
            OrganizationSlug: slug,
            StaffId: staffId,
            Pin: pin,
            RefreshToken: nf.GetRefreshToken());

        var call = nd.PinLoginAsync(request);

        if (serverBudget is { } cap)
        {
            // Task.Delay has no uninterruptible work to finish, so the winning arm is
            // enough and nothing is left to settle in the background.
            if (await Task.WhenAny(call, Task.Delay(cap, cancellationToken)) != call)
            {
                // The server got nowhere near an answer. Report it as what it is — the
                // network — since the PIN was never checked. Not a wrong PIN, not
                // unauthorized: neither would be true.
                call.Forget();
                return AuthResult.Failed(AuthOutcome.NetworkError, code: DraneTro.Contracts.Common.ErrorCode.NetworkUnreachable);
            }
        }

        var result = await CompleteAsync(call, slug);

        // A server confirmation is the only thing allowed to arm the offline unlock, and
        // a wrong PIN must not clear a lockout the server never granted.
        if (result.IsSuccess)
        {
            // Enrolment happens only after CompleteAsync has stored the session, so the offline
            // PIN always belongs to a person the server has just confirmed.
            await nl.EnrollAsync(staffId, pin);
            await nm.ClearLockoutAsync(staffId);
        }

        return result;
    }

    // ---------------------------------------------------------------
    // The offline staff list and the Print-Agent PIN
    // ---------------------------------------------------------------

    public async Task<OfflinePinResult> OfflineStaffSignInAsync(
        string staffId, string pin, bool countWrongPin = true)
    {
        // Prefers the live session slug and falls back to the stored one, so an offline cold start
        // still looks for the right venue; a null slug is passed when neither exists.
        var slug = ng.OrganizationSlug?.IsNotEmpty() == true
            ? ng.OrganizationSlug : SavedOrganizationSlug ?? string.Empty;

        var verdict = await nm.VerifyAsync(
            staffId, pin, DateTime.UtcNow, slug.IsNotEmpty() ? slug : null, countWrongPin);

        if (!verdict.IsSuccess || verdict.User is null)
            return new OfflinePinResult(verdict.Outcome, verdict.AttemptsRemaining);

        await CompleteOfflineSignInAsync(verdict.User, staffId, pin, slug);
        return new OfflinePinResult(OfflinePinOutcome.Ok, verdict.AttemptsRemaining);
    }

    public async Task<OfflinePinResult> AgentStaffSignInAsync(
        string staffId, string pin, bool allowSearch = true)
    {
        var slug = ng.OrganizationSlug?.IsNotEmpty() == true
            ? ng.OrganizationSlug : SavedOrganizationSlug ?? string.Empty;

        // Without a venue there is nothing to ask the agent about. NotEnrolled with zero attempts
        // stops the PIN screen from offering a retry.
        if (slug.IsEmpty())
            return new OfflinePinResult(OfflinePinOutcome.NotEnrolled, 0);

        var verdict = await no.CheckAsync(slug, staffId, pin, allowSearch);

        // A null verdict, or Ok without a user, falls to the default and is treated as not
        // enrolled, never as success.
        switch (verdict?.Outcome)
        {
            case LanPinOutcome.Ok when verdict.User is { } user:
                await CompleteOfflineSignInAsync(user, staffId, pin, slug);
                return new OfflinePinResult(OfflinePinOutcome.Ok, verdict.AttemptsRemaining);

            case LanPinOutcome.WrongPin:
                return new OfflinePinResult(OfflinePinOutcome.WrongPin, verdict.AttemptsRemaining);

            case LanPinOutcome.LockedOut:
                return new OfflinePinResult(OfflinePinOutcome.LockedOut, 0);

            default:
                return new OfflinePinResult(OfflinePinOutcome.NotEnrolled, 0);
        }
    }

    public async Task<OfflineSignInOptions> CheckOfflineSignInAsync(
        CancellationToken cancellationToken = default)
    {
        var slug = ng.OrganizationSlug?.IsNotEmpty() == true
            ? ng.OrganizationSlug : SavedOrganizationSlug ?? string.Empty;

        if (slug.IsEmpty())
            return new OfflineSignInOptions(false, null, null);

        // A cheap question — asked before anything is worth showing.
        var hasAgent = await no.VenueHasAgentAsync(slug);

        // The answer to "should the box be there?" does not change while this screen
        // is open, so it is decided once, here, and not asked again every second.
        var probe = hasAgent
            ? await no.ProbeAsync(slug, cancellationToken)
            : null;

        // "Last" is a hint, not a gate. The stored session for this slug comes first;
        // the live list is consulted only when it holds exactly one person. Two people
        // means the answer could be wrong — see OfflineSignInOptions.Last.
        UserDto? last = null;

        var session = await nk.LoadAsync();
        // A stored session from another venue is ignored, so the hint never offers someone from
        // elsewhere.
        if (session is not null && OrganizationSlugs.Same(session.OrganizationSlug, slug))
            last = session.User;

        if (last is null)
        {
            var live = await nm.GetLiveUsersAsync(DateTime.UtcNow, slug);
            last = live is { Count: 1 } ? live[0] : null;
        }

        return new OfflineSignInOptions(hasAgent, probe, last);
    }

    public async Task<bool> PrepareOfflineStartAsync()
    {
        // Reads only what is already here — this runs on the boot path, before a network
        // has been touched, and must not wait on one. The slug is remembered from the
        // first sign-in precisely so a cold start can still find the bundle.
        var slug = SavedOrganizationSlug;
        if (slug is not { Length: > 0 }) return false;

        // The agent is asked first. The staff list is consulted only when no agent is available,
        // and then only whether someone could sign in now.
        if (await no.IsAvailableAsync(slug) ||
            (await nm.GetStatusAsync(DateTime.UtcNow, slug)).CanSignInNow != default)
        {
            ng.OrganizationSlug = slug;
            return true;
        }

        return false;
    }

    private async Task CompleteOfflineSignInAsync(
        UserDto user, string staffId, string pin, string slug)
    {
        // If there is already a remembered session for this person and it still opens
        // with this PIN, resume it exactly as it was.
        //
        // OrganizationSlugs.Same is what keeps this from resuming a session for the wrong
        // place.
        var existing = await nk.LoadAsync();
        // The checks are ordered from cheapest to most costly, and the unlock that changes state
        // runs last, only after every check has passed.
        if (existing is not null
            && OfflineSessionOwner.Matches(existing, staffId)
            && OrganizationSlugs.Same(existing.OrganizationSlug, slug)
            && await nl.IsEnrolledAsync(staffId)
            && await UnlockWithStoredSessionAsync(staffId) is not null)
        {
            return;
        }

        // A different person, or none — so this one is signed in, but not yet confirmed
        // by the server. No online access token exists. The pending slot is what lets
        // the app hand them back to the server once there is a signal again.
        nf.ClearTokens();
        nn.Remember(staffId, pin);

        ng.SetUser(user, slug);
    }

    /// <summary>
    /// True when the app is signed in on this device but has never confirmed that
    /// person's PIN online.
    /// </summary>
    public bool IsSignedInFromOfflineList => nn.PendingStaffId is not null;

    /// <summary>
    /// Raised when online re-authentication is finally refused and the app has locked the
    /// offline staff row — the session must log out. A transient failure (network,
    /// server error) is retried on the next reconnect instead of raising this.
    /// See <see cref="IsFinalRefusal"/>.
    /// </summary>
    public event Action? OfflineSignInRefused;

    // ---------------------------------------------------------------
    // Session resumption / re-authentication (offline-first)
    // ---------------------------------------------------------------

    public async Task<AuthResult?> ReauthenticateAsync(CancellationToken cancellationToken = default)
    {
        // Serialised against the lock — see OfflineReauthentication.
        await nn.Gate.WaitAsync(cancellationToken);
        // The gate is released in finally, so a throwing PIN call or a cancellation cannot leave
        // later reconnects waiting for ever.
        try
        {
            var pending = nn.Peek();
            if (pending is not { } p)
                return null;

            var (staffId, pin) = p;

            // If a different person is now signed in, this one's parked PIN is kept but not
            // replayed for them.
            if (ng.CurrentUser?.StaffId != staffId)
                return null;

            var result = await PinLoginAsync(staffId, pin, cancellationToken);

            // Final refusal only — forget the PIN so the next reconnect never
            // replays it. A network error is not here: keep the PIN and let the
            // next reconnect try again.
            if (!result.IsSuccess && !IsFinalRefusal(result.ErrorCode))
                return result;

            // The parked PIN is forgotten on success and on a final refusal, so only a transient
            // failure leaves it in place for the next reconnect.
            nn.Forget();
            if (result.IsSuccess)
            {
                SessionBecameOnline?.Invoke();
            }
            else
            {
                // The server has declared this person ineligible, so lock the local
                // row and require the lockout branch next time it is used offline.
                await nm.LockOutAsync(staffId);
            }

            if (!result.IsSuccess)
                OfflineSignInRefused?.Invoke();

            return result;
        }
        finally
        {
            nn.Gate.Release();
        }
    }

    /// <summary>
    /// True when the server said no for a reason a retry could not improve on: the
    /// PIN or credentials are wrong, the account is locked or disabled, it is outside
    /// its login hours, or no reason was given. A network or server error is not final.
    /// </summary>
    private static bool IsFinalRefusal(DraneTro.Contracts.Common.ErrorCode code) =>
        code is DraneTro.Contracts.Common.ErrorCode.None
             or DraneTro.Contracts.Common.ErrorCode.Unauthorized
             or DraneTro.Contracts.Common.ErrorCode.InvalidCredentials
             or DraneTro.Contracts.Common.ErrorCode.UserBlocked
             or DraneTro.Contracts.Common.ErrorCode.InvalidStaffPin
             or DraneTro.Contracts.Common.ErrorCode.UserRevoked
             or DraneTro.Contracts.Common.ErrorCode.Forbidden
             or DraneTro.Contracts.Common.ErrorCode.NotFound
             or DraneTro.Contracts.Common.ErrorCode.OrganizationNotFound;

    public event Action? SessionBecameOnline;

    public async Task<bool> EnsureServerSessionAsync(CancellationToken cancellationToken = default)
    {
        if (IsSignedInFromOfflineList)
            await ReauthenticateAsync(cancellationToken);

        // Signed in offline with no refresh token yet gives false, which also covers a
        // re-authentication that failed and will be retried.
        return ng.IsLoggedIn && nf.GetRefreshToken().IsNotEmpty();
    }

    /// <summary>
    /// Locks the app without ending the session. Only ever called because the user
    /// asked to lock — there is deliberately no timer.
    /// </summary>
    public void Lock()
    {
        nn.Forget();
        ng.Lock();
    }

    /// <summary>
    /// The real logout: revokes the refresh token server-side before clearing local
    /// state.
    /// </summary>
    public async Task LogoutAsync(CancellationToken cancellationToken = default)
    {
        var slug = ng.OrganizationSlug;
        var refreshToken = nf.GetRefreshToken();

        if (slug.IsNotEmpty() && refreshToken.IsNotEmpty())
        {
            try
            {
                // The server is asked to revoke the token before anything local is cleared,
                // because the slug and token are needed for the request.
                await nd.RevokeTokenAsync(new RefreshTokenRequest(slug, refreshToken, null));
            }
            catch
            {
                // Offline, or the token already revoked elsewhere. Local state is cleared regardless.
            }
        }

        // Runs whether revocation succeeded, failed or was skipped.
        Logout();
    }

    /// <summary>
    /// Local half of logout: forget any parked online re-authentication FIRST so a
    /// later reconnect cannot resume the previous person, then clear the profile and
    /// the stored session and drop the module entitlements.
    /// </summary>
    public void Logout()
    {
        var pending = nn.PendingStaffId;
        if (pending is not null)
        {
            // Only this person's list row, and only because they never came back online.
            nm.RemoveAsync(pending).Forget();
            nn.Forget();         // also drops a mid-flight parked retry
        }

        ng.Logout();
        nk.ClearAsync().Forget();
        nj.Reset();
    }

    // ---------------------------------------------------------------
    // Internals
    // ---------------------------------------------------------------

    private static bool IsTransient(DraneTro.Contracts.Common.ErrorCode code) =>
        code == DraneTro.Contracts.Common.ErrorCode.InternalError ||
        code is DraneTro.Contracts.Common.ErrorCode.NetworkUnreachable
                // A service behind the server that drops out usually comes back on a retry.
                or DraneTro.Contracts.Common.ErrorCode.DependencyUnavailable;

    /// <summary>
    /// Turns a login response into a signed-in session. Does NOT retry.
    /// </summary>
    private async Task<AuthResult> CompleteAsync(Task<DraneTro.Api.Core.ApiResult<DraneTro.Contracts.Identity.LoginResponse>> call, string slug)
    {
        var result = await call;

        if (result is not { IsSuccess: true, Data: not null })
        {
            // Every failure that is not transient becomes InvalidCredentials, but the server's
            // message and code are passed through so callers can tell a lockout from a wrong PIN.
            return AuthResult.Failed(
                result.ErrorCode switch
                {
                    var c when IsTransient(c) => AuthOutcome.NetworkError,
                    _ => AuthOutcome.InvalidCredentials,
                },
                result.ErrorMessage,
                result.ErrorCode);
        }

        var response = result.Data;

        // A server-confirmed login replaces any offline sign-in still pending, so a later
        // reconnect cannot replay the old PIN.
        nn.Forget(); // no-op when there is no deferred sign-in in flight
        nf.SetRefreshToken(response.RefreshToken);
        nf.SetTokenExpiry(response.ExpiresAt);

        // The profile is set before the session is saved. If the save fails, the user stays signed
        // in for now but nothing is remembered for a later resume.
        ng.SetUser(response.User, slug, response.AccessToken);

        // Only the personal session is saved here.
        await nk.SaveAsync(new StoredSession(
            response.RefreshToken,
            response.AccessToken,
            response.ExpiresAt,
            response.User,
            slug,
            DateTime.UtcNow));

        return AuthResult.Success();
    }

    /// <summary>
    /// Puts a remembered session back where it was, without asking the server.
    /// </summary>
    public async Task<string?> RestoreSessionAsync()
    {
        // Returns the staff id for the PIN screen to unlock, or null when there is nothing to
        // resume or this person has no enrolled PIN.
        var session = await nk.LoadAsync();
        if (session is null) return null;

        // The remembered session is a shortcut, not the proof — the PIN is checked
        // again, just against our own copy instead of the server.
        if (!await nl.IsEnrolledAsync(session.User.StaffId))
            return null;

        nf.SetRefreshToken(session.RefreshToken);
        if (session.AccessToken is not null)
            nf.SetAccessToken(session.AccessToken);
        if (session.AccessTokenExpiresAt is { } expiresAt)
            nf.SetTokenExpiry(expiresAt);

        ng.OrganizationSlug = session.OrganizationSlug;
        // Not SetUser: that would mark the server session valid with no server
        // confirmation, which is precisely what re-authentication exists to close.

        return session.User.StaffId;
    }

    /// <summary>
    /// Verifies a PIN against our own copy of it — no server.
    /// </summary>
    public async Task<OfflinePinResult> OfflineUnlockAsync(string staffId, string pin)
    {
        var session = await nk.LoadAsync();
        // Refused before the PIN is checked, so one person's wrong guesses never count against
        // another person's enrolment.
        if (session is not null && !OfflineSessionOwner.Matches(session, staffId))
            return new OfflinePinResult(OfflinePinOutcome.NotThisDevicesSession, 0);

        var verdict = await nl.VerifyAsync(staffId, pin);
        if (!verdict.IsSuccess)
        {
            // Too many wrong attempts means the remembered session cannot be trusted
            // either — making someone wait twice would be pointless.
            if (verdict.Outcome is OfflinePinOutcome.Expired or OfflinePinOutcome.LockedOut)
                await nk.ClearAsync();

            return verdict;
        }

        // Reloaded, not kept from the first read: the stored session may have been
        // replaced while the PIN was being checked, and unlocking a replaced session
        // would copy the wrong person's profile into this one.
        session = await nk.LoadAsync();
        if (session is null) return new OfflinePinResult(OfflinePinOutcome.Expired, 0);
        if (!OfflineSessionOwner.Matches(session, staffId))
            return new OfflinePinResult(OfflinePinOutcome.NotThisDevicesSession, 0);

        ng.SetUser(session.User, session.OrganizationSlug, session.AccessToken);
        // No parked login: an old PIN parked here would overwrite the next person's
        // restored session on reconnect.
        nn.Forget();

        return verdict;
    }

    /// <summary>
    /// Puts a remembered session back where it was WITHOUT touching the PIN — for a
    /// caller that has ALREADY verified it, such as the Print-Agent LAN check.
    /// Unlike <see cref="OfflineUnlockAsync"/> this never consults or counts wrong
    /// attempts against the device list, so the agent's own attempt counter cannot
    /// strike — or be cleared by — the device one on a different account.
    ///
    /// The remembered session is still the gate: only the same person may resume.
    /// </summary>
    public async Task<UserDto?> UnlockWithStoredSessionAsync(string expectedStaffId)
    {
        var session = await nk.LoadAsync();
        if (session is null) return null;
        if (!OfflineSessionOwner.Matches(session, expectedStaffId)) return null;

        // Tokens are restored before the profile is set, so whatever reacts to the user change
        // finds them already in place.
        nf.SetRefreshToken(session.RefreshToken);
        if (session.AccessToken is not null)
            nf.SetAccessToken(session.AccessToken);
        if (session.AccessTokenExpiresAt is { } expiresAt)
            nf.SetTokenExpiry(expiresAt);

        ng.SetUser(session.User, session.OrganizationSlug, session.AccessToken);
        // An old parked PIN would overwrite the next person's restored session on
        // reconnect, so it has no place here.
        nn.Forget();
        return session.User;
    }

    /// <summary>
    /// Wired to the "Forget this device" menu item: logs out and clears the enrolled PIN.
    /// </summary>
    public async Task ForgetDeviceAsync(CancellationToken cancellationToken = default)
    {
        await LogoutAsync(cancellationToken);   // forgets the remembered session

        // Runs after logout, so a logout that throws leaves the enrolled PINs in place.
        await nl.ForgetAllAsync();
        // The remembered Print-Agent connection belongs to this venue as well.
        await np.ClearAsync();
    }
}
