using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Api.Core;
using DraneTro.Api.Services;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Inventory;
using DraneTro.Core.Services.Profile;

namespace DraneTro.Core.ViewModels.Inventory;

/// <summary>
/// Browse-in-time over recorded deliveries: a date window,
/// a document-number search, and the shared <see cref="ListView"/>
/// sort/page machinery. Expanding a row loads that delivery's own lines.
///
/// <para>
/// No <see cref="TenantViewModel"/> base: that base needs the tenant's <i>own</i>
/// id, which a login does not carry — <see cref="TenantViewModel.HasContext"/>
/// would be permanently false. Same call as <see cref="StockViewModel"/>.
/// </para>
/// </summary>
/// <param name="stock">the delivery queries and receiving.</param>
/// <param name="profile">only to show or hide Receive Delivery.</param>
public partial class DeliveriesViewModel(StockService stock, IProfileService profile) : ObservableObject
{
  private readonly StockService _stock = stock;
  private readonly IProfileService _profile = profile;

  /// <summary>A load that finishes after a newer one began is stale and drops.</summary>
  private int _loadSequence;

  public bool IsLoggedIn => _profile.IsLoggedIn;
  /// <summary>whether the current sign-in carries Delivery.View or Stock.Receive.</summary>
  public bool CanView => _profile.HasPermission(Permission.ViewInventory) || _profile.HasPermission(Permission.ManageStockMovements);
  public bool CanReceive => _profile.HasPermission(Permission.ManageStockMovements);

  /// <summary>as <see cref="StockViewModel"/>: "no deliveries" versus "still loading".</summary>
  public bool IsEmpty => !IsLoading && Deliveries.Count == 0;

  /// <summary>whether a document-number search is narrowing the window — drives "clear filters".</summary>
  public bool HasFilters => !string.IsNullOrWhiteSpace(SearchQuery);

  /// <summary>total lines across the loaded window.</summary>
  public int TotalLines => Deliveries.Sum(d => d.LineCount);

  /// <summary>total value across the loaded window — "we were shipped X worth over this period."</summary>
  public decimal TotalValue => Deliveries.Sum(d => d.TotalValue);

  /// <summary>
  /// The whole window re-ordered, for an export that means "the list as shown" — not
  /// just the visible page.
  /// </summary>
  public List<DeliverySummaryDto> SortedDeliveries => _sortedCache ??= Sort(Deliveries);
  public List<DeliverySummaryDto> PagedDeliveries => ListView.Page(SortedDeliveries, Page);
  public int TotalPages => ListView.TotalPages(Deliveries.Count);
  public int SafePage => ListView.SafePage(Page, Deliveries.Count);

  /// <summary>the concrete sort for the current column; anything else sorts by date received.</summary>
  private List<DeliverySummaryDto> Sort(IEnumerable<DeliverySummaryDto> rows) => SortColumn switch
  {
    DeliverySort.Supplier  => ListView.OrderByText(rows, d => d.SupplierName, SortAscending).ToList(),
    DeliverySort.Document  => ListView.OrderByText(rows, d => d.DocumentNumber, SortAscending).ToList(),
    DeliverySort.Lines     => ListView.OrderByNullsLast(rows, d => (int?)d.LineCount, SortAscending).ToList(),
    DeliverySort.Value     => ListView.OrderByNullsLast(rows, d => (decimal?)d.TotalValue, SortAscending).ToList(),
    DeliverySort.Remaining => ListView.OrderByNullsLast(rows, d => (decimal?)d.RemainingValue, SortAscending).ToList(),
    _                      => ListView.OrderByNullsLast(rows, d => (DateTime?)d.ReceivedAt, SortAscending).ToList(),
  };

  /// <summary>The view's column header calls this when a header is clicked.</summary>
  public void SortBy(DeliverySort column)
  {
    // Each assignment here raises its own change handler, so one click may rewind and rebuild the
    // list twice; both passes end on page 1.
    if (SortColumn == column) SortAscending = !SortAscending;
    else
    {
      // Clicking a new column starts it ascending, except the default column (date received, the
      // fallback in Sort), which starts descending so the newest deliveries show first.
      SortAscending = column != default(DeliverySort);
      SortColumn = column;
    }
  }

  /// <summary>the pager's buttons call this.</summary>
  public void GoToPage(int page) => Page = ListView.SafePage(page, Deliveries.Count);

  private void NotifyListRewound()
  {
    // NotifyList is called explicitly because setting Page to 1 raises nothing when it is already
    // 1, and a re-sort still has to invalidate the cache.
    Page = 1;
    NotifyList();
  }

  private void NotifyList()
  {
    // The cache is dropped before notifying, so the bindings that re-read SortedDeliveries get a
    // fresh Sort instead of the old order.
    _sortedCache = null;
    OnPropertyChanged(nameof(SortedDeliveries));
    OnPropertyChanged(nameof(PagedDeliveries));
    OnPropertyChanged(nameof(TotalPages));
    OnPropertyChanged(nameof(SafePage));
  }

  /// <summary>fetches the window. A failure keeps the list and puts the reason in <see cref="Error"/>.</summary>
  public async Task LoadAsync()
  {
    // The sequence is taken before the await, so any load started after this one makes it stale.
    int sequence = ++_loadSequence;
    IsLoading = true;
    Error = null;

    // To is inclusive of its own day, but ReceivedBefore is exclusive of its argument,
    // so To rides in as to+1.
    ApiResult<List<DeliverySummaryDto>> result = await _stock.GetDeliveriesAsync(
      receivedAfter: From.ToDateTime(TimeOnly.MinValue),
      receivedBefore: To.AddDays(1).ToDateTime(TimeOnly.MinValue),
      search: SearchQuery);

    // A stale result leaves IsLoading alone; the newer load owns it and clears it when it lands.
    if (sequence != _loadSequence) return; // a newer load superseded this one
    // Missing data becomes an empty list, so Count and the totals never meet null.
    if (result.IsSuccess) Deliveries = result.Data ?? [];
    else Error = result.ErrorMessage;
    IsLoading = false;
  }

  /// <summary>sets the date window (To no earlier than From) and reloads.</summary>
  public async Task SetRangeAsync(DateOnly from, DateOnly to)
  {
    From = from;
    // A To earlier than From collapses to a one-day window: from the 10th with to the 5th loads
    // the 10th only.
    To = to < from ? from : to;
    await LoadAsync();
  }

  /// <summary>narrows to a document number; an empty string clears it.</summary>
  public Task SearchAsync(string query)
  {
    SearchQuery = query;
    return LoadAsync();
  }

  /// <summary>expands/collapses a row, loading its lines the first time.</summary>
  public async Task ToggleDetailAsync(Guid id)
  {
    if (ExpandedDeliveryId == id)
    {
      ExpandedDeliveryId = null;
      return;
    }

    ExpandedDeliveryId = id;
    Detail = null;
    DetailError = null;
    IsDetailLoading = true;

    ApiResult<DeliveryDto?> result = await _stock.GetDeliveryAsync(id);
    // If another row was expanded meanwhile, that row's own request sets the loading flag and the
    // detail, so this result is dropped.
    if (ExpandedDeliveryId != id) return; // collapsed or re-expanded while this was in flight

    IsDetailLoading = false;
    // A success that carries no delivery is treated as a failure, so Detail is only ever set to a
    // real delivery.
    if (!result.IsSuccess || result.Data is null) DetailError = result.ErrorMessage;
    else Detail = result.Data;
  }

  /// <summary>
  /// Clears the expanded row — called when the window this page sits on gives way to another
  /// (the outlet picker, tenant switch), so a delivery id from the old tenant can't stay expanded.
  /// </summary>
  public void ClearDetail()
  {
    ExpandedDeliveryId = null;
    Detail = null;
    DetailError = null;
  }

  /// <summary>
  /// Starts true so the "no deliveries" state is not shown before the first load finishes.
  /// </summary>
  [ObservableProperty] private bool _isLoading = true;
  [ObservableProperty] private string? _error;
  [ObservableProperty] private List<DeliverySummaryDto> _deliveries = [];
  /// <summary>
  /// The default window is the last 30 days up to today, inclusive: on the 31st that is the 1st
  /// through the 31st.
  /// </summary>
  [ObservableProperty] private DateOnly _from = DateOnly.FromDateTime(DateTime.Today.AddDays(-30));
  [ObservableProperty] private DateOnly _to = DateOnly.FromDateTime(DateTime.Today);
  [ObservableProperty] private string _searchQuery = string.Empty;
  [ObservableProperty] private int _page = 1;

  [ObservableProperty] private Guid? _expandedDeliveryId;
  [ObservableProperty] private DeliveryDto? _detail;
  [ObservableProperty] private bool _isDetailLoading;
  [ObservableProperty] private string? _detailError;

  [ObservableProperty] private DeliverySort _sortColumn;
  [ObservableProperty] private bool _sortAscending;

  private List<DeliverySummaryDto>? _sortedCache;

  /// <summary>
  /// IsEmpty reads IsLoading, so it must be re-raised whenever loading starts or stops.
  /// </summary>
  partial void OnIsLoadingChanged(bool value) => OnPropertyChanged(nameof(IsEmpty));
  partial void OnDeliveriesChanged(List<DeliverySummaryDto> value)
  {
    // New data always returns to page 1, since the old page number may be beyond the new page
    // count.
    Page = 1;
    NotifyList();
    OnPropertyChanged(nameof(IsEmpty));
    OnPropertyChanged(nameof(TotalLines));
    OnPropertyChanged(nameof(TotalValue));
  }

  partial void OnSearchQueryChanged(string value) => OnPropertyChanged(nameof(HasFilters));
  partial void OnSortColumnChanged(DeliverySort value) => NotifyListRewound();
  partial void OnSortAscendingChanged(bool value) => NotifyListRewound();
  /// <summary>
  /// A page change keeps the current sort, and NotifyList only drops the cache for the next read.
  /// </summary>
  partial void OnPageChanged(int value) => NotifyList();
}
