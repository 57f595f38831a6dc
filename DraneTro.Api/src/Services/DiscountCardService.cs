/*
 * Exposes the discount card endpoints as typed calls through one shared IApiClient. Each method
 * builds a route and passes it straight on. There is no local state, caching or checking, so
 * results and failures come back exactly as the client's ApiResult reports them.
 */
using DraneTro.Api.Core;
using DraneTro.Contracts.Order;

namespace DraneTro.Api.Services;

/// <summary>
/// Discount cards — typed wrappers over the backend's <c>/api/discount-cards</c> endpoints.
/// </summary>
public class DiscountCardService
{
    private readonly IApiClient _api;

    public DiscountCardService(IApiClient api)
    {
        _api = api;
    }

    public Task<ApiResult<List<DiscountCardDto>>> GetAllAsync()
        => _api.GetAsync<List<DiscountCardDto>>("/api/discount-cards");

    /// <summary>
    /// Uses the full Contracts.Common name because only the Order contracts namespace is imported
    /// here; this call gets a DataVersionResponse instead of the card list.
    /// </summary>
    public Task<ApiResult<Contracts.Common.DataVersionResponse>> GetVersionAsync()
        => _api.GetAsync<Contracts.Common.DataVersionResponse>("/api/discount-cards/version");

    public Task<ApiResult<DiscountCardDto>> GetByIdAsync(Guid id)
        => _api.GetAsync<DiscountCardDto>($"/api/discount-cards/{id}");

    /// <summary>
    /// Looks a card up by the client's id, not the card id, and expects a single card back.
    /// </summary>
    public Task<ApiResult<DiscountCardDto>> GetByClientAsync(Guid clientId)
        => _api.GetAsync<DiscountCardDto>($"/api/discount-cards/by-client/{clientId}");

    public Task<ApiResult<DiscountCardUsageDto>> GetUsageAsync(Guid id)
        => _api.GetAsync<DiscountCardUsageDto>($"/api/discount-cards/{id}/usage");

    public Task<ApiResult<DiscountCardDto>> CreateAsync(CreateDiscountCardRequest request)
        => _api.PostAsync<DiscountCardDto>("/api/discount-cards", request);

    public Task<ApiResult<DiscountCardDto>> UpdateAsync(Guid id, UpdateDiscountCardRequest request)
        => _api.PutAsync<DiscountCardDto>($"/api/discount-cards/{id}", request);

    public Task<ApiResult<bool>> DeleteAsync(Guid id)
        => _api.DeleteAsync($"/api/discount-cards/{id}");
}
