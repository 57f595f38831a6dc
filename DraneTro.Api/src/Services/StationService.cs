/*
 * Gives typed list, get, create, update and delete calls for stations, each passing a path under
 * "/api/stations" to IApiClient and returning its ApiResult task unchanged.
 */
using DraneTro.Api.Core;
using DraneTro.Contracts.Catalog;

namespace DraneTro.Api.Services;

public class StationService
{
    private const string Base = "/api/stations";

    private readonly IApiClient _api;

    public StationService(IApiClient api) { _api = api; }

    public Task<ApiResult<List<StationDto>>> GetAllAsync()
        => _api.GetAsync<List<StationDto>>("/api/stations");

    /// <summary>
    /// Replace binds to the "/{id}" literal before the concatenation, so only that segment gets the
    /// id, and the result is then added after Base.
    /// </summary>
    public Task<ApiResult<StationDto>> GetByIdAsync(Guid id)
        => _api.GetAsync<StationDto>(Base + "/{id}".Replace("{id}", id.ToString()));

    public Task<ApiResult<StationDto>> CreateAsync(CreateStationRequest request)
        => _api.PostAsync<StationDto>("/api/stations", request);

    public Task<ApiResult<StationDto>> UpdateAsync(Guid id, UpdateStationRequest request)
        => _api.PutAsync<StationDto>(Base + "/{id}".Replace("{id}", id.ToString()), request);

    public Task<ApiResult<bool>> DeleteAsync(Guid id)
        => _api.DeleteAsync(Base + "/{id}".Replace("{id}", id.ToString()));
}
