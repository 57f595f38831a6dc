/*
 * Keeps the access token usable by refreshing it with the stored refresh token, either when the
 * token provider raises Unauthorized or when a caller asks for a minimum remaining validity. A
 * semaphore lets only one refresh run at a time, and any other attempt returns at once. A
 * successful refresh updates the token provider, the profile and a matching stored session in the
 * vault. Network errors and a device mismatch keep the current tokens. Other failures clear them
 * and, if a signed-in session was lost, send the user to the lock or sign-out flow.
 */
using DraneTro.Api.Core;
using DraneTro.Api.Services;
using DraneTro.Core;
using DraneTro.Core.Services.Auth;
using DraneTro.Core.Services.Profile;
using DraneTro.Lib.Extensions;
using DraneTro.Lib.Services;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Identity;

namespace DraneTro.Mobile.Services.Auth;

public sealed class AuthSessionRefresher
{
    private readonly ITokenProvider _tokens;
    private readonly IProfileService _profile;
    /// <summary>
    /// Held for the whole of a refresh and taken without waiting, so it marks that a refresh is
    /// running rather than queuing callers.
    /// </summary>
    private readonly SemaphoreSlim _lock = new(1, 1);

    public AuthSessionRefresher(ITokenProvider tokens, IProfileService profile)
    {
        _tokens = tokens;
        _profile = profile;
        _tokens.Unauthorized += OnUnauthorized;
    }

    private void OnUnauthorized()
    {
        // Fire-and-forget on the thread pool, so the code raising the event is not blocked.
        Task.Run(RefreshAsync).Forget();
    }

    public async Task<bool> EnsureFreshAsync(TimeSpan minimumValidity)
    {
        if (IsValidFor(minimumValidity))
        {
            return true;
        }

        // If another refresh already holds the lock, this call returns at once, so taking and
        // releasing the lock afterwards waits for that refresh to end. The final check uses no
        // margin: asking for five minutes and getting a token valid for two still returns true.
        await RefreshAsync();
        await _lock.WaitAsync();
        _lock.Release();

        return IsValidFor(TimeSpan.Zero);
    }

    private bool IsValidFor(TimeSpan margin)
    {
        if (string.IsNullOrEmpty(_tokens.GetAccessToken()))
        {
            return false;
        }

        var expiry = _tokens.GetTokenExpiry();
        // Both times are compared in UTC, and a missing expiry counts as invalid. Example: an
        // expiry 90 seconds away passes with a 60-second margin and fails with a 120-second one.
        return expiry.HasValue && expiry.Value.ToUniversalTime() > DateTime.UtcNow + margin;
    }

private async Task RefreshAsync()
    {
        if (!await _lock.WaitAsync(0))
        {
            return;
        }

        var hadSession = false;

        try
        {
            // With no current user but an access token present, the tokens are left in place
            // instead of refreshed.
            if (_profile.CurrentUser is null && _tokens.GetAccessToken() is not null)
            {
                KeepSession();
                return;
            }

            var slug = _profile.OrganizationSlug;
            var refresh = _tokens.GetRefreshToken();
            // Recorded before any call, so the outer catch knows whether a session existed to
            // lose.
            hadSession = !string.IsNullOrEmpty(refresh);

            if (string.IsNullOrEmpty(slug) || string.IsNullOrEmpty(refresh))
            {
                Fail(hadSession);
                return;
            }

            var (auth, scope) = DependencyResolver.GetServiceWithScope<AuthService>();

            try
            {
                var result = await auth.RefreshTokenAsync(
                    new RefreshTokenRequest(slug, refresh), registerUserActivity: false);

                if (result.IsSuccess && result.Data is not null)
                {
                    _tokens.SetRefreshToken(result.Data.RefreshToken);
                    _tokens.SetTokenExpiry(result.Data.ExpiresAt);
                    _profile.SetUser(result.Data.User, slug, result.Data.AccessToken);

                    await KeepStoredSessionCurrentAsync(result.Data);
                    return;
                }

                // A device mismatch leaves the session untouched instead of clearing it.
                if (result.ErrorCode == ErrorCode.RefreshTokenDeviceMismatch)
                {
                    KeepSession();
                    return;
                }

                Fail(hadSession);
            }
            finally
            {
                // The resolver's scope is disposed whether the call succeeded, failed or threw.
                scope.Dispose();
            }
        }
        catch (Exception ex) when (ex is HttpRequestException or TaskCanceledException)
        {
            KeepSession();
        }
        catch
        {
            Fail(hadSession);
        }
        finally
        {
            _lock.Release();
        }
    }

    private async Task KeepStoredSessionCurrentAsync(LoginResponse refreshed)
    {
        var vault = DependencyResolver.GetService<ISessionVault>();
        var stored = await vault.LoadAsync();
        // Only a stored session for the same user is overwritten, and the record copy keeps its
        // other fields.
        if (stored is null || stored.User.Id != refreshed.User.Id)
        {
            return;
        }

        await vault.SaveAsync(stored with
        {
            RefreshToken = refreshed.RefreshToken,
            AccessToken = refreshed.AccessToken,
            AccessTokenExpiresAt = refreshed.ExpiresAt,
            User = refreshed.User,
            StoredAt = DateTime.UtcNow,
        });
    }

private void KeepSession()
    {
        // Stores the current access token again, leaving the session as it is.
        var position = _tokens.GetAccessToken();
        if (position is not null)
        {
            _tokens.SetAccessToken(position);
        }
    }

    private void Fail(bool sessionLost)
    {
        // Both values are read before ClearTokens, because the decision depends on the profile
        // state at the time of failure. Tokens are cleared in every case. Navigation happens only
        // if a refresh token existed and a user was active: to lock when that user has a PIN,
        // otherwise to sign-out.
        var activeProfile = _profile.CurrentUser is not null;
        var persistedProfile = _profile.CurrentUser?.HasPin ?? false;
        _tokens.ClearTokens();

        if (!sessionLost || !activeProfile)
        {
            return;
        }

        MainThread.BeginInvokeOnMainThread(()
            => (persistedProfile ? Coordinator.Instance.LockAsync() : Coordinator.Instance.SignedOutAsync()).Forget());
    }
}
