/*
 * Wraps the supplier-item endpoints: list items for a product, update, move to another product,
 * split off a product, find similar products, and delete. Each call returns the IApiClient task
 * unchanged.
 */
using DraneTro.Api.Core;
using DraneTro.Contracts.Inventory;

namespace DraneTro.Api.Services;

public class SupplierItemService
{
    private const string Base = "/api/inventory/supplier-items";

    private readonly IApiClient _api;

    public SupplierItemService(IApiClient api) { _api = api; }

    /// <summary>
    /// The product filter travels as a query parameter rather than as a path segment.
    /// </summary>
    public Task<ApiResult<List<SupplierItemDto>>> GetByProductAsync(Guid productId)
        => _api.GetAsync<List<SupplierItemDto>>($"{Base}?productId={productId}");

    public Task<ApiResult<SupplierItemDto>> UpdateAsync(Guid id, UpdateSupplierItemRequest request)
        => _api.PutAsync<SupplierItemDto>(Base + "/{id}".Replace("{id}", id.ToString()), request);

    /// <summary>
    /// The bare target product id is wrapped into a MoveSupplierItemRequest body and POSTed to the
    /// item's "/move" route.
    /// </summary>
    public Task<ApiResult<SupplierItemDto>> MoveAsync(Guid id, Guid productId)
        => _api.PostAsync<SupplierItemDto>(
            Base + "/{id}/move".Replace("{id}", id.ToString()),
            new MoveSupplierItemRequest(productId));

    /// <summary>
    /// Split returns a ProductDto, not a supplier item, so callers get back a product record.
    /// </summary>
    public Task<ApiResult<ProductDto>> SplitAsync(Guid id, SplitSupplierItemRequest request)
        => _api.PostAsync<ProductDto>(Base + "/{id}/split".Replace("{id}", id.ToString()), request);

    public Task<ApiResult<List<ProductMatchDto>>> GetSimilarProductsAsync(Guid id)
        => _api.GetAsync<List<ProductMatchDto>>(Base + "/{id}/similar-products".Replace("{id}", id.ToString()));

    public Task<ApiResult<bool>> DeleteAsync(Guid id)
        => _api.DeleteAsync(Base + "/{id}".Replace("{id}", id.ToString()));
}
