/*
 * Wraps the modifier group endpoints on the shared IApiClient, one HTTP call per method. Each
 * route is built by putting Guid values into a path template with string Replace. Guid.ToString()
 * gives the hyphenated hex form, which needs no URL escaping. Every method returns the client's
 * task without awaiting it, so the ApiResult the client produces reaches the caller unchanged.
 * Besides the injected client, the class keeps no state.
 */
using DraneTro.Api.Core;
using DraneTro.Contracts.Catalog;

namespace DraneTro.Api.Services;

public class ModifierGroupService
{
    private readonly IApiClient _api;
    public ModifierGroupService(IApiClient api) { _api = api; }

    /// <summary>
    /// Returns only the groups linked to one offer item; GetAllAsync below returns every group
    /// without a filter.
    /// </summary>
    public Task<ApiResult<List<ModifierGroupDto>>> GetByOfferItemAsync(Guid offerItemId)
        => _api.GetAsync<List<ModifierGroupDto>>("/api/modifier-groups/offer-item/{offerItemId}".Replace("{offerItemId}", offerItemId.ToString()));

    public Task<ApiResult<ModifierGroupDto>> GetByIdAsync(Guid id)
        => _api.GetAsync<ModifierGroupDto>("/api/modifier-groups/{id}".Replace("{id}", id.ToString()));

    public Task<ApiResult<ModifierGroupDto>> CreateAsync(CreateModifierGroupRequest request)
        => _api.PostAsync<ModifierGroupDto>("/api/modifier-groups", request);

    public Task<ApiResult<ModifierGroupDto>> UpdateAsync(Guid id, UpdateModifierGroupRequest request)
        => _api.PutAsync<ModifierGroupDto>("/api/modifier-groups/{id}".Replace("{id}", id.ToString()), request);

    /// <summary>
    /// The non-generic DeleteAsync reports success as ApiResult&lt;bool&gt; and carries no DTO
    /// back.
    /// </summary>
    public Task<ApiResult<bool>> DeleteAsync(Guid id)
        => _api.DeleteAsync("/api/modifier-groups/{id}".Replace("{id}", id.ToString()));

    /// <summary>
    /// The new modifier belongs to the group given in the route, not in the request body.
    /// </summary>
    public Task<ApiResult<ModifierDto>> AddModifierAsync(Guid groupId, AddGroupModifierRequest request)
        => _api.PostAsync<ModifierDto>("/api/modifier-groups/{groupId}/modifiers".Replace("{groupId}", groupId.ToString()), request);

    /// <summary>
    /// The update body reuses AddGroupModifierRequest. The two placeholders are distinct tokens, so
    /// the order of the Replace calls does not matter: group g and modifier m give
    /// /api/modifier-groups/g/modifiers/m.
    /// </summary>
    public Task<ApiResult<ModifierDto>> UpdateModifierAsync(Guid groupId, Guid modifierId, AddGroupModifierRequest request)
        => _api.PutAsync<ModifierDto>("/api/modifier-groups/{groupId}/modifiers/{id}".Replace("{groupId}", groupId.ToString()).Replace("{id}", modifierId.ToString()), request);

    public Task<ApiResult<bool>> DeleteModifierAsync(Guid groupId, Guid modifierId)
        => _api.DeleteAsync("/api/modifier-groups/{groupId}/modifiers/{id}".Replace("{groupId}", groupId.ToString()).Replace("{id}", modifierId.ToString()));

    public Task<ApiResult<List<ModifierGroupDto>>> GetAllAsync()
        => _api.GetAsync<List<ModifierGroupDto>>("/api/modifier-groups");

    /// <summary>
    /// Linking a group to an offer item sends a null body, because both ids travel in the route;
    /// the non-generic PostAsync yields ApiResult&lt;bool&gt;.
    /// </summary>
    public Task<ApiResult<bool>> AssignToOfferItemAsync(Guid id, Guid offerItemId)
        => _api.PostAsync("/api/modifier-groups/{id}/offer-items/{offerItemId}"
            .Replace("{id}", id.ToString()).Replace("{offerItemId}", offerItemId.ToString()), null);

    /// <summary>
    /// Reverses AssignToOfferItemAsync with DELETE on the same route.
    /// </summary>
    public Task<ApiResult<bool>> UnassignFromOfferItemAsync(Guid id, Guid offerItemId)
        => _api.DeleteAsync("/api/modifier-groups/{id}/offer-items/{offerItemId}"
            .Replace("{id}", id.ToString()).Replace("{offerItemId}", offerItemId.ToString()));

    /// <summary>
    /// Sends the whole list of group positions for one offer item in a single PUT.
    /// </summary>
    public Task<ApiResult<bool>> ReorderOnOfferItemAsync(Guid offerItemId, IReadOnlyList<ReorderModifierGroupRequest> request)
        => _api.PutAsync("/api/modifier-groups/offer-items/{offerItemId}/reorder".Replace("{offerItemId}", offerItemId.ToString()), request);

    /// <summary>
    /// Reorders the modifiers inside one group, unlike ReorderOnOfferItemAsync, which orders the
    /// groups themselves.
    /// </summary>
    public Task<ApiResult<bool>> ReorderGroupModifiersAsync(Guid groupId, IReadOnlyList<ReorderModifierRequest> request)
        => _api.PutAsync("/api/modifier-groups/{groupId}/modifiers/reorder".Replace("{groupId}", groupId.ToString()), request);
}
