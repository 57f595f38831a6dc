/*
 * Backs a list of app download records: LoadAsync fetches all records once, and the filtered,
 * sorted and paged views are derived from them on demand. Any change to the rows, search text,
 * date range or sort sets Page back to 1 and drops the cached filtered list, while a page change
 * only drops the cache. Each change then raises change notifications for every derived property,
 * so the next read rebuilds the list through ListView.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Api.Services;
using DraneTro.Api.Core;
using DraneTro.Contracts.Identity;
using DraneTro.Core.Services.Profile;

namespace DraneTro.Core.ViewModels.ClientManager;

public partial class AppDownloadsViewModel : ObservableObject
{
    private readonly AppDownloadTrackingService _downloads;
    private readonly IProfileService _profile;

    [ObservableProperty]
    private bool _isLoading = true;

    [ObservableProperty]
    private string _error = null!;

    [ObservableProperty]
    private List<AppDownloadDto> _downloadRows = [];

    [ObservableProperty]
    private string _searchQuery = string.Empty;

    [ObservableProperty]
    private DateOnly _from = DateOnly.FromDateTime(DateTime.Today);

    [ObservableProperty]
    private DateOnly _to = DateOnly.FromDateTime(DateTime.Today);

    [ObservableProperty]
    private AppDownloadSort _sortColumn;

    [ObservableProperty]
    private bool _sortAscending;

    [ObservableProperty]
    private int _page = 1;

    /// <summary>
    /// Null means stale; FilteredRows rebuilds it on the next read, and NotifyList resets it to
    /// null.
    /// </summary>
    private List<AppDownloadDto>? _filteredCache;

    public AppDownloadsViewModel(AppDownloadTrackingService downloads, IProfileService profile)
    {
        _downloads = downloads;
        _profile = profile;
    }

    public bool IsLoggedIn => _profile.IsLoggedIn;
    /// <summary>
    /// A null CurrentUser compares as null == 1, which is false, so viewing is denied.
    /// </summary>
    public bool CanView => _profile.CurrentUser?.RoleLevel == 1;

    // O cache evita filtrar/ordenar a lista toda para cada binding individual
    // num rebind do WebView. Cada setter que muda o filtrado esvazia o cache
    // junto com o NotifyList, que notifica as leituras pelo nome.
    public List<AppDownloadDto> FilteredRows =>
        _filteredCache ??= Filter(DownloadRows);

    // A página é fatia do resultado já filtrado e ordenado; trocar
    // SearchQuery ou SortColumn volta para a página 1. A ordenação fica em
    // ListView.
    public List<AppDownloadDto> PagedRows => ListView.Page(FilteredRows, Page);
    public int TotalPages => ListView.TotalPages(FilteredRows.Count);
    public int SafePage => ListView.SafePage(Page, FilteredRows.Count);
    public int TotalRows => FilteredRows.Count;
    public int AnonymousCount => FilteredRows.Count(r => r.OrganizationId == null);
    /// <summary>
    /// Rows without an organization are left out, not counted as one extra group.
    /// </summary>
    public int OrganizationCount => FilteredRows
        .Where(r => r.OrganizationId != null)
        .Select(r => r.OrganizationId)
        .Distinct()
        .Count();

    private List<AppDownloadDto> Filter(IEnumerable<AppDownloadDto> rows)
    {
        var from = From.ToDateTime(TimeOnly.MinValue);
        // The upper bound is midnight after To, compared with <, so To's whole day is included. A
        // one-day range from day N to day N keeps times from 00:00 on day N up to, but not
        // including, 00:00 on day N+1.
        var to = To.AddDays(1).ToDateTime(TimeOnly.MinValue);

        var filtered = rows.Where(r =>
        {
            // The date bounds are local midnights, so CreatedAt is converted to local time before
            // it is compared with them.
            var day = r.CreatedAt.ToLocalTime();
            if (day < from || day >= to) return false;
            // An empty or whitespace-only search matches every row in the date range.
            if (string.IsNullOrWhiteSpace(SearchQuery)) return true;
            return Contains(r.OrganizationName, SearchQuery) || Contains(r.UserName, SearchQuery);
        });

        return Sort(filtered);
    }

    private static bool Contains(string? value, string query) =>
        value is not null && value.Contains(query, StringComparison.OrdinalIgnoreCase);

    private List<AppDownloadDto> Sort(IEnumerable<AppDownloadDto> rows)
    {
        // The default arm sorts by CreatedAt, which covers Date and any other enum value.
        IEnumerable<AppDownloadDto> ordered = SortColumn switch
        {
            AppDownloadSort.Organization => ListView.OrderByText(rows, r => r.OrganizationName, SortAscending),
            AppDownloadSort.User => ListView.OrderByText(rows, r => r.UserName, SortAscending),
            AppDownloadSort.Source => ListView.OrderByNullsLast(rows, r => (int?)r.Source, SortAscending),
            AppDownloadSort.Version => ListView.OrderByNullsLast(rows, r => (int?)r.Build, SortAscending),
            _ => ListView.OrderByNullsLast(rows, r => (DateTime?)r.CreatedAt, SortAscending),
        };

        return ordered.ToList();
    }

    public void SortBy(AppDownloadSort column)
    {
        // Clicking the active column flips the direction. A new column starts ascending, except
        // Date, which starts descending. Each of the two assignments fires its own change handler.
        if (SortColumn == column)
            SortAscending = !SortAscending;
        else
        {
            // A Data entra no topo do clique na coluna — a mais nova
            // primeiro.
            SortAscending = column != AppDownloadSort.Date;
            SortColumn = column;
        }
    }

    /// <summary>
    /// The requested page is clamped through ListView.SafePage against the current filtered count.
    /// </summary>
    public void GoToPage(int page) => Page = ListView.SafePage(page, FilteredRows.Count);

    partial void OnDownloadRowsChanged(List<AppDownloadDto> value) => NotifyListRewound();
    partial void OnSearchQueryChanged(string value) => NotifyListRewound();
    partial void OnFromChanged(DateOnly value) => NotifyListRewound();
    partial void OnToChanged(DateOnly value) => NotifyListRewound();
    partial void OnSortColumnChanged(AppDownloadSort value) => NotifyListRewound();
    partial void OnSortAscendingChanged(bool value) => NotifyListRewound();
    /// <summary>
    /// This does not rewind, because that would force every page change back to page 1.
    /// </summary>
    partial void OnPageChanged(int value) => NotifyList();

    private void NotifyListRewound()
    {
        // If Page was not already 1, this assignment also fires OnPageChanged, which runs
        // NotifyList as well.
        Page = 1;
        NotifyList();
    }

    private void NotifyList()
    {
        // The cache is cleared before any notification, so handlers that re-read the list get
        // fresh data.
        _filteredCache = null;
        OnPropertyChanged(nameof(FilteredRows));
        OnPropertyChanged(nameof(PagedRows));
        OnPropertyChanged(nameof(TotalPages));
        OnPropertyChanged(nameof(SafePage));
        OnPropertyChanged(nameof(TotalRows));
        OnPropertyChanged(nameof(AnonymousCount));
        OnPropertyChanged(nameof(OrganizationCount));
    }

    public async Task LoadAsync()
    {
        IsLoading = true;
        Error = null!;

        var result = await _downloads.GetAllAsync();

        if (result.IsSuccess)
        {
            // A successful result with null Data is treated as an empty list.
            var rows = result.Data ?? [];
            var today = DateOnly.FromDateTime(DateTime.Today);
            // From becomes the earliest record's local date, or today when there are no rows.
            // These setters re-filter the old rows before DownloadRows is replaced.
            From = rows.Count == 0 ? today : DateOnly.FromDateTime(rows.Min(r => r.CreatedAt).ToLocalTime());
            To = today;
            DownloadRows = rows;
        }
        else
            Error = result.ErrorMessage!;

        IsLoading = false;
    }

    public void ClearFilters()
    {
        SearchQuery = string.Empty;
        // This uses the same date defaults as LoadAsync. The sort column and direction are kept.
        From = DownloadRows.Count == 0
            ? DateOnly.FromDateTime(DateTime.Today)
            : DateOnly.FromDateTime(DownloadRows.Min(r => r.CreatedAt).ToLocalTime());
        To = DateOnly.FromDateTime(DateTime.Today);
    }
}
