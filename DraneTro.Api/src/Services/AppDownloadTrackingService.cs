/*
 * Sends app download records to /api/app-downloads through the shared IApiClient and reads them
 * back, either as full entries or as summary rows.
 */
using DraneTro.Api.Core;
using DraneTro.Contracts.Identity;

namespace DraneTro.Api.Services;

public class AppDownloadTrackingService
{
    private readonly IApiClient _api;

    public AppDownloadTrackingService(IApiClient api) => _api = api;

    /// <summary>
    /// Record an app download. The request is sent silently.
    /// </summary>
    public Task<ApiResult<AppDownloadDto>> RecordAsync(RecordAppDownloadRequest request)
        => _api.PostAsync<AppDownloadDto>("/api/app-downloads", request, silent: true);

    /// <summary>
    /// Unlike RecordAsync, the read calls pass no silent flag, so they use whatever default the
    /// client applies.
    /// </summary>
    public Task<ApiResult<List<AppDownloadDto>>> GetAllAsync()
        => _api.GetAsync<List<AppDownloadDto>>("/api/app-downloads");

    public Task<ApiResult<List<AppDownloadSummaryDto>>> GetSummaryAsync()
        => _api.GetAsync<List<AppDownloadSummaryDto>>("/api/app-downloads/summary");
}
