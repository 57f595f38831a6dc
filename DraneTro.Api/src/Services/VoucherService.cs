/*
 * Exposes voucher CRUD and lookup by code under /api/vouchers through the injected IApiClient,
 * each method being one delegated call that returns the client's task.
 */
using DraneTro.Api.Core;
using DraneTro.Contracts.Order;

namespace DraneTro.Api.Services;

public class VoucherService
{
    private readonly IApiClient _api;

    public VoucherService(IApiClient api) { _api = api; }

    public Task<ApiResult<List<VoucherDto>>> GetAllAsync()
        => _api.GetAsync<List<VoucherDto>>("/api/vouchers");

    public Task<ApiResult<VoucherDto>> GetByIdAsync(Guid id)
        => _api.GetAsync<VoucherDto>("/api/vouchers/{id}".Replace("{id}", id.ToString()));

    /// <summary>
    /// A free-text code, unlike the Guid paths, is escaped first: "A B/1" becomes A%20B%2F1, so its
    /// slash stays inside one segment. A null code makes EscapeDataString throw.
    /// </summary>
    public Task<ApiResult<VoucherDto>> GetByCodeAsync(string code)
        => _api.GetAsync<VoucherDto>("/api/vouchers/code/{code}".Replace("{code}", Uri.EscapeDataString(code)));

    public Task<ApiResult<VoucherDto>> CreateAsync(CreateVoucherRequest request)
        => _api.PostAsync<VoucherDto>("/api/vouchers", request);

    public Task<ApiResult<VoucherDto>> UpdateAsync(Guid id, UpdateVoucherRequest request)
        => _api.PutAsync<VoucherDto>("/api/vouchers/{id}".Replace("{id}", id.ToString()), request);

    public Task<ApiResult<bool>> DeleteAsync(Guid id)
        => _api.DeleteAsync("/api/vouchers/{id}".Replace("{id}", id.ToString()));
}
