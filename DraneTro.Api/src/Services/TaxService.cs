/*
 * Exposes the tax-rate endpoints under /api/taxes as five one-line calls on the injected
 * IApiClient, each returning the client's task unchanged.
 */
using DraneTro.Api.Core;
using DraneTro.Contracts.Catalog;

namespace DraneTro.Api.Services;

/// <summary>
/// Manages tax rates. Uses DraneTro.Contracts.Catalog.TaxDto and
/// Contracts.Catalog.CreateTaxRequest / UpdateTaxRequest.
/// </summary>
public class TaxService
{
    private readonly IApiClient _api;

    public TaxService(IApiClient api) { _api = api; }

    public Task<ApiResult<List<TaxDto>>> GetAllAsync()
        => _api.GetAsync<List<TaxDto>>("/api/taxes");

    /// <summary>
    /// The Guid's default text replaces {id}, e.g. /api/taxes/3f2504e0-4f89-11d3-9a0c-0305e82c3301.
    /// </summary>
    public Task<ApiResult<TaxDto>> GetByIdAsync(Guid id)
        => _api.GetAsync<TaxDto>("/api/taxes/{id}".Replace("{id}", id.ToString()));

    public Task<ApiResult<TaxDto>> CreateAsync(CreateTaxRequest request)
        => _api.PostAsync<TaxDto>("/api/taxes", request);

    public Task<ApiResult<TaxDto>> UpdateAsync(Guid id, UpdateTaxRequest request)
        => _api.PutAsync<TaxDto>("/api/taxes/{id}".Replace("{id}", id.ToString()), request);

    /// <summary>
    /// Unlike the other calls, this one sends no body and gets back no DTO, only an
    /// ApiResult&lt;bool&gt;.
    /// </summary>
    public Task<ApiResult<bool>> DeleteAsync(Guid id)
        => _api.DeleteAsync("/api/taxes/{id}".Replace("{id}", id.ToString()));
}
