/*
 * Wraps the inventory report and stock shortfall endpoints. The date-ranged reports share one
 * query shape built with QueryDate.Iso, shortfalls can be listed or resolved, and a rendered
 * report file comes back as raw bytes instead of an ApiResult. Each method forwards one request to
 * the IApiClient and keeps no state.
 */
using DraneTro.Api.Core;
using DraneTro.Contracts.Inventory;
using DraneTro.Contracts.Reports;

namespace DraneTro.Api.Services;

public class InventoryReportService
{
    private readonly IApiClient _api;

    public InventoryReportService(IApiClient api)
    {
        _api = api;
    }

    /// <summary>
    /// Both bounds go through QueryDate.Iso, and the range is not checked here, so a from later
    /// than to is sent as given.
    /// </summary>
    public Task<ApiResult<CogsReportDto>> GetCogsAsync(DateTime from, DateTime to)
        => _api.GetAsync<CogsReportDto>(
            $"/api/inventory/reports/cogs?from={QueryDate.Iso(from)}&to={QueryDate.Iso(to)}");

    public Task<ApiResult<StockValueReportDto>> GetStockValueAsync()
        => _api.GetAsync<StockValueReportDto>("/api/inventory/reports/stock-value");

    public Task<ApiResult<PurchasesReportDto>> GetPurchasesAsync(DateTime from, DateTime to)
        => _api.GetAsync<PurchasesReportDto>(
            $"/api/inventory/reports/purchases?from={QueryDate.Iso(from)}&to={QueryDate.Iso(to)}");

    public Task<ApiResult<UsageReportDto>> GetUsageAsync(DateTime from, DateTime to)
        => _api.GetAsync<UsageReportDto>(
            $"/api/inventory/reports/usage?from={QueryDate.Iso(from)}&to={QueryDate.Iso(to)}");

    public Task<ApiResult<VarianceReportDto>> GetVarianceAsync(DateTime from, DateTime to)
        => _api.GetAsync<VarianceReportDto>(
            $"/api/inventory/reports/variance?from={QueryDate.Iso(from)}&to={QueryDate.Iso(to)}");

    /// <summary>
    /// bool.ToString gives "True" or "False", so it is lowercased to send includeResolved=true or
    /// includeResolved=false.
    /// </summary>
    public Task<ApiResult<List<StockShortfallDto>>> GetShortfallsAsync(bool includeResolved = false)
        => _api.GetAsync<List<StockShortfallDto>>(
            $"/api/inventory/shortfalls?includeResolved={includeResolved.ToString().ToLowerInvariant()}");

    /// <summary>Server-rendered report file. Returns the raw bytes.</summary>
    public Task<byte[]> DownloadReportPdfAsync(
        InventoryReportPdfRequest request,
        bool landscape = false,
        ReportFileFormat format = ReportFileFormat.Pdf)
        => _api.PostBytesAsync(
            $"/api/inventory/reports/pdf?landscape={landscape.ToString().ToLowerInvariant()}&format={format}",
            request);

    /// <summary>
    /// The optional note is wrapped in a ResolveShortfallRequest body even when it is null.
    /// </summary>
    public Task<ApiResult<StockShortfallDto>> ResolveShortfallAsync(Guid id, string? note = null)
        => _api.PostAsync<StockShortfallDto>(
            $"/api/inventory/shortfalls/{id}/resolve",
            new ResolveShortfallRequest(note));
}
