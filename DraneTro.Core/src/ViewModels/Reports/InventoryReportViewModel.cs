/*
 * Drives a screen of four inventory reports: stock value, purchases, usage and waste, and
 * stocktake variance. LoadAsync fetches one tab's report on demand and records the tab in a loaded
 * set. A change to the period removes the period-based tabs from that set. The raw report objects
 * are kept unfiltered, and every row list, total and grouping is a computed property that filters
 * through Includes each time it is read. Any change to the filters, the category list or a report
 * raises change notifications for all of those properties at once.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Api.Core;
using DraneTro.Api.Services;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Inventory;
using DraneTro.Contracts.Reports;
using DraneTro.Core.Services.Modules;
using DraneTro.Core.Services.Profile;

namespace DraneTro.Core.ViewModels.Reports;

public partial class InventoryReportViewModel : ObservableObject
{
    private readonly InventoryReportService _reports;
    private readonly ProductService _products;
    private readonly IProfileService _profile;
    private readonly ModuleService _modules;

    [ObservableProperty]
    private DateTime _from = new(DateTime.Today.Year, DateTime.Today.Month, 1);

    [ObservableProperty]
    private DateTime _to = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(1).AddDays(-1);

    [ObservableProperty]
    private bool _isLoading;

    [ObservableProperty]
    private string? _error;

    [ObservableProperty]
    private List<ProductCategoryDto> _categories = [];

    [ObservableProperty]
    private Guid? _categoryFilter;

    [ObservableProperty]
    private bool _ageRestrictedOnly;

    [ObservableProperty]
    private StockValueReportDto? _stockValue;

    [ObservableProperty]
    private PurchasesReportDto? _purchases;

    [ObservableProperty]
    private UsageReportDto? _usage;

    [ObservableProperty]
    private VarianceReportDto? _variance;

    /// <summary>
    /// Tabs whose data matches the current period. The stock value tab stays in the set across
    /// period changes because it takes no dates.
    /// </summary>
    private readonly HashSet<InventoryReportTab> _loaded = [];

    /// <summary>
    /// Every property derived from the filtered rows. NotifyFiltered raises a change for each name,
    /// so a new derived property must be listed here or bound views will not refresh.
    /// </summary>
    private static readonly string[] FilteredProperties =
    [
        nameof(StockRows), nameof(StockTotalValue), nameof(StockLowCount), nameof(StockExpiringLots),
        nameof(StockExpiringValue), nameof(StockByCategory),
        nameof(PurchaseRows), nameof(PurchaseSpend), nameof(PurchaseDeliveries), nameof(PurchasesByCategory),
        nameof(PurchasesBySupplier),
        nameof(UsageRows), nameof(UsageConsumedCost), nameof(UsageWasteCost), nameof(WastePercent),
        nameof(UsageByCategory), nameof(WasteByReason), nameof(WasteByUser),
        nameof(VarianceRows), nameof(VarianceShortageValue), nameof(VarianceSurplusValue), nameof(VarianceNetValue),
        nameof(VarianceStocktakes), nameof(VarianceByCategory),
    ];

    public InventoryReportViewModel(InventoryReportService reports, ProductService products,
        IProfileService profile, ModuleService modules)
    {
        _reports = reports;
        _products = products;
        _profile = profile;
        _modules = modules;
    }

    public bool IsLoggedIn => _profile.IsLoggedIn;

    public int AdultAge => _modules.AdultAge;

    public bool CanView => _profile.HasPermission(Permission.ViewReports)
                           || _profile.HasPermission(Permission.ManageProducts);

    public bool IsAvailable => _modules.IsInventoryEnabled;

    /// <summary>
    /// Stock value is fetched without dates, so only the other three tabs depend on From and To.
    /// </summary>
    public static bool UsesPeriod(InventoryReportTab tab) => tab != InventoryReportTab.StockValue;

    public bool IsLoaded(InventoryReportTab tab) => _loaded.Contains(tab);

    public bool HasAgeRestrictedCategories => Categories.Any(c => c.IsAgeRestricted);

    public void InvalidatePeriod()
    {
        // Marks Purchases, Usage and Variance as stale but keeps their data. A view that checks
        // IsLoaded can then reload them.
        _loaded.RemoveWhere(UsesPeriod);
        OnPropertyChanged(nameof(IsLoaded));
    }

    public bool Includes(Guid categoryId)
    {
        // Both filters must pass, and a null CategoryFilter admits any category. Under
        // AgeRestrictedOnly, a category missing from Categories counts as not restricted, so every
        // row is excluded until categories have loaded.
        if (CategoryFilter is Guid filter && categoryId != filter)
            return false;
        if (AgeRestrictedOnly && !(Categories.FirstOrDefault(c => c.Id == categoryId)?.IsAgeRestricted ?? false))
            return false;
        return true;
    }

    // Stock value
    public List<ProductStockValueDto> StockRows =>
        StockValue?.Products.Where(p => Includes(p.CategoryId)).ToList() ?? [];

    /// <summary>
    /// Each total re-reads StockRows, which filters the full product list again on every access.
    /// </summary>
    public decimal StockTotalValue => StockRows.Sum(r => r.Value);

    public int StockLowCount => StockRows.Count(r => r.IsLow);

    public int StockExpiringLots => StockRows.Sum(r => r.ExpiringLots);

    public decimal StockExpiringValue => StockRows.Sum(r => r.ExpiringValue);

    public List<CategoryAmount> StockByCategory =>
        ByCategory(StockRows, r => r.CategoryId, r => r.Value, r => r.ExpiringValue);

    // Purchases
    public List<ProductPurchaseDto> PurchaseRows =>
        Purchases?.Products.Where(p => Includes(p.CategoryId)).ToList() ?? [];

    public decimal PurchaseSpend => PurchaseRows.Sum(r => r.Spend);

    private IEnumerable<SupplierPurchaseDto> SupplierRowsInView =>
        Purchases?.Suppliers.Where(s => Includes(s.CategoryId)) ?? Array.Empty<SupplierPurchaseDto>();

    /// <summary>
    /// A delivery can appear in several supplier rows, so ids are de-duplicated: rows holding {A,B}
    /// and {B,C} give 3.
    /// </summary>
    public int PurchaseDeliveries => SupplierRowsInView.SelectMany(s => s.DeliveryIds).Distinct().Count();

    public List<CategoryAmount> PurchasesByCategory =>
        ByCategory(PurchaseRows, r => r.CategoryId, r => r.Spend, _ => 0m);

    /// <summary>
    /// Supplier rows can repeat a supplier, one row per category, so grouping merges them. The name
    /// is the first non-null name in the group.
    /// </summary>
    public List<SupplierSpend> PurchasesBySupplier =>
        SupplierRowsInView
            .GroupBy(s => s.SupplierId)
            .Select(g => new SupplierSpend(
                g.Key,
                g.Select(s => s.SupplierName).FirstOrDefault(n => n != null),
                g.Sum(s => s.Spend),
                g.SelectMany(s => s.DeliveryIds).Distinct().Count(),
                g.Sum(s => s.Products)))
            .OrderByDescending(s => s.Spend)
            .ToList();

    // Usage and waste
    public List<ProductUsageDto> UsageRows =>
        Usage?.Products.Where(p => Includes(p.CategoryId)).ToList() ?? [];

    public decimal UsageConsumedCost => UsageRows.Sum(r => r.ConsumedCost);

    public decimal UsageWasteCost => UsageRows.Sum(r => r.WasteCost);

    public decimal? WastePercent
    {
        get
        {
            var total = UsageConsumedCost + UsageWasteCost;
            // The waste share of the combined cost: consumed 90 and waste 10 gives 10 / 100 × 100
            // = 10. It is null when the total is not positive, which also avoids dividing by zero.
            return total > 0 ? UsageWasteCost / total * 100m : null;
        }
    }

    public List<CategoryAmount> UsageByCategory =>
        ByCategory(UsageRows, r => r.CategoryId, r => r.ConsumedCost, r => r.WasteCost);

    /// <summary>
    /// Merges the per-category waste rows by reason after filtering, so the totals follow the
    /// category filters.
    /// </summary>
    public List<WasteReasonTotal> WasteByReason =>
        (Usage?.WasteByReason ?? Array.Empty<WasteByReasonDto>())
            .Where(w => Includes(w.CategoryId))
            .GroupBy(w => w.Reason)
            .Select(g => new WasteReasonTotal(g.Key, g.Sum(w => w.Cost), g.Sum(w => w.Entries)))
            .OrderByDescending(w => w.Cost)
            .ToList();

    /// <summary>
    /// Same merge as WasteByReason, keyed by user, taking the first non-null user name.
    /// </summary>
    public List<WasteUserTotal> WasteByUser =>
        (Usage?.WasteByUser ?? Array.Empty<WasteByUserDto>())
            .Where(w => Includes(w.CategoryId))
            .GroupBy(w => w.UserId)
            .Select(g => new WasteUserTotal(
                g.Key,
                g.Select(w => w.UserName).FirstOrDefault(n => n != null),
                g.Sum(w => w.Cost),
                g.Sum(w => w.Entries)))
            .OrderByDescending(w => w.Cost)
            .ToList();

    // Stocktake variance
    public List<ProductVarianceDto> VarianceRows =>
        Variance?.Products.Where(p => Includes(p.CategoryId)).ToList() ?? [];

    public decimal VarianceShortageValue => VarianceRows.Sum(r => r.ShortageValue);

    public decimal VarianceSurplusValue => VarianceRows.Sum(r => r.SurplusValue);

    /// <summary>
    /// Positive when the counted surplus outweighs the shortage.
    /// </summary>
    public decimal VarianceNetValue => VarianceSurplusValue - VarianceShortageValue;

    public int VarianceStocktakes => Variance?.Stocktakes ?? 0;

    /// <summary>
    /// The main amount per category is net variance (surplus minus shortage), and the secondary
    /// amount is the shortage alone.
    /// </summary>
    public List<CategoryAmount> VarianceByCategory =>
        ByCategory(VarianceRows, r => r.CategoryId, r => r.SurplusValue - r.ShortageValue, r => r.ShortageValue);

    public async Task LoadAsync(InventoryReportTab tab)
    {
        // Clears any earlier error before loading. Error is set again only if this load fails.
        IsLoading = true;
        Error = null;

        // Categories are fetched only while the list is empty. A failed or empty result leaves it
        // empty, so the next load tries again.
        if (Categories.Count == 0)
        {
            var categories = await _products.GetCategoriesAsync();
            if (categories is { IsSuccess: true })
            {
                // Categories with a StandardKey sort first, because false orders before true, and
                // then by SortOrder.
                Categories = (categories.Data ?? new List<ProductCategoryDto>())
                    .OrderBy(c => !c.StandardKey.HasValue)
                    .ThenBy(c => c.SortOrder)
                    .ToList();
            }
        }

        var from = From.Date;
        // Widens the end date to its last tick so the whole final day is included: To = Mar 31
        // becomes Mar 31 23:59:59.9999999.
        var to = To.Date.AddDays(1).AddTicks(-1);
        string? error = null;

        switch (tab)
        {
            case InventoryReportTab.StockValue:
            {
                var result = await _reports.GetStockValueAsync();
                // When the call fails or returns no data, the previous report object is kept and
                // only the error message is captured.
                if (result is { IsSuccess: true, Data: { } data })
                    StockValue = data;
                else
                    error = result?.ErrorMessage;
                break;
            }
            case InventoryReportTab.Purchases:
            {
                var result = await _reports.GetPurchasesAsync(from, to);
                if (result is { IsSuccess: true, Data: { } data })
                    Purchases = data;
                else
                    error = result?.ErrorMessage;
                break;
            }
            case InventoryReportTab.Usage:
            {
                var result = await _reports.GetUsageAsync(from, to);
                if (result is { IsSuccess: true, Data: { } data })
                    Usage = data;
                else
                    error = result?.ErrorMessage;
                break;
            }
            case InventoryReportTab.Variance:
            {
                var result = await _reports.GetVarianceAsync(from, to);
                if (result is { IsSuccess: true, Data: { } data })
                    Variance = data;
                else
                    error = result?.ErrorMessage;
                break;
            }
        }

        // A tab is marked loaded only when no error was captured; otherwise Error is set and the
        // tab stays unloaded for a later retry.
        if (error == null)
            _loaded.Add(tab);
        else
            Error = error;

        // IsLoaded is a method, so this raises a notification under its name to tell listeners
        // that the loaded set may have changed.
        OnPropertyChanged(nameof(IsLoaded));
        IsLoading = false;
    }

    /// <summary>
    /// Passes the request, orientation and file format straight to the report service and returns
    /// the file's bytes.
    /// </summary>
    public Task<byte[]> DownloadPdfAsync(InventoryReportPdfRequest request, bool landscape = false,
        ReportFileFormat format = ReportFileFormat.Pdf)
        => _reports.DownloadReportPdfAsync(request, landscape, format);

    /// <summary>
    /// Groups rows by category, sums the main and secondary amounts, counts the rows in each group,
    /// and orders the groups by main amount, largest first.
    /// </summary>
    private static List<CategoryAmount> ByCategory<T>(IEnumerable<T> rows, Func<T, Guid> category,
        Func<T, decimal> amount, Func<T, decimal> secondary) =>
        rows.GroupBy(category)
            .Select(g => new CategoryAmount(g.Key, g.Sum(amount), g.Sum(secondary), g.Count()))
            .OrderByDescending(c => c.Amount)
            .ToList();

    private void NotifyFiltered()
    {
        foreach (var name in FilteredProperties)
            OnPropertyChanged(name);
    }

    /// <summary>
    /// A new start date makes the period-based reports stale.
    /// </summary>
    partial void OnFromChanged(DateTime value) => InvalidatePeriod();

    partial void OnToChanged(DateTime value) => InvalidatePeriod();

    /// <summary>
    /// The category list affects Includes under the age-restricted filter, so every filtered view
    /// is refreshed.
    /// </summary>
    partial void OnCategoriesChanged(List<ProductCategoryDto> value)
    {
        OnPropertyChanged(nameof(HasAgeRestrictedCategories));
        NotifyFiltered();
    }

    partial void OnCategoryFilterChanged(Guid? value) => NotifyFiltered();

    partial void OnAgeRestrictedOnlyChanged(bool value) => NotifyFiltered();

    /// <summary>
    /// Replacing a report refreshes all derived properties, not only those of its own tab.
    /// </summary>
    partial void OnStockValueChanged(StockValueReportDto? value) => NotifyFiltered();

    partial void OnPurchasesChanged(PurchasesReportDto? value) => NotifyFiltered();

    partial void OnUsageChanged(UsageReportDto? value) => NotifyFiltered();

    partial void OnVarianceChanged(VarianceReportDto? value) => NotifyFiltered();
}
