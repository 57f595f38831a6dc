/*
 * Maps table-management calls onto the injected IApiClient. These cover a data version check,
 * floor-plan CRUD with layout saving and reordering, tables nested under their floor plan, and
 * per-table unavailability windows. Each method is one delegated call that builds its path by
 * putting Guid text in place of placeholders, and it returns the client's task unchanged. The
 * class holds no state besides the client. Table calls take the floor plan's id as well as the
 * table's, while unavailability calls take the table's id alone.
 */
using DraneTro.Api.Core;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.TMS;

namespace DraneTro.Api.Services;

/// <summary>
/// Typed client for the Table Management (TMS) endpoints.
/// </summary>
public class TmsService
{
    private readonly IApiClient _api;

    public TmsService(IApiClient api) { _api = api; }

    // ----- Versioning (dirty flag) -----------------------------------------

    public Task<ApiResult<DataVersionResponse>> GetVersionAsync()
        => _api.GetAsync<DataVersionResponse>("/api/tms/version");

    // ----- Floor plans -----------------------------------------------------

    public Task<ApiResult<List<FloorPlanDto>>> GetAllFloorPlansAsync()
        => _api.GetAsync<List<FloorPlanDto>>("/api/tms/floor-plans");

    public Task<ApiResult<FloorPlanDto>> GetFloorPlanAsync(Guid id)
        => _api.GetAsync<FloorPlanDto>("/api/tms/floor-plans/{id}".Replace("{id}", id.ToString()));

    public Task<ApiResult<FloorPlanDto>> CreateFloorPlanAsync(CreateFloorPlanRequest request)
        => _api.PostAsync<FloorPlanDto>("/api/tms/floor-plans", request);

    public Task<ApiResult<FloorPlanDto>> UpdateFloorPlanAsync(Guid id, UpdateFloorPlanRequest request)
        => _api.PutAsync<FloorPlanDto>("/api/tms/floor-plans/{id}".Replace("{id}", id.ToString()), request);

    public Task<ApiResult<bool>> DeleteFloorPlanAsync(Guid id)
        => _api.DeleteAsync("/api/tms/floor-plans/{id}".Replace("{id}", id.ToString()));

    /// <summary>
    /// The layout goes to its own /layout sub-path with SaveFloorPlanLayoutRequest, apart from
    /// UpdateFloorPlanAsync, though both return a FloorPlanDto.
    /// </summary>
    public Task<ApiResult<FloorPlanDto>> SaveLayoutAsync(Guid id, SaveFloorPlanLayoutRequest request)
        => _api.PutAsync<FloorPlanDto>("/api/tms/floor-plans/{id}/layout".Replace("{id}", id.ToString()), request);

    /// <summary>
    /// No id goes in the path; the whole ordering travels in the request body, and the non-generic
    /// PutAsync gives only an ApiResult&lt;bool&gt;.
    /// </summary>
    public Task<ApiResult<bool>> ReorderFloorPlansAsync(ReorderFloorPlansRequest request)
        => _api.PutAsync("/api/tms/floor-plans/reorder", request);

    // ----- Tables ----------------------------------------------------------

    public Task<ApiResult<List<FloorTableDto>>> GetTablesAsync(Guid floorPlanId)
        => _api.GetAsync<List<FloorTableDto>>("/api/tms/floor-plans/{floorPlanId}/tables".Replace("{floorPlanId}", floorPlanId.ToString()));

    public Task<ApiResult<FloorTableDto>> AddTableAsync(Guid floorPlanId, CreateTableRequest request)
        => _api.PostAsync<FloorTableDto>("/api/tms/floor-plans/{floorPlanId}/tables".Replace("{floorPlanId}", floorPlanId.ToString()), request);

    /// <summary>
    /// The two Replace calls run in sequence. Their order does not matter, because Guid text never
    /// contains braces. For example, plan a and table b give /api/tms/floor-plans/a/tables/b.
    /// </summary>
    public Task<ApiResult<FloorTableDto>> UpdateTableAsync(Guid floorPlanId, Guid tableId, UpdateTableRequest request)
        => _api.PutAsync<FloorTableDto>("/api/tms/floor-plans/{floorPlanId}/tables/{tableId}"
            .Replace("{floorPlanId}", floorPlanId.ToString()).Replace("{tableId}", tableId.ToString()), request);

    /// <summary>
    /// Deleting a table needs both ids in the same nested path as the update.
    /// </summary>
    public Task<ApiResult<bool>> DeleteTableAsync(Guid floorPlanId, Guid tableId)
        => _api.DeleteAsync("/api/tms/floor-plans/{floorPlanId}/tables/{tableId}"
            .Replace("{floorPlanId}", floorPlanId.ToString()).Replace("{tableId}", tableId.ToString()));

    // ----- Reservation table-availability (out-of-service ranges) ----------

    /// <summary>All tables that currently have an unavailability window configured.</summary>
    public Task<ApiResult<List<TableUnavailabilityDto>>> GetAllUnavailabilitiesAsync()
        => _api.GetAsync<List<TableUnavailabilityDto>>("/api/tms/unavailabilities");

    /// <summary>
    /// An unavailability is addressed by table id with no floor-plan segment. It is written with
    /// PUT to one sub-resource per table, and DeleteTableUnavailabilityAsync removes that same
    /// path.
    /// </summary>
    public Task<ApiResult<TableUnavailabilityDto>> SetTableUnavailabilityAsync(Guid tableId, SetTableUnavailabilityRequest request)
        => _api.PutAsync<TableUnavailabilityDto>("/api/tms/tables/{tableId}/unavailability".Replace("{tableId}", tableId.ToString()), request);

    public Task<ApiResult<bool>> DeleteTableUnavailabilityAsync(Guid tableId)
        => _api.DeleteAsync("/api/tms/tables/{tableId}/unavailability".Replace("{tableId}", tableId.ToString()));
}
