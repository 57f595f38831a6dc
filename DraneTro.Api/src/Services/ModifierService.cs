/*
 * Wraps the endpoints for modifiers handled individually rather than through groups, each method
 * making one call on the injected IApiClient. Guid values are put into route templates with string
 * Replace, and the client's task is returned without awaiting. Method for method it mirrors the
 * group service, with an alcohol category setter added.
 */
using DraneTro.Api.Core;
using DraneTro.Contracts.Catalog;
using DraneTro.Contracts.Common;

namespace DraneTro.Api.Services;

public class ModifierService
{
    private readonly IApiClient _api;
    public ModifierService(IApiClient api) { _api = api; }

    /// <summary>
    /// Lists the modifiers linked directly to one offer item under the /api/modifiers prefix, apart
    /// from those reached through groups.
    /// </summary>
    public Task<ApiResult<List<ModifierDto>>> GetByOfferItemAsync(Guid offerItemId)
        => _api.GetAsync<List<ModifierDto>>("/api/modifiers/offer-item/{offerItemId}".Replace("{offerItemId}", offerItemId.ToString()));

    public Task<ApiResult<ModifierDto>> GetByIdAsync(Guid id)
        => _api.GetAsync<ModifierDto>("/api/modifiers/{id}".Replace("{id}", id.ToString()));

    public Task<ApiResult<ModifierDto>> CreateAsync(CreateModifierRequest request)
        => _api.PostAsync<ModifierDto>("/api/modifiers", request);

    public Task<ApiResult<ModifierDto>> UpdateAsync(Guid id, UpdateModifierRequest request)
        => _api.PutAsync<ModifierDto>("/api/modifiers/{id}".Replace("{id}", id.ToString()), request);

    public Task<ApiResult<bool>> DeleteAsync(Guid id)
        => _api.DeleteAsync("/api/modifiers/{id}".Replace("{id}", id.ToString()));

    /// <summary>
    /// The nullable category is wrapped in SetAlcoholCategoryRequest and sent as it is, so a null
    /// value travels inside the body; the updated modifier comes back.
    /// </summary>
    public Task<ApiResult<ModifierDto>> SetAlcoholCategoryAsync(Guid id, AlcoholCategory? category)
        => _api.PutAsync<ModifierDto>("/api/modifiers/{id}/alcohol-category".Replace("{id}", id.ToString()), new SetAlcoholCategoryRequest(category));

    public Task<ApiResult<List<ModifierDto>>> GetAllAsync()
        => _api.GetAsync<List<ModifierDto>>("/api/modifiers");

    /// <summary>
    /// Both ids are in the route, so the POST body is null.
    /// </summary>
    public Task<ApiResult<bool>> AssignToOfferItemAsync(Guid id, Guid offerItemId)
        => _api.PostAsync("/api/modifiers/{id}/offer-items/{offerItemId}"
            .Replace("{id}", id.ToString()).Replace("{offerItemId}", offerItemId.ToString()), null);

    public Task<ApiResult<bool>> UnassignFromOfferItemAsync(Guid id, Guid offerItemId)
        => _api.DeleteAsync("/api/modifiers/{id}/offer-items/{offerItemId}"
            .Replace("{id}", id.ToString()).Replace("{offerItemId}", offerItemId.ToString()));

    /// <summary>
    /// The whole ordered list for the offer item goes in one PUT body.
    /// </summary>
    public Task<ApiResult<bool>> ReorderOnOfferItemAsync(Guid offerItemId, IReadOnlyList<ReorderModifierRequest> request)
        => _api.PutAsync("/api/modifiers/offer-items/{offerItemId}/reorder".Replace("{offerItemId}", offerItemId.ToString()), request);
}
