/*
 * Forwards supplier create, read, update and delete calls to the injected IApiClient, one method
 * per REST call under /api/inventory/suppliers, and returns the client's task unchanged; the class
 * keeps no state besides that client, so calls need no order.
 */
using DraneTro.Api.Core;
using DraneTro.Contracts.Inventory;

namespace DraneTro.Api.Services;

public class SupplierService
{
    private readonly IApiClient _api;

    public SupplierService(IApiClient api) { _api = api; }

    public Task<ApiResult<List<SupplierDto>>> GetAllAsync()
        => _api.GetAsync<List<SupplierDto>>("/api/inventory/suppliers");

    /// <summary>
    /// Guid.ToString() gives the hyphenated 36-character form, e.g.
    /// /api/inventory/suppliers/3f2504e0-4f89-11d3-9a0c-0305e82c3301, which needs no URL escaping.
    /// </summary>
    public Task<ApiResult<SupplierDto>> GetByIdAsync(Guid id)
        => _api.GetAsync<SupplierDto>("/api/inventory/suppliers/{id}".Replace("{id}", id.ToString()));

    public Task<ApiResult<SupplierDto>> CreateAsync(CreateSupplierRequest request)
        => _api.PostAsync<SupplierDto>("/api/inventory/suppliers", request);

    public Task<ApiResult<SupplierDto>> UpdateAsync(Guid id, UpdateSupplierRequest request)
        => _api.PutAsync<SupplierDto>("/api/inventory/suppliers/{id}".Replace("{id}", id.ToString()), request);

    public Task<ApiResult<bool>> DeleteAsync(Guid id)
        => _api.DeleteAsync("/api/inventory/suppliers/{id}".Replace("{id}", id.ToString()));
}
