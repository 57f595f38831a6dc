using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Api.Core;
using DraneTro.Api.Services;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Inventory;
using DraneTro.Core.Services.Profile;

namespace DraneTro.Core.ViewModels.Inventory;

/// <summary>Column the shortfall queue is sorted by.</summary>
public enum ShortfallSort { Recorded, Product, Required, Available, Deficit }

/// <summary>Why recipes could not be paid for. Each row records where
/// <see cref="StockShortfallDto.Required"/> of an ingredient could not be
/// deducted, because <see cref="StockShortfallDto.Available"/> was less. Nothing here
/// blocks a sale; it is the queue of claims made on stock that did not exist.</summary>
public partial class ShortfallsViewModel : ObservableObject
{
    private readonly InventoryReportService _reports;
    private readonly IProfileService _profile;

    public ShortfallsViewModel(InventoryReportService reports, IProfileService profile)
    {
        _reports = reports;
        _profile = profile;
    }

    public bool IsLoggedIn => _profile.IsLoggedIn;

    /// <summary>May see the queue: Purchase::View, or Purchase::Manage, which implies it.</summary>
    public bool CanView => _profile.HasPermission(Permission.ViewInventory) || CanManage;

    /// <summary>May acknowledge a shortfall. That writes a purchasing decision, so it is
    /// Purchase::Manage.</summary>
    public bool CanManage => _profile.HasPermission(Permission.ManageSupplyPlanning);

    /// <summary>
    /// This starts true so IsClear reads false before the first load, rather than showing the
    /// empty-queue state.
    /// </summary>
    [ObservableProperty] private bool _isLoading = true;
    [ObservableProperty] private string? _error;
    [ObservableProperty] private bool _showResolved;
    [ObservableProperty] private List<StockShortfallDto> _shortfalls = [];

    /// <summary>A clear queue is the good news state; banners should read it that way
    /// rather than showing an empty table with no header.</summary>
    public bool IsClear => !IsLoading && Shortfalls.Count == 0;

    // --- Sorting + paging ---------------------------------------------------------
    // Every change to the list, the sort or the page goes through NotifyList, so nothing
    // gets missed.

    [ObservableProperty]
    private ShortfallSort _sortColumn;

    [ObservableProperty]
    private bool _sortAscending;

    [ObservableProperty]
    private int _page = 1;

    /// <summary>
    /// This is cleared only in NotifyList. A list, sort or page change that bypasses it would leave
    /// SortedShortfalls in its old order.
    /// </summary>
    private List<StockShortfallDto>? _sortedCache;

    public List<StockShortfallDto> SortedShortfalls => _sortedCache ??= Sort(Shortfalls);

    public List<StockShortfallDto> PagedShortfalls => ListView.Page<StockShortfallDto>(SortedShortfalls, Page);

    /// <summary>
    /// The page count uses Shortfalls.Count, the same row count the sorted list has.
    /// </summary>
    public int TotalPages => ListView.TotalPages(Shortfalls.Count);

    /// <summary>
    /// This is the page number clamped to the current row count, for display when Page is out of
    /// range.
    /// </summary>
    public int SafePage => ListView.SafePage(Page, Shortfalls.Count);

    private List<StockShortfallDto> Sort(IEnumerable<StockShortfallDto> rows)
    {
        IEnumerable<StockShortfallDto> sorted = SortColumn switch
        {
            ShortfallSort.Product => ListView.OrderByText(rows, r => r.ProductName, SortAscending),
            ShortfallSort.Required => ListView.OrderByNullsLast(rows, r => (decimal?)r.Required, SortAscending),
            ShortfallSort.Available => ListView.OrderByNullsLast(rows, r => (decimal?)r.Available, SortAscending),
            ShortfallSort.Deficit => ListView.OrderByNullsLast(rows, r => (decimal?)r.Deficit, SortAscending),
            _ => ListView.OrderByNullsLast(rows, r => (DateTime?)r.OccurredAt, SortAscending),
        };
        return sorted.ToList();
    }

    /// <summary>Clicking a column toggles between ascending and descending. Switching to a
    /// different column goes ascending for product, required and available, and descending
    /// for deficit and the recorded date.</summary>
    public void SortBy(ShortfallSort column)
    {
        // Clicking the same column only flips the direction. OnSortAscendingChanged then rewinds
        // to page one.
        if (SortColumn == column)
        {
            SortAscending = !SortAscending;
            return;
        }
        // The all-time queue is the one worth reading newest-first.
        SortAscending = column is ShortfallSort.Product or ShortfallSort.Required or ShortfallSort.Available;
        // Setting both properties can raise NotifyListRewound twice. That is harmless, because the
        // sort cache is rebuilt lazily on the next read.
        SortColumn = column;
    }

    /// <summary>
    /// A requested page is clamped before it is stored, so paging buttons can pass any number.
    /// </summary>
    public void GoToPage(int page) => Page = ListView.SafePage(page, Shortfalls.Count);

    /// <summary>Back to page one whenever the order changes.</summary>
    private void NotifyListRewound()
    {
        Page = 1;
        NotifyList();
    }

    /// <summary>Drops the sort cache and raises every property derived from the list, the
    /// sort and the page.</summary>
    private void NotifyList()
    {
        _sortedCache = null;
        OnPropertyChanged(nameof(SortedShortfalls));
        OnPropertyChanged(nameof(PagedShortfalls));
        OnPropertyChanged(nameof(TotalPages));
        OnPropertyChanged(nameof(SafePage));
    }

    /// <summary>
    /// A new list does not rewind the page. SafePage covers a page that no longer exists.
    /// </summary>
    partial void OnShortfallsChanged(List<StockShortfallDto> value) => NotifyList();

    partial void OnSortColumnChanged(ShortfallSort value) => NotifyListRewound();

    partial void OnSortAscendingChanged(bool value) => NotifyListRewound();

    partial void OnPageChanged(int value) => NotifyList();

    /// <summary>How many claims still stand.</summary>
    public int UnresolvedCount => Shortfalls.Count(s => !s.IsResolved);

    public async Task LoadAsync()
    {
        IsLoading = true;
        // On failure Shortfalls is left untouched, so the previous rows stay visible beside the
        // error.
        Error = null;
        var result = await _reports.GetShortfallsAsync(ShowResolved);
        if (result.IsSuccess)
            Shortfalls = result.Data ?? [];
        else
            Error = result.ErrorMessage;
        IsLoading = false;
        // IsClear and UnresolvedCount are computed from other state, so no setter raises them.
        // They are raised here on both success and failure.
        OnPropertyChanged(nameof(IsClear));
        OnPropertyChanged(nameof(UnresolvedCount));
    }

    public async Task ToggleShowResolvedAsync(bool value)
    {
        ShowResolved = value;
        // The filter changes which rows come back, so the old page number no longer applies.
        Page = 1;
        await LoadAsync();
    }

    /// <summary>Acknowledge a shortfall with an optional note, then reload the queue.</summary>
    public async Task<bool> ResolveAsync(Guid id, string? note = null)
    {
        var result = await _reports.ResolveShortfallAsync(id, note);
        if (!result.IsSuccess)
        {
            Error = result.ErrorMessage;
            return false;
        }
        // The queue is reloaded from the server rather than edited locally, so the resolved row
        // stays or goes according to ShowResolved.
        await LoadAsync();
        return true;
    }
}
