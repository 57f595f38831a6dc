/*
 * Wraps the stocktake endpoints under one base path. The calls follow a stocktake from start,
 * through per-line counts addressed by both stocktake id and line id, to completion or
 * cancellation, and most of them return the updated stocktake.
 */
using DraneTro.Api.Core;
using DraneTro.Contracts.Inventory;

namespace DraneTro.Api.Services;

public class StocktakeService
{
    private const string Base = "/api/inventory/stocktakes";

    private readonly IApiClient _api;

    public StocktakeService(IApiClient api) { _api = api; }

    public Task<ApiResult<List<StocktakeSummaryDto>>> GetAllAsync()
        => _api.GetAsync<List<StocktakeSummaryDto>>(Base);

    public Task<ApiResult<StocktakeDto>> GetByIdAsync(Guid id)
        => _api.GetAsync<StocktakeDto>($"{Base}/{id}");

    public Task<ApiResult<StocktakeDto>> StartAsync(StartStocktakeRequest request)
        => _api.PostAsync<StocktakeDto>(Base, request);

    /// <summary>
    /// Both ids are needed because lines are nested under their stocktake in the route.
    /// </summary>
    public Task<ApiResult<StocktakeLineDto>> SetCountAsync(Guid id, Guid lineId, SetStocktakeCountRequest request)
        => _api.PutAsync<StocktakeLineDto>($"{Base}/{id}/lines/{lineId}", request);

    public Task<ApiResult<StocktakeDto>> CompleteAsync(Guid id, CompleteStocktakeRequest request)
        => _api.PostAsync<StocktakeDto>($"{Base}/{id}/complete", request);

    /// <summary>
    /// Cancel posts an empty anonymous object as its body, where other services here pass null.
    /// </summary>
    public Task<ApiResult<StocktakeDto>> CancelAsync(Guid id)
        => _api.PostAsync<StocktakeDto>($"{Base}/{id}/cancel", new { });
}
