/*
 * Drives the online order workflow and its settings through the injected IApiClient. It lists
 * orders, counts them and reads history for a time range. It also moves an order through accept or
 * reject, ready, out for delivery, collect and complete, plus refund retry, not-collected closing
 * and acknowledging a rejected item. Routes under /api/online-orders handle orders. Those under
 * /api/online-ordering handle the venue city, the P24 credentials, geocoding and the till delivery
 * check. The private Id helper fills the {id} placeholder; any second placeholder is replaced
 * afterwards by the caller.
 */
using DraneTro.Api.Core;
using DraneTro.Contracts.Order;
using DraneTro.Contracts.OnlineOrdering;

namespace DraneTro.Api.Services;

public class OnlineOrderService
{
    private readonly IApiClient _api;

    public OnlineOrderService(IApiClient api)
    {
        _api = api;
    }

    public Task<ApiResult<List<OnlineOrderDto>>> GetOrdersAsync()
        => _api.GetAsync<List<OnlineOrderDto>>("/api/online-orders");

    public Task<ApiResult<OnlineOrderDto>> GetOrderAsync(Guid id)
        => _api.GetAsync<OnlineOrderDto>(Id("/api/online-orders/{id}", id));

    public Task<ApiResult<OnlineOrderCountsDto>> GetCountsAsync()
        => _api.GetAsync<OnlineOrderCountsDto>("/api/online-orders/counts");

    /// <summary>
    /// Both bounds use the round-trip "O" format and are escaped, because the format has ':' and,
    /// for a Local-kind value, a '+' offset that would otherwise read as a space in a query. A
    /// Utc-kind value ends in Z, and the values are not converted here.
    /// </summary>
    public Task<ApiResult<List<OnlineOrderDto>>> GetHistoryAsync(DateTime fromUtc, DateTime toUtc)
        => _api.GetAsync<List<OnlineOrderDto>>(
            $"/api/online-orders/history?from={Uri.EscapeDataString(fromUtc.ToString("O"))}&to={Uri.EscapeDataString(toUtc.ToString("O"))}");

    /// <summary>
    /// The preparation time is sent in the body; the updated order comes back.
    /// </summary>
    public Task<ApiResult<OnlineOrderDto>> AcceptAsync(Guid id, int prepMinutes)
        => _api.PostAsync<OnlineOrderDto>(Id("/api/online-orders/{id}/accept", id),
            new AcceptOnlineOrderRequest(prepMinutes));

    /// <summary>
    /// The note is nullable and is passed through as given, alongside the reason enum.
    /// </summary>
    public Task<ApiResult<OnlineOrderDto>> RejectAsync(Guid id, OnlineRejectReason reason, string? note)
        => _api.PostAsync<OnlineOrderDto>(Id("/api/online-orders/{id}/reject", id),
            new RejectOnlineOrderRequest(reason, note));

    public Task<ApiResult<OnlineOrderDto>> EditAsync(Guid id, EditOnlineOrderRequest request)
        => _api.PutAsync<OnlineOrderDto>(Id("/api/online-orders/{id}/items", id), request);

    /// <summary>
    /// Marking ready needs no body, so null is posted; the generic PostAsync still returns the
    /// updated order.
    /// </summary>
    public Task<ApiResult<OnlineOrderDto>> MarkReadyAsync(Guid id)
        => _api.PostAsync<OnlineOrderDto>(Id("/api/online-orders/{id}/ready", id), null);

    /// <summary>
    /// The courier's id and name are both sent in the body.
    /// </summary>
    public Task<ApiResult<OnlineOrderDto>> SendOutAsync(Guid id, Guid courierId, string courierName)
        => _api.PostAsync<OnlineOrderDto>(Id("/api/online-orders/{id}/out-for-delivery", id),
            new SendOutOnlineOrderRequest(courierId, courierName));

    public Task<ApiResult<VenueCityDto>> GetVenueCityAsync()
        => _api.GetAsync<VenueCityDto>("/api/online-ordering/venue/city");

    public Task<ApiResult<CourierRouteDto>> GetCourierRouteAsync(CourierRouteRequest request)
        => _api.PostAsync<CourierRouteDto>("/api/online-orders/route", request);

    /// <summary>
    /// The payment method is sent in the body.
    /// </summary>
    public Task<ApiResult<OnlineOrderDto>> CollectAsync(Guid id, PaymentMethod method)
        => _api.PostAsync<OnlineOrderDto>(Id("/api/online-orders/{id}/collect", id),
            new CollectOnlinePaymentRequest(method));

    public Task<ApiResult<OnlineOrderDto>> CompleteAsync(Guid id)
        => _api.PostAsync<OnlineOrderDto>(Id("/api/online-orders/{id}/complete", id), null);

    /// <summary>
    /// Id replaces {id} first, and {refundId} survives it because it is a different token. Order o
    /// and refund r give /api/online-orders/o/refunds/r/retry.
    /// </summary>
    public Task<ApiResult<OnlineOrderDto>> RetryRefundAsync(Guid id, Guid refundId)
        => _api.PostAsync<OnlineOrderDto>(
            Id("/api/online-orders/{id}/refunds/{refundId}/retry", id).Replace("{refundId}", refundId.ToString()), null);

    public Task<ApiResult<OnlineOrderDto>> CloseNotCollectedAsync(Guid id, CloseNotCollectedRequest request)
        => _api.PostAsync<OnlineOrderDto>(
            Id("/api/online-orders/{id}/not-collected", id), request);

    /// <summary>
    /// Like the refund retry, {itemId} is left untouched by Id and filled in by the second Replace.
    /// </summary>
    public Task<ApiResult<OnlineOrderDto>> AcknowledgeRejectionAsync(Guid id, Guid itemId)
        => _api.PostAsync<OnlineOrderDto>(
            Id("/api/online-orders/{id}/items/{itemId}/acknowledge-rejection", id).Replace("{itemId}", itemId.ToString()), null);

    /// <summary>
    /// P24 credential status lives under the online-ordering prefix, not under the order routes.
    /// </summary>
    public Task<ApiResult<P24CredentialStatusDto>> GetP24Async()
        => _api.GetAsync<P24CredentialStatusDto>("/api/online-ordering/p24");

    public Task<ApiResult<P24CredentialStatusDto>> SaveP24Async(SaveP24CredentialRequest request)
        => _api.PutAsync<P24CredentialStatusDto>("/api/online-ordering/p24", request);

    /// <summary>
    /// The test call posts no body and returns a separate result DTO rather than the credential
    /// status.
    /// </summary>
    public Task<ApiResult<P24TestResultDto>> TestP24Async()
        => _api.PostAsync<P24TestResultDto>("/api/online-ordering/p24/test", null);

    public Task<ApiResult<GeocodeAddressDto>> GeocodeAsync(GeocodeAddressRequest request)
        => _api.PostAsync<GeocodeAddressDto>("/api/online-ordering/map/geocode", request);

    public Task<ApiResult<DeliveryCheckDto>> CheckTillDeliveryAsync(DeliveryCheckRequest request)
        => _api.PostAsync<DeliveryCheckDto>("/api/online-ordering/till/delivery-check", request);

    /// <summary>
    /// Replaces every exact "{id}" token; "{refundId}" and "{itemId}" do not contain it, so they
    /// stay for the caller to fill in.
    /// </summary>
    private static string Id(string route, Guid id) => route.Replace("{id}", id.ToString());
}
