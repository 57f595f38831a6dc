/*
 * Maps allergen operations onto REST endpoints under /api/allergens through the shared IApiClient.
 * Each method returns the client's task directly, so the caller awaits it and receives an
 * ApiResult. Besides create, read, update and delete, the class links an allergen to offer items
 * and to modifiers.
 */
using DraneTro.Api.Core;
using DraneTro.Contracts.Catalog;

namespace DraneTro.Api.Services;

public class AllergenService
{
    private readonly IApiClient _api;

    public AllergenService(IApiClient api) => _api = api;

    public Task<ApiResult<List<AllergenDto>>> GetAllAsync()
        => _api.GetAsync<List<AllergenDto>>("/api/allergens");

    public Task<ApiResult<AllergenDto>> GetByIdAsync(Guid id)
        => _api.GetAsync<AllergenDto>($"/api/allergens/{id}");

    public Task<ApiResult<AllergenDto>> CreateAsync(CreateAllergenRequest request)
        => _api.PostAsync<AllergenDto>("/api/allergens", request);

    public Task<ApiResult<AllergenDto>> UpdateAsync(Guid id, UpdateAllergenRequest request)
        => _api.PutAsync<AllergenDto>($"/api/allergens/{id}", request);

    public Task<ApiResult<bool>> DeleteAsync(Guid id)
        => _api.DeleteAsync($"/api/allergens/{id}");

    /// <summary>
    /// Linking posts with no body to a nested path, and the matching unassign method sends DELETE
    /// to that same path, so each assign and unassign pair shares one route.
    /// </summary>
    public Task<ApiResult<bool>> AssignToOfferItemAsync(Guid allergenId, Guid offerItemId)
        => _api.PostAsync($"/api/allergens/{allergenId}/offer-items/{offerItemId}");

    public Task<ApiResult<bool>> UnassignFromOfferItemAsync(Guid allergenId, Guid offerItemId)
        => _api.DeleteAsync($"/api/allergens/{allergenId}/offer-items/{offerItemId}");

    public Task<ApiResult<bool>> AssignToModifierAsync(Guid allergenId, Guid modifierId)
        => _api.PostAsync($"/api/allergens/{allergenId}/modifiers/{modifierId}");

    public Task<ApiResult<bool>> UnassignFromModifierAsync(Guid allergenId, Guid modifierId)
        => _api.DeleteAsync($"/api/allergens/{allergenId}/modifiers/{modifierId}");
}
