/*
 * Calls the authentication endpoints under /api/auth through IApiClient, covering login,
 * registration, token refresh and revocation, the current user, logout, email confirmation,
 * password reset and contact requests. Login, register, sign-up, PIN login and the uniqueness
 * check pass silent: false explicitly. Token refresh picks its silent flag from whether the call
 * counts as user activity. The optional IUserActivityService is used only by RefreshTokenAsync.
 */
using DraneTro.Api.Core;
using DraneTro.Contracts.Identity;
using DraneTro.Lib.Services;

namespace DraneTro.Api.Services;

public class AuthService
{
    private readonly IApiClient _api;
    /// <summary>
    /// Null when no activity service is available; the constructor's null default lets DI build
    /// this class without one.
    /// </summary>
    private readonly IUserActivityService? _activity;

    public AuthService(IApiClient api, IUserActivityService? activity = null) => (_api, _activity) = (api, activity);

    public Task<ApiResult<LoginResponse>> LoginAsync(LoginRequest request)
        => _api.PostAsync<LoginResponse>("/api/auth/login", request, silent: false);

    public Task<ApiResult<LoginResponse>> RegisterAsync(RegisterRequest request)
        => _api.PostAsync<LoginResponse>("/api/auth/register", request, silent: false);

    public Task<ApiResult<SignUpResponse>> SignUpAsync(SignUpRequest request)
        => _api.PostAsync<SignUpResponse>("/api/auth/sign-up", request, silent: false);

    /// <summary>
    /// A background token refresh (registerUserActivity false) is sent silent and, as background
    /// work, does not count as user activity.
    /// </summary>
    public async Task<ApiResult<LoginResponse>> RefreshTokenAsync(RefreshTokenRequest request, bool registerUserActivity = true)
    {
        // A using declaration on null is allowed and disposes nothing, so a scope exists only for
        // background refreshes when an activity service is present. It stays open until the
        // awaited request completes.
        using var background = registerUserActivity ? null : _activity?.BeginBackgroundWork();
        // silent is the inverse of registerUserActivity, so a default call with true sends silent:
        // false.
        return await _api.PostAsync<LoginResponse>("/api/auth/refresh", request, silent: !registerUserActivity);
    }

    public Task<ApiResult<bool>> RevokeTokenAsync(RefreshTokenRequest request)
        => _api.PostAsync("/api/auth/revoke", request);

    public Task<ApiResult<UserDto>> GetCurrentUserAsync()
        => _api.GetAsync<UserDto>("/api/auth/me");

    public Task<ApiResult<LoginResponse>> PinLoginAsync(PinLoginRequest request)
        => _api.PostAsync<LoginResponse>("/api/auth/login-pin", request, silent: false);

    public Task<ApiResult<bool>> LogoutAsync()
        => _api.PostAsync("/api/auth/logout");

    public Task<ApiResult<CheckUserUniqueResponse>> CheckUserUniqueAsync(CheckUserUniqueRequest request)
      => _api.PostAsync<CheckUserUniqueResponse>("/api/auth/check-user-unique", request, silent: false);

    /// <summary>
    /// The token is escaped so that any reserved characters in it cannot break the query string.
    /// The Guid formats as hex digits and hyphens and needs no escaping.
    /// </summary>
    public Task<ApiResult<bool>> ConfirmEmailAsync(string token, Guid organizationId)
      => _api.GetAsync($"/api/auth/confirm-email?token={Uri.EscapeDataString(token)}&organizationId={organizationId}");

    public Task<ApiResult<bool>> ForgotPasswordAsync(ForgotPasswordRequest request)
      => _api.PostAsync("/api/auth/forgot-password", request);

    public Task<ApiResult<bool>> ResetPasswordAsync(ResetPasswordRequest request)
      => _api.PostAsync("/api/auth/reset-password", request);

    public Task<ApiResult<bool>> RequestAccessAsync(RequestAccessRequest request)
      => _api.PostAsync("/api/auth/request-access", request);

    public Task<ApiResult<bool>> ContactAsync(ContactRequest request)
      => _api.PostAsync("/api/auth/contact", request);
}
