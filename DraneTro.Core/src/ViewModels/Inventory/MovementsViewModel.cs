using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Api.Core;
using DraneTro.Api.Services;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Inventory;
using DraneTro.Core.Services.Profile;

namespace DraneTro.Core.ViewModels.Inventory;

/// <summary>
/// What the movement list can be ordered by.
/// </summary>
public enum MovementSort
{
    When,
    Product,
    Type,
    Quantity,
    Cost,
    Lot,
    Document,
    Who,
}

/// <summary>The calendar windows the page filters by.</summary>
public enum DateRangePreset
{
    Today,
    Yesterday,
    Last7,
    Last30,
    ThisWeek,
    LastWeek,
    ThisMonth,
    LastMonth,
    ThisYear,
    LastYear,

    /// <summary>An explicit range the cashier picked in the calendar.</summary>
    Custom,
}

/// <summary>
/// Drives the stock-movements page: load the recent movements next to the
/// live product list, filter by product and kind, reload from the server.
/// </summary>
public partial class MovementsViewModel : ObservableObject
{
    private readonly StockService _stockService;
    private readonly IProfileService _profile;
    private readonly ProductService _productService;

    [ObservableProperty]
    private string? _error;

    [ObservableProperty]
    private bool _isLoading = true;

    [ObservableProperty]
    private List<StockMovementDto> _movements = [];

    [ObservableProperty]
    private List<ProductDto> _products = [];

    [ObservableProperty]
    private Guid? _filterProductId;

    [ObservableProperty]
    private StockMovementType? _filterType;

    [ObservableProperty]
    private DateOnly _from = RangeOf(DateRangePreset.ThisMonth).From;

    [ObservableProperty]
    private DateOnly _to = RangeOf(DateRangePreset.ThisMonth).To;

    [ObservableProperty]
    private DateRangePreset _filterPreset = DateRangePreset.ThisMonth;

    [ObservableProperty]
    private MovementSort _sortColumn;

    [ObservableProperty]
    private bool _sortAscending;

    [ObservableProperty]
    private int _page = 1;

    private List<StockMovementDto>? _sortedCache;

    public MovementsViewModel(StockService stockService, ProductService productService, IProfileService profile)
    {
        // The constructor fetches nothing. LoadAsync has to be called, and IsLoading starts as
        // true until it finishes.
        _profile = profile;
        _stockService = stockService;
        _productService = productService;
    }

    public bool IsLoggedIn => _profile.IsLoggedIn;

    /// <summary>
    /// May look at the page; whoever may manage movements may also view them.
    /// </summary>
    public bool CanView => _profile.HasPermission(Permission.ViewInventory) || CanManage;

    public bool CanManage => _profile.HasPermission(Permission.ManageStockMovements);

    /// <summary>The loaded movements in the order the column has them.</summary>
    public List<StockMovementDto> SortedMovements => _sortedCache ??= Sort(Movements);

    /// <summary>The page on screen.</summary>
    public List<StockMovementDto> PagedMovements => ListView.Page(SortedMovements, Page);

    /// <summary>
    /// TotalPages and SafePage count the loaded Movements, which are the same rows SortedMovements
    /// pages through.
    /// </summary>
    public int TotalPages => ListView.TotalPages(Movements.Count);

    public int SafePage => ListView.SafePage(Page, Movements.Count);

    private List<StockMovementDto> Sort(IEnumerable<StockMovementDto> rows) =>
        (SortColumn switch
        {
            MovementSort.Product => ListView.OrderByText(rows, m => m.ProductName, SortAscending),
            MovementSort.Type => ListView.OrderByNullsLast(rows, m => (int?)m.Type, SortAscending),
            MovementSort.Quantity => ListView.OrderByNullsLast(rows, m => (decimal?)m.Quantity, SortAscending),
            MovementSort.Cost => ListView.OrderByNullsLast(rows, m => (decimal?)m.CostAmount, SortAscending),
            MovementSort.Lot => ListView.OrderByText(rows, m => m.LotNumber, SortAscending),
            MovementSort.Document => ListView.OrderByText(rows, m => m.DocumentNumber, SortAscending),
            MovementSort.Who => ListView.OrderByText(rows, m => m.UserName, SortAscending),
            _ => ListView.OrderByNullsLast(rows, m => (DateTime?)m.OccurredAt, SortAscending),
        }).ToList();

    /// <summary>Sorts by a column; the same one again flips the direction.</summary>
    public void SortBy(MovementSort column)
    {
        // Clicking the same column flips the direction. A new column starts ascending, except
        // When, which starts newest first. The default column is When with SortAscending false, so
        // the page opens newest first.
        if (SortColumn == column)
            SortAscending = !SortAscending;
        else
        {
            SortAscending = column != MovementSort.When;
            SortColumn = column;
        }
    }

    /// <summary>Jumps to a page, clamped; no reload, the rows are all there.</summary>
    public void GoToPage(int page) => Page = ListView.SafePage(page, Movements.Count);

    /// <summary>A different set of rows or order starts back on the first page.</summary>
    private void NotifyListRewound()
    {
        Page = 1;
        NotifyList();
    }

    private void NotifyList()
    {
        // The cache is dropped on every list, order or page change. SortedMovements then sorts
        // again on its next read.
        _sortedCache = null;
        OnPropertyChanged(nameof(SortedMovements));
        OnPropertyChanged(nameof(PagedMovements));
        OnPropertyChanged(nameof(TotalPages));
        OnPropertyChanged(nameof(SafePage));
    }

    /// <summary>
    /// New rows always start on page 1, even if the old page still exists.
    /// </summary>
    partial void OnMovementsChanged(List<StockMovementDto> value)
    {
        Page = 1;
        NotifyList();
    }

    /// <summary>
    /// A new order sends the view back to page 1. Setting the column and then the direction can run
    /// this twice, which does no harm.
    /// </summary>
    partial void OnSortColumnChanged(MovementSort value) => NotifyListRewound();

    partial void OnSortAscendingChanged(bool value) => NotifyListRewound();

    /// <summary>
    /// A page change alone doesn't need a new sort. NotifyList still clears the cache, so the next
    /// read sorts again.
    /// </summary>
    partial void OnPageChanged(int value) => NotifyList();

    /// <summary>The name the loaded list has for a product id, or null.</summary>
    public string? ProductNameById(Guid? id) =>
        Products.FirstOrDefault(p => p.Id == id)?.Name;

    public async Task LoadAsync()
    {
        IsLoading = true;
        Error = null;

        // The product list feeds the product filter; the movements are the page.
        Task<ApiResult<List<ProductDto>>> productsTask = _productService.GetAllAsync();
        // This first load ignores the product and type filters, while ReloadAsync sends them. Both
        // requests are capped at 500 rows, so totals and counts cover only what was returned.
        Task<ApiResult<List<StockMovementDto>>> movementsTask = _stockService.GetMovementsAsync(
            productId: null, type: null, from: RangeStart, to: RangeEnd, limit: 500);
        // Both requests run at once, and awaiting WhenAll makes reading .Result below
        // non-blocking. Errors are taken from the ApiResult values, not from exceptions.
        await Task.WhenAll(productsTask, movementsTask);

        // If the product list fails, the earlier Products are kept and no Error is set. Only a
        // failure to load movements is shown to the user.
        if (productsTask.Result.IsSuccess)
            Products = (productsTask.Result.Data ?? []).OrderBy(p => p.Name).ToList();

        // On failure Movements keeps its old rows, so the summary below is rebuilt from them.
        if (movementsTask.Result.IsSuccess)
            Movements = movementsTask.Result.Data ?? [];
        else
            Error = movementsTask.Result.ErrorMessage;

        // The summary is rebuilt even after a failure, so the cost cards always match the rows on
        // screen.
        RecalculateSummary();
        IsLoading = false;
    }

    public async Task ReloadAsync()
    {
        IsRefreshing = true;
        Error = null;

        ApiResult<List<StockMovementDto>> result = await _stockService.GetMovementsAsync(
            FilterProductId, FilterType, RangeStart, RangeEnd, limit: 500);

        if (result.IsSuccess)
            Movements = result.Data ?? [];
        else
            Error = result.ErrorMessage;

        RecalculateSummary();
        IsRefreshing = false;
    }

    [ObservableProperty]
    private bool _isRefreshing;

    /// <summary>Narrows the page to one product; null shows them all.</summary>
    public Task SetProductFilterAsync(Guid? productId)
    {
        // Each filter setter reloads from the server on its own. Two setters called back to back
        // send two requests, and the one that finishes last decides the rows.
        FilterProductId = productId;
        return ReloadAsync();
    }

    /// <summary>Narrows the page to one kind of movement; null shows them all.</summary>
    public Task SetTypeFilterAsync(StockMovementType? type)
    {
        FilterType = type;
        return ReloadAsync();
    }

    /// <summary>Opens the page on one of the calendar windows.</summary>
    public Task SetPresetAsync(DateRangePreset preset)
    {
        // Custom has no fixed days of its own. Choosing it changes nothing until SetRangeAsync
        // supplies a range.
        if (preset == DateRangePreset.Custom)
            return Task.CompletedTask;

        (DateOnly from, DateOnly to) = RangeOf(preset);
        From = from;
        To = to;
        FilterPreset = preset;
        return ReloadAsync();
    }

    /// <summary>Applies a range the cashier picked in the calendar.</summary>
    public Task SetRangeAsync(DateOnly from, DateOnly to)
    {
        // A reversed pick is swapped rather than rejected, so From is never after To when the
        // request goes out.
        if (to < from)
            (from, to) = (to, from);

        From = from;
        To = to;
        // A picked range that matches a preset exactly shows as that preset, and anything else
        // shows as Custom. RangeOf reads today's date, so the match holds only for the day it is
        // made.
        FilterPreset = Periods.FirstOrDefault(p => RangeOf(p) == (from, to), DateRangePreset.Custom);
        return ReloadAsync();
    }

    /// <summary>Back to the defaults: this month, nothing narrowed.</summary>
    public Task ClearFiltersAsync()
    {
        FilterProductId = null;
        FilterType = null;
        (From, To) = RangeOf(DateRangePreset.ThisMonth);
        FilterPreset = DateRangePreset.ThisMonth;
        return ReloadAsync();
    }

    /// <summary>The calendar days a preset covers.</summary>
    public static (DateOnly From, DateOnly To) RangeOf(DateRangePreset preset)
    {
        DateOnly today = DateOnly.FromDateTime(DateTime.Today);
        // Monday-based week: DayOfWeek has Sunday = 0, so (d + 6) % 7 gives days since Monday. On
        // a Sunday that is (0 + 6) % 7 = 6, so the week runs back to the Monday six days earlier.
        DateOnly thisMonday = today.AddDays(-(((int)today.DayOfWeek + 6) % 7));
        return preset switch
        {
            DateRangePreset.Today => (today, today),
            DateRangePreset.Yesterday => (today.AddDays(-1), today.AddDays(-1)),
            DateRangePreset.Last7 => (today.AddDays(-6), today),
            DateRangePreset.Last30 => (today.AddDays(-29), today),
            DateRangePreset.ThisWeek => (thisMonday, thisMonday.AddDays(6)),
            DateRangePreset.LastWeek => (thisMonday.AddDays(-7), thisMonday.AddDays(-1)),
            DateRangePreset.ThisMonth => (new DateOnly(today.Year, today.Month, 1),
                new DateOnly(today.Year, today.Month, DateTime.DaysInMonth(today.Year, today.Month))),
            DateRangePreset.LastMonth => (new DateOnly(today.Year, today.Month, 1).AddMonths(-1),
                new DateOnly(today.Year, today.Month, 1).AddDays(-1)),
            DateRangePreset.ThisYear => (new DateOnly(today.Year, 1, 1), new DateOnly(today.Year, 12, 31)),
            DateRangePreset.LastYear => (new DateOnly(today.Year - 1, 1, 1), new DateOnly(today.Year - 1, 12, 31)),
            _ => (today, today),
        };
    }

    /// <summary>The selected days as the server reads them, [from, to).</summary>
    private DateTime RangeStart => From.ToDateTime(TimeOnly.MinValue);

    /// <summary>
    /// The end is exclusive, so it is midnight after the last chosen day. For a range of 1 to 31
    /// March, the server gets [1 Mar 00:00, 1 Apr 00:00), and movements late on 31 March still
    /// count.
    /// </summary>
    private DateTime RangeEnd => To.AddDays(1).ToDateTime(TimeOnly.MinValue);

    [ObservableProperty]
    private decimal _receivedCost;

    [ObservableProperty]
    private decimal _consumedCost;

    [ObservableProperty]
    private decimal _wastedCost;

    private void RecalculateSummary()
    {
        // Each cost is the signed sum of CostAmount. No absolute value is taken here, unlike
        // SummaryQuantity, so the sign the server sends is what shows.
        ReceivedCost = Movements.Where(m => m.Type == StockMovementType.Receipt).Sum(m => m.CostAmount);
        ConsumedCost = Movements.Where(m => m.Type == StockMovementType.Consumption).Sum(m => m.CostAmount);
        WastedCost = Movements.Where(m => m.Type == StockMovementType.Waste).Sum(m => m.CostAmount);
    }

    /// <summary>
    /// Absolute quantity and unit for a summary card, or null when there is
    /// nothing to show or the loaded rows span more than one unit.
    /// </summary>
    public (decimal Quantity, string Unit)? SummaryQuantity(StockMovementType type)
    {
        List<StockMovementDto> rows = Movements.Where(m => m.Type == type).ToList();
        if (rows.Count == 0)
            return null;

        // Quantities in different units can't be added. Kilograms plus pieces gives null, and the
        // card shows no quantity.
        List<string> units = rows.Select(m => m.UnitAbbreviation).Distinct().ToList();
        if (units.Count != 1)
            return null;

        // The absolute value is taken, so consumption or waste stored as negative still reads as a
        // positive amount, e.g. −3 + −2 → 5.
        return (Math.Abs(rows.Sum(m => m.Quantity)), units[0]);
    }

    /// <summary>How many loaded movements are of a given kind.</summary>
    public int CountOfType(StockMovementType type) =>
        Movements.Count(m => m.Type == type);

    /// <summary>The choices for the type select, first entry = all.</summary>
    public static IReadOnlyList<StockMovementType?> TypeFilters { get; } =
    [
        null,
        StockMovementType.Receipt,
        StockMovementType.Consumption,
        StockMovementType.Waste,
        StockMovementType.Adjustment,
        StockMovementType.Opening,
        StockMovementType.Transfer,
    ];

    /// <summary>The presets shown in the range select, narrowest first.</summary>
    public static IReadOnlyList<DateRangePreset> Periods { get; } =
    [
        DateRangePreset.Today,
        DateRangePreset.Yesterday,
        DateRangePreset.Last7,
        DateRangePreset.Last30,
        DateRangePreset.ThisWeek,
        DateRangePreset.LastWeek,
        DateRangePreset.ThisMonth,
        DateRangePreset.LastMonth,
        DateRangePreset.ThisYear,
        DateRangePreset.LastYear,
    ];
}
