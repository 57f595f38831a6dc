/*
 * Maps role listing, lookup, creation, update and deletion onto /api/roles through the injected
 * IApiClient and returns its task directly; the class holds no state of its own.
 */
using DraneTro.Api.Core;
using DraneTro.Contracts.Identity;

namespace DraneTro.Api.Services;

public class RoleService
{
    private readonly IApiClient _api;

    public RoleService(IApiClient api) => _api = api;

    public Task<ApiResult<List<RoleDto>>> GetAllAsync()
        => _api.GetAsync<List<RoleDto>>("/api/roles");

    public Task<ApiResult<RoleDto>> GetByIdAsync(Guid id)
        => _api.GetAsync<RoleDto>("/api/roles/{id}".Replace("{id}", id.ToString()));

    public Task<ApiResult<RoleDto>> CreateAsync(CreateRoleRequest request)
        => _api.PostAsync<RoleDto>("/api/roles", request);

    public Task<ApiResult<RoleDto>> UpdateAsync(Guid id, UpdateRoleRequest request)
        => _api.PutAsync<RoleDto>("/api/roles/{id}".Replace("{id}", id.ToString()), request);

    public Task<ApiResult<bool>> DeleteAsync(Guid id)
        => _api.DeleteAsync("/api/roles/{id}".Replace("{id}", id.ToString()));
}
