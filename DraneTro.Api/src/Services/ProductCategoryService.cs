/*
 * Maps create, read, update and delete of inventory product categories onto the
 * /api/inventory/categories endpoints of the injected IApiClient. Each method forwards a single
 * call and returns its task unchanged.
 */
using System.Net.Http;
using DraneTro.Api.Core;
using DraneTro.Contracts.Inventory;

namespace DraneTro.Api.Services;

public class ProductCategoryService(IApiClient api)
{
    private readonly IApiClient _api = api;

    public Task<ApiResult<List<ProductCategoryDto>>> GetAllAsync()
        => _api.GetAsync<List<ProductCategoryDto>>("/api/inventory/categories");

    public Task<ApiResult<ProductCategoryDto>> CreateAsync(CreateProductCategoryRequest request)
        => _api.PostAsync<ProductCategoryDto>("/api/inventory/categories", request);

    public Task<ApiResult<ProductCategoryDto>> UpdateAsync(Guid id, UpdateProductCategoryRequest request)
        => _api.PutAsync<ProductCategoryDto>($"/api/inventory/categories/{id}", request);

    /// <summary>
    /// Deletion reports only success as a bool, with no category returned.
    /// </summary>
    public Task<ApiResult<bool>> DeleteAsync(Guid id)
        => _api.DeleteAsync($"/api/inventory/categories/{id}");
}
