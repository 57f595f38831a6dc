/*
 * Provides create, read, update and delete for measurement units over /api/measurement-units. Each
 * method sends one request through the injected IApiClient and keeps no local state.
 */
using DraneTro.Api.Core;
using DraneTro.Contracts.Catalog;

namespace DraneTro.Api.Services;

/// <summary>
/// Measurement units of sale — typed CRUD wrappers over the backend's
/// <c>/api/measurement-units</c> endpoints.
/// </summary>
public class MeasurementUnitService
{
    private readonly IApiClient _api;

    public MeasurementUnitService(IApiClient api)
    {
        _api = api;
    }

    public Task<ApiResult<List<MeasurementUnitDto>>> GetAllAsync()
        => _api.GetAsync<List<MeasurementUnitDto>>("/api/measurement-units");

    public Task<ApiResult<MeasurementUnitDto>> GetByIdAsync(Guid id)
        => _api.GetAsync<MeasurementUnitDto>($"/api/measurement-units/{id}");

    public Task<ApiResult<MeasurementUnitDto>> CreateAsync(CreateMeasurementUnitRequest request)
        => _api.PostAsync<MeasurementUnitDto>("/api/measurement-units", request);

    /// <summary>
    /// The id goes in the route and the changes go in the request body, sent with PUT.
    /// </summary>
    public Task<ApiResult<MeasurementUnitDto>> UpdateAsync(Guid id, UpdateMeasurementUnitRequest request)
        => _api.PutAsync<MeasurementUnitDto>($"/api/measurement-units/{id}", request);

    /// <summary>
    /// Deletion yields ApiResult&lt;bool&gt; from the client, not the removed unit.
    /// </summary>
    public Task<ApiResult<bool>> DeleteAsync(Guid id)
        => _api.DeleteAsync($"/api/measurement-units/{id}");
}
