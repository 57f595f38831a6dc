/*
 * Covers user administration over the injected IApiClient: listing users, couriers and sessions,
 * fetching by id or role, adding, updating and deleting accounts, and changing password, status,
 * role, permissions and credentials. Each method is one call that fills {id} or {roleId} with Guid
 * text and returns the client's task unchanged. Actions without a result DTO use the non-generic
 * PostAsync or DeleteAsync and yield an ApiResult<bool>.
 */
using DraneTro.Api.Core;
using DraneTro.Contracts.Identity;

namespace DraneTro.Api.Services;

public class UserService
{
    /// <summary>
    /// Every method uses this field, and nothing else is stored, so the service keeps no per-user
    /// state.
    /// </summary>
    private readonly IApiClient _api;

    public UserService(IApiClient api) { _api = api; }

    /// <summary>
    /// Couriers come from their own endpoint as CourierDto, not from filtering GetAllAsync.
    /// </summary>
    public Task<ApiResult<List<CourierDto>>> GetCouriersAsync()
        => _api.GetAsync<List<CourierDto>>("/api/users/couriers");

    public Task<ApiResult<List<UserDto>>> GetAllAsync()
        => _api.GetAsync<List<UserDto>>("/api/users");

    public Task<ApiResult<UserDto>> GetByIdAsync(Guid id)
        => _api.GetAsync<UserDto>("/api/users/{id}".Replace("{id}", id.ToString()));

    /// <summary>
    /// A role id of 3f2504e0-4f89-11d3-9a0c-0305e82c3301 gives
    /// /api/users/role/3f2504e0-4f89-11d3-9a0c-0305e82c3301.
    /// </summary>
    public Task<ApiResult<List<UserDto>>> GetByRoleAsync(Guid roleId)
        => _api.GetAsync<List<UserDto>>("/api/users/role/{roleId}".Replace("{roleId}", roleId.ToString()));

    /// <summary>
    /// Adding a user returns an AddUserResponse, not the UserDto that UpdateAsync returns.
    /// </summary>
    public Task<ApiResult<AddUserResponse>> AddAsync(AddUserRequest request)
        => _api.PostAsync<AddUserResponse>("/api/users", request);

    public Task<ApiResult<UserDto>> UpdateAsync(Guid id, UpdateUserRequest request)
        => _api.PutAsync<UserDto>("/api/users/{id}".Replace("{id}", id.ToString()), request);

    /// <summary>
    /// Password, status and role changes each post to an action sub-path of the user and return
    /// only an ApiResult&lt;bool&gt; from the non-generic PostAsync.
    /// </summary>
    public Task<ApiResult<bool>> ChangePasswordAsync(Guid id, ChangePasswordRequest request)
        => _api.PostAsync("/api/users/{id}/change-password".Replace("{id}", id.ToString()), request);

    public Task<ApiResult<bool>> ChangeStatusAsync(Guid id, ChangeUserStatusRequest request)
        => _api.PostAsync("/api/users/{id}/change-status".Replace("{id}", id.ToString()), request);

    public Task<ApiResult<bool>> DeleteAsync(Guid id)
        => _api.DeleteAsync("/api/users/{id}".Replace("{id}", id.ToString()));

    /// <summary>
    /// Deletes through POST with the identifier in the request body, unlike DeleteAsync, which puts
    /// the Guid in the path and uses DELETE.
    /// </summary>
    public Task<ApiResult<bool>> DeleteByIdentifierAsync(DeleteUserRequest request)
        => _api.PostAsync("/api/users/delete-by-identifier", request);

    /// <summary>
    /// Reads the same /permissions path that UpdatePermissionsAsync writes; the two differ only in
    /// verb and body.
    /// </summary>
    public Task<ApiResult<UserPermissionsDto>> GetPermissionsAsync(Guid id)
        => _api.GetAsync<UserPermissionsDto>(
            "/api/users/{id}/permissions".Replace("{id}", id.ToString()));

    public Task<ApiResult<UserPermissionsDto>> UpdatePermissionsAsync(Guid id, UpdateUserPermissionsRequest request)
        => _api.PutAsync<UserPermissionsDto>(
            "/api/users/{id}/permissions".Replace("{id}", id.ToString()), request);

    /// <summary>
    /// The path has no placeholder, so the same request is sent whichever user is being edited.
    /// </summary>
    public Task<ApiResult<AvailablePermissionsDto>> GetAvailablePermissionsAsync()
        => _api.GetAsync<AvailablePermissionsDto>("/api/users/permissions/available");

    public Task<ApiResult<bool>> ChangeRoleAsync(Guid id, ChangeRoleRequest request)
        => _api.PostAsync("/api/users/{id}/change-role".Replace("{id}", id.ToString()), request);

    /// <summary>Sets the calling user's login PIN.</summary>
    public Task<ApiResult<bool>> SetPinAsync(SetPinRequest request)
        => _api.PostAsync("/api/users/me/pin", request);

    /// <summary>Sets the login credentials of a staff account.</summary>
    public Task<ApiResult<bool>> SetStaffCredentialsAsync(Guid id, SetStaffCredentialsRequest request)
        => _api.PostAsync("/api/users/{id}/staff-credentials".Replace("{id}", id.ToString()), request);

    /// <summary>
    /// Generates and returns a fresh set of login credentials for the specified user.
    /// </summary>
    public Task<ApiResult<ResetCredentialsResponse>> ResetCredentialsAsync(Guid id)
        => _api.PostAsync<ResetCredentialsResponse>("/api/users/{id}/reset-credentials".Replace("{id}", id.ToString()), null);

    /// <summary>
    /// Generates fresh login credentials for the calling user.
    /// </summary>
    public Task<ApiResult<ResetCredentialsResponse>> ResetMyCredentialsAsync()
        => _api.PostAsync<ResetCredentialsResponse>("/api/users/me/reset-credentials", null);

    /// <summary>Every user's last login activity.</summary>
    public Task<ApiResult<List<UserSessionDto>>> GetAllSessionsAsync()
        => _api.GetAsync<List<UserSessionDto>>("/api/users/sessions");

    /// <summary>
    /// Approves access for the specified user account.
    /// </summary>
    public Task<ApiResult<bool>> ApproveAccessAsync(Guid id)
        => _api.PostAsync("/api/users/{id}/approve-access".Replace("{id}", id.ToString()), null);
}
