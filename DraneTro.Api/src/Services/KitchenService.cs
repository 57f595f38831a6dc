/*
 * Drives the kitchen workflow through IApiClient. Queries list production orders overall, by
 * station or by status. Action posts such as start, item ready, bump, recall and priority send no
 * body and each get a KitchenOrderDto back. Cook sessions are logged in, listed and deleted, and
 * cooks are assigned to order items. No state is held between calls.
 */
using DraneTro.Api.Core;
using DraneTro.Contracts.KDS;

namespace DraneTro.Api.Services;

/// <summary>
/// Kitchen workflow endpoints (production orders + cook attribution).
/// </summary>
public class KitchenService
{
    private readonly IApiClient _api;

    public KitchenService(IApiClient api)
    {
        _api = api;
    }

    public Task<ApiResult<List<KitchenOrderDto>>> GetActiveOrdersAsync()
        => _api.GetAsync<List<KitchenOrderDto>>("/api/kitchen/orders");

    /// <summary>
    /// The station name is escaped as one path segment, so "Hot Line" becomes Hot%20Line and a
    /// slash becomes %2F instead of starting a new segment.
    /// </summary>
    public Task<ApiResult<List<KitchenOrderDto>>> GetByStationAsync(string station)
        => _api.GetAsync<List<KitchenOrderDto>>($"/api/kitchen/orders/station/{Uri.EscapeDataString(station)}");

    /// <summary>
    /// The enum is interpolated by its member name, not its number.
    /// </summary>
    public Task<ApiResult<List<KitchenOrderDto>>> GetByStatusAsync(KitchenOrderStatus status)
        => _api.GetAsync<List<KitchenOrderDto>>($"/api/kitchen/orders/status/{status}");

    public Task<ApiResult<KitchenOrderDto>> GetByIdAsync(Guid id)
        => _api.GetAsync<KitchenOrderDto>($"/api/kitchen/orders/{id}");

    public Task<ApiResult<KitchenOrderDto>> StartAsync(Guid id)
        => _api.PostAsync<KitchenOrderDto>($"/api/kitchen/orders/{id}/start");

    public Task<ApiResult<KitchenOrderDto>> MarkItemReadyAsync(Guid orderId, Guid itemId)
        => _api.PostAsync<KitchenOrderDto>($"/api/kitchen/orders/{orderId}/items/{itemId}/ready");

    public Task<ApiResult<KitchenOrderDto>> BumpAsync(Guid id)
        => _api.PostAsync<KitchenOrderDto>($"/api/kitchen/orders/{id}/bump");

    public Task<ApiResult<KitchenOrderDto>> RecallAsync(Guid id)
        => _api.PostAsync<KitchenOrderDto>($"/api/kitchen/orders/{id}/recall");

    /// <summary>
    /// Priority travels in the query string, and no range is checked here.
    /// </summary>
    public Task<ApiResult<KitchenOrderDto>> SetPriorityAsync(Guid id, int priority)
        => _api.PostAsync<KitchenOrderDto>($"/api/kitchen/orders/{id}/priority?priority={priority}");

    public Task<ApiResult<CookSessionDto>> LoginCookAsync(CookLoginRequest request)
        => _api.PostAsync<CookSessionDto>("/api/kitchen/cooks/login", request);

    public Task<ApiResult<List<CookSessionDto>>> GetActiveCooksAsync()
        => _api.GetAsync<List<CookSessionDto>>("/api/kitchen/cooks");

    /// <summary>
    /// Logout deletes the cook session by its session id, not by a cook id.
    /// </summary>
    public Task<ApiResult<bool>> LogoutCookAsync(Guid sessionId)
        => _api.DeleteAsync($"/api/kitchen/cooks/{sessionId}");

    /// <summary>
    /// Assigns a cook to one item of an order, addressed by its order item id.
    /// </summary>
    public Task<ApiResult<KitchenOrderDto>> AssignCookByOrderItemAsync(
        Guid orderId, Guid orderItemId, AssignCookRequest request)
        => _api.PostAsync<KitchenOrderDto>(
            $"/api/kitchen/by-order/{orderId}/items/{orderItemId}/assign-cook", request);
}
