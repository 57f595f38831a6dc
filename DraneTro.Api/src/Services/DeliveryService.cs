/*
 * Maps the back-office delivery endpoints onto the injected IApiClient: provider connections and
 * their sign-in, the orders inbox, menu mappings, and the event log with retries. Routes are
 * written with {id} or {connectionId} placeholders, and the static Id and Connection helpers fill
 * those placeholders before each call. The two list methods build query strings that always start
 * with take. ActAsync turns one action value into the matching order route. Apart from that
 * switch, every method only builds a route and returns the client's task without awaiting it.
 */
using System.Net;
using DraneTro.Api.Core;
using DraneTro.Contracts.Delivery;

namespace DraneTro.Api.Services;

/// <summary>
/// Back-office API: delivery connections + the orders inbox.
/// </summary>
public class DeliveryService(IApiClient api)
{
    public Task<ApiResult<List<DeliveryProviderDto>>> GetProvidersAsync() =>
        api.GetAsync<List<DeliveryProviderDto>>("/api/delivery/providers");

    public Task<ApiResult<List<DeliveryConnectionDto>>> GetConnectionsAsync() =>
        api.GetAsync<List<DeliveryConnectionDto>>("/api/delivery/connections");

    public Task<ApiResult<DeliveryConnectionDto>> CreateConnectionAsync(
        CreateDeliveryConnectionRequest request) =>
        api.PostAsync<DeliveryConnectionDto>("/api/delivery/connections", request);

    public Task<ApiResult<DeliveryConnectionDto>> UpdateConnectionAsync(
        Guid id, UpdateDeliveryConnectionRequest request) =>
        api.PutAsync<DeliveryConnectionDto>(Id("/api/delivery/connections/{id}", id), request);

    public Task<ApiResult<bool>> DeleteConnectionAsync(Guid id) =>
        api.DeleteAsync(Id("/api/delivery/connections/{id}", id));

    public Task<ApiResult<DeliveryConnectionTestResultDto>> TestConnectionAsync(Guid id) =>
        api.PostAsync<DeliveryConnectionTestResultDto>(
            Id("/api/delivery/connections/{id}/test", id));

    /// <summary>
    /// The flag picks the enable or the disable route. Both post no body and come back as the
    /// updated DeliveryConnectionDto.
    /// </summary>
    public Task<ApiResult<DeliveryConnectionDto>> SetConnectionEnabledAsync(
        Guid id, bool enabled) =>
        api.PostAsync<DeliveryConnectionDto>(
            Id(enabled ? "/api/delivery/connections/{id}/enable"
                       : "/api/delivery/connections/{id}/disable", id));

    /// <summary>The consent URL the UI opens in the browser (consent-code providers).</summary>
    public Task<ApiResult<DeliveryAuthorizeUrlDto>> GetAuthorizeUrlAsync(Guid id) =>
        api.GetAsync<DeliveryAuthorizeUrlDto>(
            Id("/api/delivery/connections/{id}/authorize-url", id));

    /// <summary>Exchanges a pasted sign-in completion code for the signed-in connection.</summary>
    public Task<ApiResult<DeliveryConnectionDto>> CompleteSignInAsync(string completion) =>
        api.PostAsync<DeliveryConnectionDto>(
            "/api/delivery/connections/sign-in/complete",
            new CompleteDeliverySignInRequest(completion));

    public Task<ApiResult<bool>> SimulateOrderAsync(Guid id) =>
        api.PostAsync<bool>(Id("/api/delivery/connections/{id}/simulate-order", id));

    // ---- orders -------------------------------------------------------

    public Task<ApiResult<List<DeliveryOrderDto>>> GetOrdersAsync(
        IEnumerable<DeliveryOrderStatus>? statuses = null,
        DateTime? since = null, int take = 100, bool needsAttention = false)
    {
        // take is always added first, so the query is never empty and the '?' below always has a
        // pair after it. With the defaults the URL is /api/delivery/orders?take=100.
        var parts = new List<string> { $"take={take}" };
        if (needsAttention) parts.Add("attention=true");
        // The statuses are materialized once. Null and empty both omit the parameter. A non-empty
        // list is joined by the enum names with commas, and encoding then sends each comma as %2C.
        var list = statuses?.ToList();
        if (list is { Count: > 0 })
            parts.Add("statuses=" + WebUtility.UrlEncode(string.Join(',', list)));
        // since is converted to UTC and written in the round-trip "O" format. ToUniversalTime
        // treats a DateTime of Unspecified kind as local time. Encoding turns the colons into %3A.
        if (since is { } s) parts.Add("since=" + WebUtility.UrlEncode(s.ToUniversalTime().ToString("O")));
        return api.GetAsync<List<DeliveryOrderDto>>("/api/delivery/orders?" + string.Join('&', parts));
    }

    public Task<ApiResult<DeliveryOrderDto>> GetOrderAsync(Guid id) =>
        api.GetAsync<DeliveryOrderDto>(Id("/api/delivery/orders/{id}", id));

    public Task<ApiResult<DeliveryOrderCountsDto>> GetCountsAsync() =>
        api.GetAsync<DeliveryOrderCountsDto>("/api/delivery/orders/counts");

    /// <summary>
    /// Each action maps to one route. Only Reject and Cancel send a body: the reason falls back to
    /// DeliveryRejectReason.Other when null and the note goes as given. Every other action ignores
    /// reason and note. An unlisted action throws ArgumentOutOfRangeException at call time, before
    /// any request is made, because the method is not async.
    /// </summary>
    public Task<ApiResult<DeliveryOrderDto>> ActAsync(
        Guid id, DeliveryOrderAction action,
        DeliveryRejectReason? reason = null, string? note = null)
        => action switch
        {
            DeliveryOrderAction.Accept =>
                api.PostAsync<DeliveryOrderDto>(Id("/api/delivery/orders/{id}/accept", id)),
            DeliveryOrderAction.Reject =>
                api.PostAsync<DeliveryOrderDto>(Id("/api/delivery/orders/{id}/reject", id),
                    new RejectDeliveryOrderRequest(reason ?? DeliveryRejectReason.Other, note)),
            DeliveryOrderAction.MarkPreparing =>
                api.PostAsync<DeliveryOrderDto>(Id("/api/delivery/orders/{id}/prepare", id)),
            DeliveryOrderAction.MarkReady =>
                api.PostAsync<DeliveryOrderDto>(Id("/api/delivery/orders/{id}/ready", id)),
            DeliveryOrderAction.Cancel =>
                api.PostAsync<DeliveryOrderDto>(Id("/api/delivery/orders/{id}/cancel", id),
                    new CancelDeliveryOrderRequest(reason ?? DeliveryRejectReason.Other, note)),
            DeliveryOrderAction.Retry =>
                api.PostAsync<DeliveryOrderDto>(Id("/api/delivery/orders/{id}/retry", id)),
            DeliveryOrderAction.Resolve =>
                api.PostAsync<DeliveryOrderDto>(Id("/api/delivery/orders/{id}/resolve", id)),
            _ => throw new ArgumentOutOfRangeException(nameof(action), action, null)
        };

    // ---- menu mappings ------------------------------------------------

    public Task<ApiResult<List<DeliveryMenuMappingDto>>> GetMappingsAsync(Guid connectionId) =>
        api.GetAsync<List<DeliveryMenuMappingDto>>(
            Connection("/api/delivery/connections/{connectionId}/mappings", connectionId));

    /// <summary>
    /// The upsert posts to the same collection route that GetMappingsAsync reads from.
    /// </summary>
    public Task<ApiResult<DeliveryMenuMappingDto>> UpsertMappingAsync(
        Guid connectionId, UpsertDeliveryMenuMappingRequest request) =>
        api.PostAsync<DeliveryMenuMappingDto>(
            Connection("/api/delivery/connections/{connectionId}/mappings", connectionId), request);

    /// <summary>Removes a provider→DraneTro item link.</summary>
    public Task<ApiResult<bool>> DeleteMappingAsync(Guid connectionId, Guid mappingId) =>
        api.DeleteAsync(Connection("/api/delivery/connections/{connectionId}/mappings/{mappingId}",
            connectionId).Replace("{mappingId}", mappingId.ToString()));

    /// <summary>
    /// Auto-mapping and the menu sync post no body; the connection id is their only input.
    /// </summary>
    public Task<ApiResult<DeliveryAutoMapResultDto>> AutoMapAsync(Guid connectionId) =>
        api.PostAsync<DeliveryAutoMapResultDto>(
            Connection("/api/delivery/connections/{connectionId}/mappings/auto-map", connectionId));

    public Task<ApiResult<bool>> SyncMenuAsync(Guid connectionId) =>
        api.PostAsync<bool>(
            Connection("/api/delivery/connections/{connectionId}/menu/sync", connectionId));

    // ---- sync log / dead letter ---------------------------------------

    public Task<ApiResult<List<DeliveryEventDto>>> GetEventsAsync(
        Guid? connectionId = null, bool failedOnly = false, int count = 100)
    {
        // The count parameter goes out as take. With the defaults the URL is
        // /api/delivery/events?take=100, and a connectionId is sent in Guid's hyphenated form when
        // one is given.
        var parts = new List<string> { $"take={count}" };
        if (connectionId is { } c) parts.Add($"connectionId={c}");
        if (failedOnly) parts.Add("failedOnly=true");
        return api.GetAsync<List<DeliveryEventDto>>("/api/delivery/events?" + string.Join('&', parts));
    }

    public Task<ApiResult<bool>> RetryEventAsync(Guid id) =>
        api.PostAsync<bool>(Id("/api/delivery/events/{id}/retry", id));

    // Guid ids are interpolated bare — no trailing slashes on the path.
    static string Id(string route, Guid id) => route.Replace("{id}", id.ToString());
    /// <summary>
    /// Connection works like Id but for {connectionId}. Replace swaps every occurrence and leaves
    /// other placeholders untouched, and DeleteMappingAsync relies on that to fill {mappingId}
    /// afterwards.
    /// </summary>
    static string Connection(string route, Guid id) => route.Replace("{connectionId}", id.ToString());
}
