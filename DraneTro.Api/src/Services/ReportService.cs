/*
 * Wraps the server's report endpoints for orders, alcohol sales and declarations, kds, tms and
 * staff in typed calls on one injected IApiClient. Each method builds a route and query string
 * from its arguments and returns the client's task as is. Dates go through Iso, enums go in by
 * name, free-text keys are escaped, and optional filters are added only when set. Data reads come
 * back as ApiResult<T>. File downloads come back as raw bytes and post a PdfBody carrying chart
 * images, locale text and other structured data that the query string does not hold.
 */
using DraneTro.Api.Core;
using DraneTro.Contracts.Identity;
using DraneTro.Contracts.OnlineOrdering;
using DraneTro.Contracts.Order;
using DraneTro.Contracts.Reports;

namespace DraneTro.Api.Services;

/// <summary>
/// Holds no state but the client, so its calls need no particular order among themselves.
/// </summary>
public class ReportService
{
    private readonly IApiClient _api;

    public ReportService(IApiClient api)
    {
        _api = api;
    }

    /// <summary>
    /// granularity goes into the query verbatim, so the default gives "&amp;granularity=day" and
    /// any other string is sent exactly as passed.
    /// </summary>
    public Task<ApiResult<List<RevenuePointDto>>> GetRevenueAsync(DateTime from, DateTime to, string granularity = "day") =>
        _api.GetAsync<List<RevenuePointDto>>($"/api/reports/orders/revenue?from={Iso(from)}&to={Iso(to)}&granularity={granularity}");

    public Task<ApiResult<List<GuestSpendPointDto>>> GetGuestSpendAsync(DateTime from, DateTime to, string granularity = "day") =>
        _api.GetAsync<List<GuestSpendPointDto>>($"/api/reports/orders/guests?from={Iso(from)}&to={Iso(to)}&granularity={granularity}");

    /// <summary>
    /// limit defaults to 20 and is sent as given; this method applies no lower or upper bound.
    /// </summary>
    public Task<ApiResult<List<TopItemDto>>> GetTopItemsAsync(DateTime from, DateTime to, int limit = 20) =>
        _api.GetAsync<List<TopItemDto>>($"/api/reports/orders/top-items?from={Iso(from)}&to={Iso(to)}&limit={limit}");

    /// <summary>
    /// bool.ToString yields "True" or "False", so it is lower-cased to send "byWeekday=true" or
    /// "byWeekday=false".
    /// </summary>
    public Task<ApiResult<List<ItemDemandDto>>> GetItemDemandAsync(DateTime from, DateTime to, bool byWeekday = false) =>
        _api.GetAsync<List<ItemDemandDto>>($"/api/reports/orders/item-demand?from={Iso(from)}&to={Iso(to)}&byWeekday={byWeekday.ToString().ToLowerInvariant()}");

    /// <summary>
    /// Sends each bound twice: as from and to through Iso, and as fromDay and toDay through Day,
    /// which formats the value's own calendar date with no time-zone conversion.
    /// </summary>
    public Task<ApiResult<AlcoholSalesReportDto>> GetAlcoholSalesAsync(DateTime from, DateTime to) =>
        _api.GetAsync<AlcoholSalesReportDto>($"/api/reports/orders/alcohol-sales?from={Iso(from)}&to={Iso(to)}&fromDay={Day(from)}&toDay={Day(to)}");

    /// <summary>
    /// The UTC instants come from ToUniversalTime, which treats Local and Unspecified values as
    /// local time. The DateOnly values take the date part of the unconverted inputs. So a
    /// late-evening local bound can give a UTC instant on a different calendar day than its
    /// DateOnly.
    /// </summary>
    public Task<ApiResult<AlcoholRecountResultDto>> RecountAlcoholSalesAsync(DateTime from, DateTime to) =>
        _api.PostAsync<AlcoholRecountResultDto>(
            "/api/reports/orders/alcohol-sales/recount",
            new AlcoholRecountRequest(
                from.ToUniversalTime(),
                to.ToUniversalTime(),
                DateOnly.FromDateTime(from),
                DateOnly.FromDateTime(to)));

    /// <summary>
    /// Builds the same request as RecountAlcoholSalesAsync, so passing the same from and to
    /// addresses the same range and day pair.
    /// </summary>
    public Task<ApiResult<AlcoholRecountResultDto>> UndoAlcoholRecountAsync(DateTime from, DateTime to) =>
        _api.PostAsync<AlcoholRecountResultDto>(
            "/api/reports/orders/alcohol-sales/recount/undo",
            new AlcoholRecountRequest(
                from.ToUniversalTime(),
                to.ToUniversalTime(),
                DateOnly.FromDateTime(from),
                DateOnly.FromDateTime(to)));

    /// <summary>
    /// Invariant culture keeps the yyyy-MM-dd output in Gregorian digits and hyphens whatever
    /// culture the process runs under.
    /// </summary>
    private static string Day(DateTime value) => value.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);

    /// <summary>
    /// The filter travels in the posted request body, while only the landscape flag and the format
    /// enum name go in the query.
    /// </summary>
    public Task<byte[]> DownloadAlcoholSalesPdfAsync(
        AlcoholSalesPdfRequest request,
        bool landscape = false,
        ReportFileFormat format = ReportFileFormat.Pdf) =>
        _api.PostBytesAsync(
            $"/api/reports/orders/alcohol-sales/pdf?landscape={landscape.ToString().ToLowerInvariant()}&format={format}",
            request);

    public Task<ApiResult<List<AlcoholDeclarationSummaryDto>>> GetAlcoholDeclarationsAsync() =>
        _api.GetAsync<List<AlcoholDeclarationSummaryDto>>("/api/reports/orders/alcohol-declarations");

    /// <summary>
    /// Posts the sales year and return policy. The policy defaults to ReturnYear when the caller
    /// does not choose one.
    /// </summary>
    public Task<ApiResult<AlcoholDeclarationDto>> OpenAlcoholDeclarationAsync(
        int salesYear,
        AlcoholReturnPolicy policy = AlcoholReturnPolicy.ReturnYear) =>
        _api.PostAsync<AlcoholDeclarationDto>(
            "/api/reports/orders/alcohol-declarations/prepare",
            new CreateAlcoholDeclarationRequest(salesYear, policy));

    /// <summary>
    /// Declaration fills the {id} placeholder, and every declaration route below is built the same
    /// way.
    /// </summary>
    public Task<ApiResult<AlcoholDeclarationDto>> GetAlcoholDeclarationAsync(Guid id) =>
        _api.GetAsync<AlcoholDeclarationDto>(Declaration("/api/reports/orders/alcohol-declarations/{id}", id));

    /// <summary>
    /// Posts an empty object because the route carries everything the action needs. Finalize,
    /// reopen, file and reconcile below follow the same pattern and differ only in route suffix and
    /// result type.
    /// </summary>
    public Task<ApiResult<AlcoholDeclarationDto>> RecalculateAlcoholDeclarationAsync(Guid id) =>
        _api.PostAsync<AlcoholDeclarationDto>(
            Declaration("/api/reports/orders/alcohol-declarations/{id}/recalculate", id),
            new { });

    /// <summary>
    /// note may be null and is passed through unchanged inside the request body.
    /// </summary>
    public Task<ApiResult<AlcoholDeclarationDto>> AcknowledgeAlcoholDeclarationAsync(
        Guid id,
        AlcoholAcknowledgementKind kind,
        string? note) =>
        _api.PostAsync<AlcoholDeclarationDto>(
            Declaration("/api/reports/orders/alcohol-declarations/{id}/acknowledge", id),
            new AcknowledgeAlcoholDeclarationRequest(kind, note));

    public Task<ApiResult<AlcoholDeclarationDto>> FinalizeAlcoholDeclarationAsync(Guid id) =>
        _api.PostAsync<AlcoholDeclarationDto>(
            Declaration("/api/reports/orders/alcohol-declarations/{id}/finalize", id),
            new { });

    public Task<ApiResult<AlcoholDeclarationDto>> ReopenAlcoholDeclarationAsync(Guid id) =>
        _api.PostAsync<AlcoholDeclarationDto>(
            Declaration("/api/reports/orders/alcohol-declarations/{id}/reopen", id),
            new { });

    public Task<ApiResult<AlcoholDeclarationDto>> FileAlcoholDeclarationAsync(Guid id) =>
        _api.PostAsync<AlcoholDeclarationDto>(
            Declaration("/api/reports/orders/alcohol-declarations/{id}/file", id),
            new { });

    /// <summary>
    /// Unlike the other declaration actions, this one returns an AlcoholReconcileResultDto instead
    /// of the updated declaration.
    /// </summary>
    public Task<ApiResult<AlcoholReconcileResultDto>> ReconcileAlcoholDeclarationAsync(Guid id) =>
        _api.PostAsync<AlcoholReconcileResultDto>(
            Declaration("/api/reports/orders/alcohol-declarations/{id}/reconcile", id),
            new { });

    /// <summary>
    /// Returns the raw document bytes rather than an ApiResult.
    /// </summary>
    public Task<byte[]> DownloadAlcoholDeclarationDocumentAsync(Guid id) =>
        _api.GetBytesAsync(Declaration("/api/reports/orders/alcohol-declarations/{id}/document", id));

    /// <summary>
    /// Guid.ToString uses the default "D" format, which is 32 lower-case hex digits in hyphenated
    /// groups. string.Replace swaps every occurrence of the literal "{id}" in the route.
    /// </summary>
    private static string Declaration(string route, Guid id) =>
        route.Replace("{id}", id.ToString());

    /// <summary>
    /// offerItemId is written in the same "D" Guid format used in declaration routes.
    /// </summary>
    public Task<ApiResult<List<BasketItemDto>>> GetBasketAnalysisAsync(DateTime from, DateTime to, Guid offerItemId) =>
        _api.GetAsync<List<BasketItemDto>>($"/api/reports/orders/basket?from={Iso(from)}&to={Iso(to)}&offerItemId={offerItemId}");

    public Task<ApiResult<List<OrdersByPeriodDto>>> GetOrdersByPeriodAsync(DateTime from, DateTime to, string granularity = "day") =>
        _api.GetAsync<List<OrdersByPeriodDto>>($"/api/reports/orders/by-period?from={Iso(from)}&to={Iso(to)}&granularity={granularity}");

    /// <summary>
    /// groupBy defaults to "orderType" and granularity to "day". Both are inserted unescaped.
    /// </summary>
    public Task<ApiResult<List<OrdersByGroupDto>>> GetOrdersByGroupAsync(
        DateTime from, DateTime to, string granularity = "day", string groupBy = "orderType") =>
        _api.GetAsync<List<OrdersByGroupDto>>($"/api/reports/orders/by-group?from={Iso(from)}&to={Iso(to)}&granularity={granularity}&groupBy={groupBy}");

    public Task<ApiResult<List<PaymentMethodDto>>> GetPaymentMethodsAsync(DateTime from, DateTime to) =>
        _api.GetAsync<List<PaymentMethodDto>>($"/api/reports/orders/payment-methods?from={Iso(from)}&to={Iso(to)}");

    public Task<ApiResult<List<DiscountUsageDto>>> GetDiscountUsageAsync(DateTime from, DateTime to) =>
        _api.GetAsync<List<DiscountUsageDto>>($"/api/reports/orders/discounts?from={Iso(from)}&to={Iso(to)}");

    public Task<ApiResult<OrderPerformanceOverviewDto>> GetOrderPerformanceAsync(DateTime from, DateTime to) =>
        _api.GetAsync<OrderPerformanceOverviewDto>($"/api/reports/orders/performance?from={Iso(from)}&to={Iso(to)}");

    public Task<ApiResult<OrderPerformanceDetailDto>> GetOrderPerformanceDetailAsync(
        DateTime from, DateTime to, OrderPerformanceDetailStage stage) =>
        _api.GetAsync<OrderPerformanceDetailDto>($"/api/reports/orders/performance/detail?from={Iso(from)}&to={Iso(to)}&stage={stage}");

    /// <summary>
    /// key is run through Uri.EscapeDataString because it is caller-supplied text; a key containing
    /// "&amp;" or spaces would otherwise split or break the query. stage and subject go in by enum
    /// name.
    /// </summary>
    public Task<ApiResult<List<PerformanceOrderDto>>> GetOrderPerformanceOrdersAsync(
        DateTime from, DateTime to, OrderPerformanceDetailStage stage, PerformanceSubject subject, string key) =>
        _api.GetAsync<List<PerformanceOrderDto>>(
            $"/api/reports/orders/performance/orders?from={Iso(from)}&to={Iso(to)}&stage={stage}&subject={subject}&key={Uri.EscapeDataString(key)}");

    /// <summary>
    /// orderNumber is an int, so it needs no escaping.
    /// </summary>
    public Task<ApiResult<List<PerformanceOrderItemDto>>> GetOrderPerformanceOrderItemsAsync(
        DateTime from, DateTime to, OrderPerformanceDetailStage stage, int orderNumber) =>
        _api.GetAsync<List<PerformanceOrderItemDto>>(
            $"/api/reports/orders/performance/order-items?from={Iso(from)}&to={Iso(to)}&stage={stage}&orderNumber={orderNumber}");

    /// <summary>
    /// With both filters null, the URL ends right after the to value; each non-null filter adds one
    /// "&amp;name=value" pair.
    /// </summary>
    public Task<ApiResult<OnlineOrdersReportDto>> GetOnlineOrdersAsync(
        DateTime from, DateTime to,
        OnlineFulfillment? fulfillment = null, OnlineOrderOrigin? origin = null) =>
        _api.GetAsync<OnlineOrdersReportDto>(
            $"/api/reports/orders/online?from={Iso(from)}&to={Iso(to)}{OnlineFilterQuery("fulfillment", fulfillment, "origin", origin)}");

    /// <summary>
    /// Takes the parameter names as arguments so one helper serves both the report route
    /// ("fulfillment", "origin") and the orders PDF route ("onlineFulfillment", "onlineOrigin").
    /// For example, a null fulfillment and a set origin give only "&amp;origin=" plus that origin's
    /// enum name; both null give an empty string.
    /// </summary>
    private static string OnlineFilterQuery(
        string fulfillmentName, OnlineFulfillment? fulfillment,
        string originName, OnlineOrderOrigin? origin) =>
        (fulfillment is { } f ? $"&{fulfillmentName}={f}" : "")
        + (origin is { } o ? $"&{originName}={o}" : "");

    /// <summary>
    /// The metric is always sent, defaulting to Orders, while orderType is added only when it has a
    /// value.
    /// </summary>
    public Task<ApiResult<RushHourReportDto>> GetRushHourAsync(
        DateTime from, DateTime to,
        RushHourMetric metric = RushHourMetric.Orders, OrderType? orderType = null) =>
        _api.GetAsync<RushHourReportDto>(
            $"/api/reports/orders/rush-hour?from={Iso(from)}&to={Iso(to)}{RushQuery("metric", metric, "orderType", orderType)}");

    /// <summary>
    /// Parameter names are passed in for the same reason as in OnlineFilterQuery: the PDF route
    /// uses "rushMetric" and "rushOrderType". The metric pair is never omitted.
    /// </summary>
    private static string RushQuery(string metricName, RushHourMetric metric, string typeName, OrderType? orderType) =>
        $"&{metricName}={metric}" + (orderType is { } t ? $"&{typeName}={t}" : "");

    /// <summary>
    /// The query carries every scalar option, the online and rush filters, and then one "sections"
    /// pair per section. The body carries charts, locale, the basket item and tax names. Those are
    /// keyed by decimal and are left to the JSON body rather than the query. landscape defaults to
    /// true here, while the alcohol PDF defaults to false.
    /// </summary>
    public Task<byte[]> DownloadOrdersPdfAsync(
        DateTime from, DateTime to, string granularity, IEnumerable<OrderReportSection> sections,
        string revenueView = "revenue", string groupBy = "orderType", string tableGroupBy = "period",
        IReadOnlyList<ChartImageEntry>? charts = null, PdfLocale? locale = null, Guid? basketItemId = null, string? basketItemName = null, bool landscape = true,
        IReadOnlyDictionary<decimal, string>? taxNames = null, ReportFileFormat format = ReportFileFormat.Pdf,
        OnlineFulfillment? onlineFulfillment = null, OnlineOrderOrigin? onlineOrigin = null,
        RushHourMetric rushMetric = RushHourMetric.Orders, OrderType? rushOrderType = null) =>
        _api.PostBytesAsync(
            $"/api/reports/orders/pdf?from={Iso(from)}&to={Iso(to)}&granularity={granularity}&format={format}&revenueView={revenueView}&groupBy={groupBy}&tableGroupBy={tableGroupBy}&landscape={landscape.ToString().ToLowerInvariant()}"
            + OnlineFilterQuery("onlineFulfillment", onlineFulfillment, "onlineOrigin", onlineOrigin)
            + RushQuery("rushMetric", rushMetric, "rushOrderType", rushOrderType)
            + SectionsQuery(sections),
            new PdfBody(charts, locale, basketItemId, basketItemName, taxNames));

    public Task<ApiResult<List<CookingTimePointDto>>> GetCookingTimeAsync(
        DateTime from, DateTime to, string granularity = "day", string? station = null)
    {
        // Builds the query step by step so the station pair can be added only when needed.
        var query = $"/api/reports/kds/cooking-time?from={Iso(from)}&to={Iso(to)}&granularity={granularity}";
        // Only null omits the station; an empty string still sends "&station=" with no value. A
        // non-empty station is escaped as free text.
        if (station != null)
            query += "&station=" + Uri.EscapeDataString(station);
        return _api.GetAsync<List<CookingTimePointDto>>(query);
    }

    public Task<ApiResult<List<CookPerformanceDto>>> GetCookPerformanceAsync(DateTime from, DateTime to, Guid? cookId = null)
    {
        var query = $"/api/reports/kds/cooks?from={Iso(from)}&to={Iso(to)}";
        // A null cookId omits the filter. A set one is written in Guid "D" format.
        if (cookId.HasValue)
            query += $"&cookId={cookId.Value}";
        return _api.GetAsync<List<CookPerformanceDto>>(query);
    }

    /// <summary>
    /// groupBy defaults to "station" and is sent unescaped.
    /// </summary>
    public Task<ApiResult<List<StationThroughputDto>>> GetStationThroughputAsync(DateTime from, DateTime to, string groupBy = "station") =>
        _api.GetAsync<List<StationThroughputDto>>($"/api/reports/kds/stations?from={Iso(from)}&to={Iso(to)}&groupBy={groupBy}");

    public Task<ApiResult<List<BottleneckDto>>> GetBottleneckAsync(DateTime from, DateTime to) =>
        _api.GetAsync<List<BottleneckDto>>($"/api/reports/kds/bottleneck?from={Iso(from)}&to={Iso(to)}");

    public Task<ApiResult<KdsPerformanceOverviewDto>> GetKdsPerformanceAsync(DateTime from, DateTime to) =>
        _api.GetAsync<KdsPerformanceOverviewDto>($"/api/reports/kds/performance?from={Iso(from)}&to={Iso(to)}");

    public Task<ApiResult<KdsPerformanceDetailDto>> GetKdsPerformanceDetailAsync(
        DateTime from, DateTime to, KdsPerformanceDetailStage stage) =>
        _api.GetAsync<KdsPerformanceDetailDto>($"/api/reports/kds/performance/detail?from={Iso(from)}&to={Iso(to)}&stage={stage}");

    /// <summary>
    /// Mirrors GetOrderPerformanceOrdersAsync on the kds routes and uses KdsPerformanceDetailStage.
    /// key is escaped for the same reason.
    /// </summary>
    public Task<ApiResult<List<PerformanceOrderDto>>> GetKdsPerformanceOrdersAsync(
        DateTime from, DateTime to, KdsPerformanceDetailStage stage, PerformanceSubject subject, string key) =>
        _api.GetAsync<List<PerformanceOrderDto>>(
            $"/api/reports/kds/performance/orders?from={Iso(from)}&to={Iso(to)}&stage={stage}&subject={subject}&key={Uri.EscapeDataString(key)}");

    public Task<ApiResult<List<PerformanceOrderItemDto>>> GetKdsPerformanceOrderItemsAsync(
        DateTime from, DateTime to, KdsPerformanceDetailStage stage, int orderNumber) =>
        _api.GetAsync<List<PerformanceOrderItemDto>>(
            $"/api/reports/kds/performance/order-items?from={Iso(from)}&to={Iso(to)}&stage={stage}&orderNumber={orderNumber}");

    public Task<ApiResult<List<ItemPrepTimeDto>>> GetItemPrepTimeAsync(DateTime from, DateTime to, int limit = 20) =>
        _api.GetAsync<List<ItemPrepTimeDto>>($"/api/reports/kds/item-prep?from={Iso(from)}&to={Iso(to)}&limit={limit}");

    /// <summary>
    /// PdfBody gets only charts and locale here, so its basket and tax members stay null. Sections
    /// are appended at the end of the query.
    /// </summary>
    public Task<byte[]> DownloadKdsPdfAsync(DateTime from, DateTime to, string granularity, IEnumerable<KdsReportSection> sections,
        IReadOnlyList<ChartImageEntry>? charts = null, PdfLocale? locale = null, bool landscape = true,
        ReportFileFormat format = ReportFileFormat.Pdf) =>
        _api.PostBytesAsync(
            $"/api/reports/kds/pdf?from={Iso(from)}&to={Iso(to)}&granularity={granularity}&format={format}&landscape={landscape.ToString().ToLowerInvariant()}{SectionsQuery(sections)}",
            new PdfBody(charts, locale));

    public Task<ApiResult<List<ReservationPeriodDto>>> GetReservationsAsync(DateTime from, DateTime to, string granularity = "day") =>
        _api.GetAsync<List<ReservationPeriodDto>>($"/api/reports/tms/reservations?from={Iso(from)}&to={Iso(to)}&granularity={granularity}");

    public Task<ApiResult<List<PeakHourDto>>> GetPeakHoursAsync(DateTime from, DateTime to) =>
        _api.GetAsync<List<PeakHourDto>>($"/api/reports/tms/peak-hours?from={Iso(from)}&to={Iso(to)}");

    public Task<ApiResult<List<TableUtilizationDto>>> GetTableUtilizationAsync(DateTime from, DateTime to) =>
        _api.GetAsync<List<TableUtilizationDto>>($"/api/reports/tms/tables?from={Iso(from)}&to={Iso(to)}");

    public Task<ApiResult<List<CancellationRateDto>>> GetCancellationRateAsync(DateTime from, DateTime to, string granularity = "day") =>
        _api.GetAsync<List<CancellationRateDto>>($"/api/reports/tms/cancellations?from={Iso(from)}&to={Iso(to)}&granularity={granularity}");

    public Task<ApiResult<TmsPerformanceOverviewDto>> GetTmsPerformanceAsync(DateTime from, DateTime to) =>
        _api.GetAsync<TmsPerformanceOverviewDto>($"/api/reports/tms/performance?from={Iso(from)}&to={Iso(to)}");

    public Task<ApiResult<TmsPerformanceDetailDto>> GetTmsPerformanceDetailAsync(DateTime from, DateTime to) =>
        _api.GetAsync<TmsPerformanceDetailDto>($"/api/reports/tms/performance/detail?from={Iso(from)}&to={Iso(to)}");

    /// <summary>
    /// The tms drill-down has no stage parameter, unlike the order and kds variants. key is still
    /// escaped.
    /// </summary>
    public Task<ApiResult<List<PerformanceOrderDto>>> GetTmsPerformanceOrdersAsync(
        DateTime from, DateTime to, PerformanceSubject subject, string key) =>
        _api.GetAsync<List<PerformanceOrderDto>>(
            $"/api/reports/tms/performance/orders?from={Iso(from)}&to={Iso(to)}&subject={subject}&key={Uri.EscapeDataString(key)}");

    /// <summary>
    /// orderNumber is sent as a plain integer alongside the date range.
    /// </summary>
    public Task<ApiResult<List<PerformanceOrderItemDto>>> GetTmsPerformanceOrderItemsAsync(
        DateTime from, DateTime to, int orderNumber) =>
        _api.GetAsync<List<PerformanceOrderItemDto>>(
            $"/api/reports/tms/performance/order-items?from={Iso(from)}&to={Iso(to)}&orderNumber={orderNumber}");

    /// <summary>
    /// The staff endpoints take only the date range, with no granularity or other filter.
    /// </summary>
    public Task<ApiResult<List<UserSessionReportDto>>> GetSessionsAsync(DateTime from, DateTime to) =>
        _api.GetAsync<List<UserSessionReportDto>>($"/api/reports/staff/sessions?from={Iso(from)}&to={Iso(to)}");

    public Task<ApiResult<List<StaffHoursDto>>> GetStaffHoursAsync(DateTime from, DateTime to) =>
        _api.GetAsync<List<StaffHoursDto>>($"/api/reports/staff/hours?from={Iso(from)}&to={Iso(to)}");

    public Task<ApiResult<List<ShiftReportDto>>> GetShiftsAsync(DateTime from, DateTime to) =>
        _api.GetAsync<List<ShiftReportDto>>($"/api/reports/staff/shifts?from={Iso(from)}&to={Iso(to)}");

    public Task<ApiResult<List<ShiftHoursDto>>> GetShiftHoursAsync(DateTime from, DateTime to) =>
        _api.GetAsync<List<ShiftHoursDto>>($"/api/reports/staff/shift-hours?from={Iso(from)}&to={Iso(to)}");

    public Task<ApiResult<List<CashierPerformanceDto>>> GetCashierPerformanceAsync(DateTime from, DateTime to) =>
        _api.GetAsync<List<CashierPerformanceDto>>($"/api/reports/staff/cashiers?from={Iso(from)}&to={Iso(to)}");

    /// <summary>
    /// Same query layout as DownloadKdsPdfAsync, with TmsReportSection values and the tms route.
    /// </summary>
    public Task<byte[]> DownloadTmsPdfAsync(DateTime from, DateTime to, string granularity, IEnumerable<TmsReportSection> sections,
        IReadOnlyList<ChartImageEntry>? charts = null, PdfLocale? locale = null, bool landscape = true,
        ReportFileFormat format = ReportFileFormat.Pdf) =>
        _api.PostBytesAsync(
            $"/api/reports/tms/pdf?from={Iso(from)}&to={Iso(to)}&granularity={granularity}&format={format}&landscape={landscape.ToString().ToLowerInvariant()}{SectionsQuery(sections)}",
            new PdfBody(charts, locale));

    /// <summary>
    /// The staff PDF sends no granularity, matching the staff data endpoints, which take only a
    /// date range.
    /// </summary>
    public Task<byte[]> DownloadStaffPdfAsync(DateTime from, DateTime to, IEnumerable<StaffReportSection> sections,
        IReadOnlyList<ChartImageEntry>? charts = null, PdfLocale? locale = null, bool landscape = true,
        ReportFileFormat format = ReportFileFormat.Pdf) =>
        _api.PostBytesAsync(
            $"/api/reports/staff/pdf?from={Iso(from)}&to={Iso(to)}&format={format}&landscape={landscape.ToString().ToLowerInvariant()}{SectionsQuery(sections)}",
            new PdfBody(charts, locale));

    /// <summary>
    /// Every route formats its from and to through QueryDate.Iso, so all endpoints see one date
    /// format.
    /// </summary>
    private static string Iso(DateTime dt) => QueryDate.Iso(dt);

    /// <summary>
    /// Materialises the sections once, then emits a repeated key for each one. For example, two
    /// sections A and B give "&amp;sections=A&amp;sections=B", and an empty sequence gives an empty
    /// string. The struct, Enum constraint limits this to enum values, whose names are escaped
    /// before use.
    /// </summary>
    private static string SectionsQuery<TSection>(IEnumerable<TSection> sections) where TSection : struct, Enum
    {
        var list = sections.ToList();
        return list.Count == 0 ? string.Empty : string.Concat(list.Select(s => "&sections=" + Uri.EscapeDataString(s.ToString())));
    }

    /// <summary>
    /// One chart image entry sent in PdfBody.Charts, pairing a Key string with the image string in
    /// ImgDataUri.
    /// </summary>
    public record ChartImageEntry(string Key, string ImgDataUri);

    /// <summary>
    /// Per-section text for a locale. Both members default to null, so a caller may set either,
    /// both or neither.
    /// </summary>
    public record PdfSectionLocale(string? Title = null, IReadOnlyList<string>? Headers = null);

    /// <summary>
    /// Every member defaults to null, so callers can supply any subset of titles, labels and
    /// per-section text keyed by string.
    /// </summary>
    public record PdfLocale(
        string? ReportTitle = null,
        string? GeneratedOn = null,
        IReadOnlyDictionary<string, PdfSectionLocale>? Sections = null,
        string? TotalLabel = null,
        string? SubtotalLabel = null,
        IReadOnlyDictionary<string, string>? Labels = null);

    /// <summary>
    /// Private because only the download methods build it. The orders PDF fills all five members,
    /// while the kds, tms and staff downloads set only Charts and Locale.
    /// </summary>
    private record PdfBody(IReadOnlyList<ChartImageEntry>? Charts, PdfLocale? Locale = null, Guid? BasketItemId = null, string? BasketItemName = null,
        IReadOnlyDictionary<decimal, string>? TaxNames = null);
}
