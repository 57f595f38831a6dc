/*
 * Wraps the supply-plan endpoints of the injected IApiClient: list summaries, then fetch, create,
 * update and delete by Guid, plus a preview calculation and a file export. Each method forwards
 * its arguments in one call and returns the client's task without awaiting it.
 */
using DraneTro.Api.Core;
using DraneTro.Contracts.Inventory;
using DraneTro.Contracts.Reports;

namespace DraneTro.Api.Services;

public class SupplyPlanService
{
    private readonly IApiClient _api;

    public SupplyPlanService(IApiClient api) { _api = api; }

    public Task<ApiResult<List<SupplyPlanSummaryDto>>> GetAllAsync()
        => _api.GetAsync<List<SupplyPlanSummaryDto>>("/api/inventory/supply-plans");

    public Task<ApiResult<SupplyPlanDto>> GetByIdAsync(Guid id)
        => _api.GetAsync<SupplyPlanDto>("/api/inventory/supply-plans/{id}".Replace("{id}", id.ToString()));

    /// <summary>
    /// Create and update share UpsertSupplyPlanRequest; only the verb and the id in the path
    /// differ.
    /// </summary>
    public Task<ApiResult<SupplyPlanDto>> CreateAsync(UpsertSupplyPlanRequest request)
        => _api.PostAsync<SupplyPlanDto>("/api/inventory/supply-plans", request);

    public Task<ApiResult<SupplyPlanDto>> UpdateAsync(Guid id, UpsertSupplyPlanRequest request)
        => _api.PutAsync<SupplyPlanDto>("/api/inventory/supply-plans/{id}".Replace("{id}", id.ToString()), request);

    public Task<ApiResult<bool>> DeleteAsync(Guid id)
        => _api.DeleteAsync("/api/inventory/supply-plans/{id}".Replace("{id}", id.ToString()));

    /// <summary>
    /// Preview takes its own request type and returns a SupplyPlanResultDto rather than a
    /// SupplyPlanDto.
    /// </summary>
    public Task<ApiResult<SupplyPlanResultDto>> PreviewAsync(SupplyPlanPreviewRequest request)
        => _api.PostAsync<SupplyPlanResultDto>("/api/inventory/supply-plans/preview", request);

    /// <summary>
    /// The enum member's name goes into the query, so the default gives ?format=Pdf; the result is
    /// raw bytes, not an ApiResult.
    /// </summary>
    public Task<byte[]> DownloadPdfAsync(SupplyPlanPdfRequest request,
        ReportFileFormat format = ReportFileFormat.Pdf)
        => _api.PostBytesAsync($"/api/inventory/supply-plans/pdf?format={format}", request);
}
