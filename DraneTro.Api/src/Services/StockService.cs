/*
 * Wraps the inventory stock endpoints: reads of on-hand, low, expiring and per-product lot stock,
 * movement and delivery lists, and posts that receive, consume or waste stock or book supplier
 * corrections. Query strings are built by hand. Optional filters are added only when they have a
 * value, booleans are lowercased, and dates go through QueryDate.Iso. Every call returns the
 * IApiClient task unchanged.
 */
using DraneTro.Api.Core;
using DraneTro.Contracts.Inventory;

namespace DraneTro.Api.Services;

public class StockService
{
    private const string Base = "/api/inventory";

    private readonly IApiClient _api;

    public StockService(IApiClient api) { _api = api; }

    /// <summary>
    /// bool.ToString yields "True" or "False"; lowercasing sends "includeInactive=false" by
    /// default.
    /// </summary>
    public Task<ApiResult<List<ProductStockDto>>> GetOnHandAsync(bool includeInactive = false)
        => _api.GetAsync<List<ProductStockDto>>(Base + "/stock?includeInactive=" + includeInactive.ToString().ToLowerInvariant());

    public Task<ApiResult<List<ProductStockDto>>> GetLowStockAsync()
        => _api.GetAsync<List<ProductStockDto>>(Base + "/stock/low");

    /// <summary>
    /// withinDays is sent as given, with no range check here; the default asks for lots expiring
    /// within 7 days.
    /// </summary>
    public Task<ApiResult<List<ExpiringLotDto>>> GetExpiringAsync(int withinDays = 7)
        => _api.GetAsync<List<ExpiringLotDto>>($"{Base}/stock/expiring?withinDays={withinDays}");

    /// <summary>
    /// The product id fills the path template, and includeClosed follows as a lowercased query
    /// flag, e.g. ".../lots?includeClosed=false".
    /// </summary>
    public Task<ApiResult<List<StockLotDto>>> GetLotsAsync(Guid productId, bool includeClosed = false)
        => _api.GetAsync<List<StockLotDto>>(
            Base + "/stock/{productId}/lots".Replace("{productId}", productId.ToString())
            + "?includeClosed=" + includeClosed.ToString().ToLowerInvariant());

    public Task<ApiResult<List<StockMovementDto>>> GetMovementsAsync(
        Guid? productId = null, StockMovementType? type = null,
        DateTime? from = null, DateTime? to = null, int limit = 500)
    {
        // limit is always the first entry, so the "?" added below is never followed by an empty
        // query. For example, a product filter with defaults gives "limit=500&productId=<guid>".
        var qs = new List<string> { $"limit={limit}" };
        if (productId.HasValue) qs.Add($"productId={productId}");
        // The enum is written through its ToString, so the member name, not its number, is sent.
        if (type.HasValue) qs.Add($"type={type}");
        if (from.HasValue) qs.Add("from=" + DraneTro.Api.Core.QueryDate.Iso(from.Value));
        if (to.HasValue) qs.Add("to=" + DraneTro.Api.Core.QueryDate.Iso(to.Value));
        return _api.GetAsync<List<StockMovementDto>>(Base + "/movements?" + string.Join('&', qs));
    }

    public Task<ApiResult<List<DeliverySummaryDto>>> GetDeliveriesAsync(
        DateTime? receivedAfter = null, DateTime? receivedBefore = null, string? search = null, int limit = 200)
    {
        // receivedAfter and receivedBefore go out under the names "from" and "to"; limit again
        // guarantees a non-empty query.
        var qs = new List<string> { $"limit={limit}" };
        if (receivedAfter.HasValue) qs.Add("from=" + DraneTro.Api.Core.QueryDate.Iso(receivedAfter.Value));
        if (receivedBefore.HasValue) qs.Add("to=" + DraneTro.Api.Core.QueryDate.Iso(receivedBefore.Value));
        // A null, empty or whitespace search is left out. Any other text is escaped with
        // Uri.EscapeDataString so spaces or "&" cannot break the query.
        if (!string.IsNullOrWhiteSpace(search)) qs.Add("search=" + Uri.EscapeDataString(search));
        return _api.GetAsync<List<DeliverySummaryDto>>(Base + "/deliveries?" + string.Join('&', qs));
    }

    public Task<ApiResult<DeliveryDto>> GetDeliveryAsync(Guid id)
        => _api.GetAsync<DeliveryDto>(Base + "/deliveries/{id}".Replace("{id}", id.ToString()));

    /// <summary>Books a supplier correction for a delivery.</summary>
    public Task<ApiResult<SupplierCorrectionResponse>> BookSupplierCorrectionAsync(SupplierCorrectionRequest request)
        => _api.PostAsync<SupplierCorrectionResponse>(Base + "/deliveries/supplier-correction", request);

    /// <summary>
    /// A single receive returns the one lot it produced; the batch form below returns a list.
    /// </summary>
    public Task<ApiResult<StockLotDto>> ReceiveAsync(ReceiveStockRequest request)
        => _api.PostAsync<StockLotDto>(Base + "/movements/receive", request);

    /// <summary>Receives several lines in one call.</summary>
    public Task<ApiResult<List<StockLotDto>>> ReceiveBatchAsync(ReceiveBatchRequest request)
        => _api.PostAsync<List<StockLotDto>>(Base + "/movements/receive-batch", request);

    /// <summary>
    /// Consume returns a list of movements rather than one record.
    /// </summary>
    public Task<ApiResult<List<StockMovementDto>>> ConsumeAsync(ConsumeStockRequest request)
        => _api.PostAsync<List<StockMovementDto>>(Base + "/movements/consume", request);

    /// <summary>
    /// Shaped like consume: the waste request is posted, and the resulting movements come back as a
    /// list.
    /// </summary>
    public Task<ApiResult<List<StockMovementDto>>> WasteAsync(WasteStockRequest request)
        => _api.PostAsync<List<StockMovementDto>>(Base + "/movements/waste", request);
}
