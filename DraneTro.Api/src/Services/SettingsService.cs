/*
 * Reads and writes settings at user, role and organization scope under /api/settings through the
 * injected IApiClient. Single-setting upserts are wrapped in a one-item list before they are sent,
 * and keys in delete routes are percent-escaped.
 */
using DraneTro.Api.Core;
using DraneTro.Contracts.Identity;

namespace DraneTro.Api.Services;

public class SettingsService
{
    private readonly IApiClient _api;

    public SettingsService(IApiClient api) => _api = api;

    public Task<ApiResult<List<ResolvedSettingDto>>> GetResolvedAsync()
        => _api.GetAsync<List<ResolvedSettingDto>>("/api/settings");

    /// <summary>
    /// The non-generic PutAsync yields only a bool result; the single request is sent as a
    /// one-element list, the same body shape the plural method sends.
    /// </summary>
    public Task<ApiResult<bool>> UpsertMySettingAsync(UpsertSettingRequest request)
        => _api.PutAsync("/api/settings/me", new List<UpsertSettingRequest> { request });

    public Task<ApiResult<bool>> UpsertOrganizationSettingAsync(UpsertSettingRequest request)
        => _api.PutAsync("/api/settings/organization", new List<UpsertSettingRequest> { request });

    /// <summary>
    /// ToList copies the read-only list into a new List, so the body has the same type as the
    /// single-item calls.
    /// </summary>
    public Task<ApiResult<bool>> UpsertOrganizationSettingsAsync(IReadOnlyList<UpsertSettingRequest> requests)
        => _api.PutAsync("/api/settings/organization", requests.ToList());

    public Task<ApiResult<List<SettingDto>>> GetOrganizationAsync()
        => _api.GetAsync<List<SettingDto>>("/api/settings/organization");

    public Task<ApiResult<List<SettingDto>>> GetRoleAsync(Guid roleId)
        => _api.GetAsync<List<SettingDto>>("/api/settings/role/{roleId}".Replace("{roleId}", roleId.ToString()));

    public Task<ApiResult<bool>> UpsertRoleSettingAsync(Guid roleId, UpsertSettingRequest request)
        => _api.PutAsync("/api/settings/role/{roleId}".Replace("{roleId}", roleId.ToString()), new List<UpsertSettingRequest> { request });

    public Task<ApiResult<List<SettingDto>>> GetUserAsync(Guid userId)
        => _api.GetAsync<List<SettingDto>>("/api/settings/user/{userId}".Replace("{userId}", userId.ToString()));

    public Task<ApiResult<bool>> UpsertUserSettingAsync(Guid userId, UpsertSettingRequest request)
        => _api.PutAsync("/api/settings/user/{userId}".Replace("{userId}", userId.ToString()), new List<UpsertSettingRequest> { request });

    /// <summary>
    /// Escaping keeps a key such as a/b in one segment as a%2Fb, instead of adding a path level.
    /// </summary>
    public Task<ApiResult<bool>> DeleteOrganizationSettingAsync(string key)
        => _api.DeleteAsync("/api/settings/organization/{key}".Replace("{key}", Uri.EscapeDataString(key)));

    /// <summary>
    /// The role id is filled in before the key; a Guid string has no braces, so it cannot create a
    /// stray {key} marker.
    /// </summary>
    public Task<ApiResult<bool>> DeleteRoleSettingAsync(Guid roleId, string key)
        => _api.DeleteAsync("/api/settings/role/{roleId}/{key}".Replace("{roleId}", roleId.ToString()).Replace("{key}", Uri.EscapeDataString(key)));

    public Task<ApiResult<bool>> DeleteUserSettingAsync(Guid userId, string key)
        => _api.DeleteAsync("/api/settings/user/{userId}/{key}".Replace("{userId}", userId.ToString()).Replace("{key}", Uri.EscapeDataString(key)));
}
