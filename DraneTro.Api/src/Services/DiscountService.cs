/*
 * Maps catalog discount create, read, update and delete onto the /api/discounts routes through the
 * injected IApiClient. It sends one call per method, keeps no state of its own, and interpolates
 * ids in Guid's default hyphenated form.
 */
using DraneTro.Api.Core;
using DraneTro.Contracts.Order;

namespace DraneTro.Api.Services;

/// <summary>
/// Catalog discounts — typed wrappers over the backend's <c>/api/discounts</c>
/// CRUD endpoints.
/// </summary>
public class DiscountService
{
    private readonly IApiClient _api;

    public DiscountService(IApiClient api)
    {
        _api = api;
    }

    public Task<ApiResult<List<DiscountDto>>> GetAllAsync()
        => _api.GetAsync<List<DiscountDto>>("/api/discounts");

    public Task<ApiResult<DiscountDto>> GetByIdAsync(Guid id)
        => _api.GetAsync<DiscountDto>($"/api/discounts/{id}");

    public Task<ApiResult<DiscountDto>> CreateAsync(CreateDiscountRequest request)
        => _api.PostAsync<DiscountDto>("/api/discounts", request);

    public Task<ApiResult<DiscountDto>> UpdateAsync(Guid id, UpdateDiscountRequest request)
        => _api.PutAsync<DiscountDto>($"/api/discounts/{id}", request);

    /// <summary>
    /// Unlike the other methods, this one names no response type; its bool result comes from the
    /// client's DeleteAsync.
    /// </summary>
    public Task<ApiResult<bool>> DeleteAsync(Guid id)
        => _api.DeleteAsync($"/api/discounts/{id}");
}
