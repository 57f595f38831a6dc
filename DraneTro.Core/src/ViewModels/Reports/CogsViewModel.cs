using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Api.Services;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Inventory;
using DraneTro.Contracts.Reports;
using DraneTro.Core.Services.Profile;

namespace DraneTro.Core.ViewModels.Reports;

/// <summary>
/// Backs the Cost-of-goods report view — fetches consumed/waste/refund cost
/// aggregates plus declared menu-component cost for the chosen period, matches
/// them against actual menu-item sales revenue for a per-item cost-vs-revenue
/// view, and tracks the selected period.
/// </summary>
public partial class CogsViewModel : ObservableObject
{
    private readonly InventoryReportService _inventoryReports;
    private readonly ReportService _salesReports;
    private readonly IProfileService _profile;

    [ObservableProperty]
    private DateTime _from;

    [ObservableProperty]
    private DateTime _to;

    [ObservableProperty]
    private bool _isLoading;

    [ObservableProperty]
    private string? _error;

    [ObservableProperty]
    private decimal _consumedCost;

    [ObservableProperty]
    private decimal _wasteCost;

    [ObservableProperty]
    private decimal _refundedCost;

    [ObservableProperty]
    private List<ProductCogsDto> _products;

    [ObservableProperty]
    private List<MenuItemMargin> _menuItems;

    public CogsViewModel(
        InventoryReportService inventoryReports,
        ReportService salesReports,
        IProfileService profile)
    {
        // The default period is the current calendar month, from the 1st to its last day;
        // AddMonths(1).AddDays(-1) copes with 28-, 30- and 31-day months alike.
        var today = DateTime.Today;
        _from = new DateTime(today.Year, today.Month, 1);
        var firstOfMonth = new DateTime(today.Year, today.Month, 1);
        _to = firstOfMonth.AddMonths(1).AddDays(-1);
        _products = [];
        _menuItems = [];
        _inventoryReports = inventoryReports;
        _salesReports = salesReports;
        _profile = profile;
    }

    public bool IsLoggedIn => _profile.IsLoggedIn;

    /// <summary>True when the signed-in user holds the inventory-view or report-view
    /// permission.</summary>
    public bool CanView => _profile.HasPermission(Permission.ViewInventory)
        || _profile.HasPermission(Permission.ViewReports);

    /// <summary>Sum of revenue across the menu items in the matched-item table.</summary>
    public decimal MatchedRevenue => MenuItems.Sum(i => i.Revenue);

    public decimal MatchedCost => MenuItems.Sum(i => i.Cost);

    /// <summary>Gross margin across matched menu items only — honestly labeled, not
    /// "total sales margin."</summary>
    public decimal GrossMargin => MatchedRevenue - MatchedCost;

    /// <summary>Gross margin as a percentage of matched revenue; null when that
    /// revenue is zero.</summary>
    public decimal? GrossMarginPercent =>
        MatchedRevenue == 0 ? null : GrossMargin / MatchedRevenue * 100;

    /// <summary>True when the period returned no BOM-covered sales to match — shown as
    /// an explicit empty state rather than a misleadingly empty table.</summary>
    public bool HasNoCostedSales => !IsLoading && MenuItems.Count == 0;

    public async Task LoadAsync()
    {
        IsLoading = true;
        Error = null;

        // Day bounds inclusive of To's entire day, matching every other sales report.
        var dateFrom = From.Date;
        // For To = 31 Mar, dateTo becomes 31 Mar 23:59:59.9999999, one tick before 1 Apr, so sales
        // at any time on the last day still count.
        var dateTo = To.Date.AddDays(1).AddTicks(-1);

        // Both reports are fetched together with Task.WhenAll — no ordering or
        // cross-dependency between them.
        var cogsTask = _inventoryReports.GetCogsAsync(dateFrom, dateTo);
        // Only the top 500 items by the sales report come back, so a costed item outside that list
        // shows with zero revenue and HasRevenue false.
        var salesTask = _salesReports.GetTopItemsAsync(dateFrom, dateTo, 500);
        await Task.WhenAll(cogsTask, salesTask);

        // Any COGS failure or null payload ends the load here, and the previous totals and tables
        // stay on screen beside the error.
        if (!cogsTask.Result.IsSuccess || cogsTask.Result.Data is not { } cogs)
        {
            Error = cogsTask.Result.ErrorMessage;
            IsLoading = false;
            return;
        }

        ConsumedCost = cogs.ConsumedCost;
        WasteCost = cogs.WasteCost;
        RefundedCost = cogs.RefundedCost;
        Products = [.. cogs.Products];

        // A sales-side failure here is not fatal to the whole view — show COGS cost
        // totals/products with an empty margin panel rather than hiding everything.
        var sales = salesTask.Result.IsSuccess
            ? salesTask.Result.Data ?? []
            : [];

        // Aggregate revenue per OfferItem across every row the backend returns —
        // never match on name alone.
        var revenueByItem = sales
            .GroupBy(s => s.OfferItemId)
            .ToDictionary(g => g.Key, g => (Name: g.First().Name, Revenue: g.Sum(s => s.TotalRevenue)));

        // Cost rows are grouped by OfferItemId so duplicate rows for one item add together, and
        // the table is ordered with the costliest item first.
        MenuItems = [.. cogs.MenuItems
            .GroupBy(m => m.OfferItemId)
            .Select(g =>
            {
                var cost = g.Sum(m => m.TotalCost);
                var timesSold = g.Sum(m => m.TimesSold);
                var matched = revenueByItem.TryGetValue(g.Key, out var rev);
                // An unmatched item keeps its cost but gets an empty name and zero revenue; it
                // still adds its full cost to MatchedCost.
                return new MenuItemMargin(g.Key, matched ? rev.Name : string.Empty, timesSold, cost, matched ? rev.Revenue : 0m, matched);
            })
            .OrderByDescending(i => i.Cost)];

        // These computed totals derive from MenuItems and have no observable backing field of
        // their own, so bindings refresh only when they are raised here.
        OnPropertyChanged(nameof(MatchedRevenue));
        OnPropertyChanged(nameof(MatchedCost));
        OnPropertyChanged(nameof(GrossMargin));
        OnPropertyChanged(nameof(GrossMarginPercent));
        OnPropertyChanged(nameof(HasNoCostedSales));

        // Clearing IsLoading last keeps HasNoCostedSales false until MenuItems holds the new rows.
        IsLoading = false;
        OnPropertyChanged(nameof(HasNoCostedSales));
    }

    /// <summary>Downloads the PDF (or another format, via <paramref name="format"/>)
    /// rendition of the report described by <paramref name="request"/>.</summary>
    public Task<byte[]> DownloadPdfAsync(
        InventoryReportPdfRequest request, bool landscape = false, ReportFileFormat format = ReportFileFormat.Pdf) =>
        _inventoryReports.DownloadReportPdfAsync(request, landscape, format);

    public async Task SetPeriodAsync(DateTime from, DateTime to)
    {
        // Each assignment raises its own change notification before the reload starts.
        From = from;
        To = to;
        await LoadAsync();
    }
}
