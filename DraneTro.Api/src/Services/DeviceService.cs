/*
 * Typed wrappers over the injected IApiClient for the device endpoints, in four groups: the POS
 * tablet authorization handshake, persistent device trust through browser WebAuthn, offline staff
 * sign-in with PIN credential delivery and an attempt ledger, and management of trusted devices.
 * Every method only builds a route, attaches a request record as the body where one is taken, and
 * returns the client's task without awaiting it. Pending entries from both the authorization and
 * the trust queues come back as PendingDeviceAuthDto lists. Both status checks share
 * CheckAuthorizationStatusResponse.
 */
using DraneTro.Api.Core;
using DraneTro.Contracts.Identity;

namespace DraneTro.Api.Services;

public class DeviceService(IApiClient api)
{
    // ---- Sign-in Authorization Flow (POS tablets) ----
    // AllowAnonymous on the API side — the tablet has no operator JWT yet.
    public Task<ApiResult<RequestDeviceAuthorizationResponse>> RequestAuthorizationAsync(
        RequestDeviceAuthorizationRequest request) =>
        api.PostAsync<RequestDeviceAuthorizationResponse>("/api/devices/request-authorization", request);

    /// <summary>
    /// The secret key is escaped with Uri.EscapeDataString, so characters such as '/', '+' or '='
    /// stay within one path segment instead of splitting the route. GetTrustStatusAsync does the
    /// same on the trust route.
    /// </summary>
    public Task<ApiResult<CheckAuthorizationStatusResponse>> CheckAuthorizationStatusAsync(string secretKey) =>
        api.GetAsync<CheckAuthorizationStatusResponse>(
            $"/api/devices/authorization-status/{Uri.EscapeDataString(secretKey)}");

    /// <summary>
    /// The operator approval returns ApproveDeviceResponse, while the trust approval further down
    /// returns a TrustedDeviceDto.
    /// </summary>
    public Task<ApiResult<ApproveDeviceResponse>> ApproveAsync(ApproveDeviceRequest request) =>
        api.PostAsync<ApproveDeviceResponse>("/api/devices/approve", request);

    public Task<ApiResult<CompleteDeviceAuthorizationResponse>> CompleteAuthorizationAsync(
        CompleteDeviceAuthorizationRequest request) =>
        api.PostAsync<CompleteDeviceAuthorizationResponse>("/api/devices/complete-authorization", request);

    public Task<ApiResult<List<PendingDeviceAuthDto>>> GetPendingAsync() =>
        api.GetAsync<List<PendingDeviceAuthDto>>("/api/devices/pending");

    public Task<ApiResult<List<DeviceDto>>> GetAllAsync() =>
        api.GetAsync<List<DeviceDto>>("/api/devices");

    public Task<ApiResult<DeviceDto>> GetByIdAsync(Guid id) =>
        api.GetAsync<DeviceDto>($"/api/devices/{id}");

    /// <summary>
    /// This uses the untyped PostAsync with no body, which yields ApiResult&lt;bool&gt;.
    /// RevokeOfflineSignInAsync and RevokeTrustAsync follow the same form with their own routes.
    /// </summary>
    public Task<ApiResult<bool>> DeactivateAsync(Guid id) =>
        api.PostAsync($"/api/devices/{id}/deactivate");

    // ---- Persistent Device Trust (POS & Self-Order, browser WebAuthn) ----
    // Public endpoints (AllowAnonymous) — the device acts before it has an operator JWT.
    public Task<ApiResult<BeginWebAuthnResponse>> BeginTrustRegistrationAsync(
        BeginDeviceRegistrationRequest request) =>
        api.PostAsync<BeginWebAuthnResponse>("/api/devices/trust/register/begin", request);

    public Task<ApiResult<RequestDeviceTrustResponse>> RequestTrustAsync(
        RequestDeviceTrustRequest request) =>
        api.PostAsync<RequestDeviceTrustResponse>("/api/devices/trust/request", request);

    // Backend probes/sign-in (device-signed reauth linked to an operator login).
    public Task<ApiResult<BeginWebAuthnResponse>> BeginDeviceVerifyAsync() =>
        api.PostAsync<BeginWebAuthnResponse>("/api/devices/trust/verify/begin");

    /// <summary>
    /// Verification returns the same DeviceTrustSelfResponse shape as GetTrustSelfAsync.
    /// </summary>
    public Task<ApiResult<DeviceTrustSelfResponse>> VerifyDeviceAsync(VerifyDeviceRequest request) =>
        api.PostAsync<DeviceTrustSelfResponse>("/api/devices/trust/verify", request);

    public Task<ApiResult<CheckAuthorizationStatusResponse>> GetTrustStatusAsync(string secretKey) =>
        api.GetAsync<CheckAuthorizationStatusResponse>(
            $"/api/devices/trust/status/{Uri.EscapeDataString(secretKey)}");

    public Task<ApiResult<DeviceTrustSelfResponse>> GetTrustSelfAsync() =>
        api.GetAsync<DeviceTrustSelfResponse>("/api/devices/trust/self");

    public Task<ApiResult<TrustedDeviceDto>> ApproveTrustAsync(ApproveDeviceTrustRequest request) =>
        api.PostAsync<TrustedDeviceDto>("/api/devices/trust/approve", request);

    public Task<ApiResult<List<PendingDeviceAuthDto>>> GetTrustPendingAsync() =>
        api.GetAsync<List<PendingDeviceAuthDto>>("/api/devices/trust/pending");

    public Task<ApiResult<List<TrustedDeviceDto>>> GetTrustedDevicesAsync() =>
        api.GetAsync<List<TrustedDeviceDto>>("/api/devices/trusted");

    // ---- Offline Staff Sign-In — PIN Credential Delivery ----
    public Task<ApiResult<OfflineSignInDeviceDto>> EnableOfflineSignInAsync(
        EnableOfflineSignInRequest request) =>
        api.PostAsync<OfflineSignInDeviceDto>("/api/devices/offline-signin/enable", request);

    /// <summary>
    /// Backstage: enable + seal offline sign-in for one device, on that agent's
    /// behalf, from the approving browser.
    /// </summary>
    public Task<ApiResult<OfflineSignInDeviceDto>> EnableOfflineSignInForAgentAsync(
        Guid agentId, EnableOfflineSignInRequest request) =>
        api.PostAsync<OfflineSignInDeviceDto>(
            $"/api/devices/offline-signin/agents/{agentId}/enable", request);

    /// <summary>The calling device's offline-sign-in state.</summary>
    public Task<ApiResult<OfflineSignInSelfDto>> GetOfflineSignInSelfAsync() =>
        api.GetAsync<OfflineSignInSelfDto>("/api/devices/offline-signin/self");

    /// <summary>Management UI: every device with offline sign-in enabled.</summary>
    public Task<ApiResult<List<OfflineSignInDeviceDto>>> GetOfflineSignInDevicesAsync() =>
        api.GetAsync<List<OfflineSignInDeviceDto>>("/api/devices/offline-signin");

    /// <summary>
    /// The id here is placed in the offline sign-in route, separate from the trusted-device revoke
    /// route.
    /// </summary>
    public Task<ApiResult<bool>> RevokeOfflineSignInAsync(Guid id) =>
        api.PostAsync($"/api/devices/offline-signin/{id}/revoke");

    // ---- Offline Staff Sign-In — Brute-Force Attempt Ledger ----
    /// <summary>Flush counted offline PIN failures for one account.</summary>
    public Task<ApiResult<bool>> ReportOfflinePinAttemptsAsync(
        ReportOfflinePinAttemptsRequest request) =>
        api.PostAsync("/api/devices/offline-signin/attempts", request);

    /// <summary>
    /// The staff list comes back as a single OfflineStaffListDto, not as a list.
    /// </summary>
    public Task<ApiResult<OfflineStaffListDto>> GetOfflineStaffListAsync() =>
        api.GetAsync<OfflineStaffListDto>("/api/devices/offline-signin/staff-list");

    /// <summary>
    /// Permission changes are sent as a POST to the /permissions subroute rather than a PUT, and
    /// the updated TrustedDeviceDto is returned.
    /// </summary>
    public Task<ApiResult<TrustedDeviceDto>> UpdateTrustAsync(
        Guid id, UpdateDeviceTrustRequest request) =>
        api.PostAsync<TrustedDeviceDto>($"/api/devices/trusted/{id}/permissions", request);

    public Task<ApiResult<bool>> RevokeTrustAsync(Guid id) =>
        api.PostAsync($"/api/devices/trusted/{id}/revoke");
}
