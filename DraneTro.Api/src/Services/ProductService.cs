/*
 * Wraps the inventory product endpoints of the injected IApiClient. It also wraps two lookups, for
 * measurement units and for categories, that a product form can draw on. Each method makes one
 * call and returns its task unchanged, and the class holds no state besides the client.
 */
using DraneTro.Api.Core;
using DraneTro.Contracts.Catalog;
using DraneTro.Contracts.Inventory;

namespace DraneTro.Api.Services;

public class ProductService(IApiClient api)
{
    private readonly IApiClient _api = api;

    public Task<ApiResult<List<ProductDto>>> GetAllAsync()
        => _api.GetAsync<List<ProductDto>>("/api/inventory/products");

    public Task<ApiResult<ProductDto>> GetByIdAsync(Guid id)
        => _api.GetAsync<ProductDto>($"/api/inventory/products/{id}");

    public Task<ApiResult<ProductDto>> CreateAsync(CreateProductRequest request)
        => _api.PostAsync<ProductDto>("/api/inventory/products", request);

    public Task<ApiResult<ProductDto>> UpdateAsync(Guid id, UpdateProductRequest request)
        => _api.PutAsync<ProductDto>($"/api/inventory/products/{id}", request);

    public Task<ApiResult<bool>> DeleteAsync(Guid id)
        => _api.DeleteAsync($"/api/inventory/products/{id}");

    public Task<ApiResult<List<MeasurementUnitDto>>> GetUnitsAsync()
        => _api.GetAsync<List<MeasurementUnitDto>>("/api/inventory/units");

    /// <summary>
    /// Hits the same endpoint as ProductCategoryService.GetAllAsync and returns the same DTO list.
    /// </summary>
    public Task<ApiResult<List<ProductCategoryDto>>> GetCategoriesAsync()
        => _api.GetAsync<List<ProductCategoryDto>>("/api/inventory/categories");
}
