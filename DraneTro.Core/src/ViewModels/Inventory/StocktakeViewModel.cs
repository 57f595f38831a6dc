/*
 * Backs a stocktake screen: it loads the stocktake history, treats the first draft in that list as
 * the open stocktake, and fetches that draft's full record. Recording a count replaces one line in
 * the open record with the server's version, and the open record's lines are filtered, sorted and
 * paged through a lazily built cache. Completing or cancelling reloads everything, and Detail
 * holds a single fetched or completed stocktake for reviewing its adjusted lines.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Api.Services;
using DraneTro.Core.Services.Profile;
using DraneTro.Contracts.Inventory;
using DraneTro.Contracts.Common;

namespace DraneTro.Core.ViewModels.Inventory
{
    public partial class StocktakeViewModel : ObservableObject
    {
        private readonly StocktakeService _stocktakeService;
        private readonly IProfileService _profile;

        // observable properties
        [ObservableProperty] private bool _isLoading = true;
        /// <summary>
        /// Each action clears ActionError when it starts and shows its own failures there, while
        /// Error holds load failures.
        /// </summary>
        [ObservableProperty] private bool _isBusy;
        [ObservableProperty] private string? _error;
        [ObservableProperty] private string? _actionError;

        [ObservableProperty] private List<StocktakeSummaryDto> _history = new();
        [ObservableProperty] private StocktakeDto? _open;
        [ObservableProperty] private StocktakeDto? _detail;

        // view state
        [ObservableProperty] private string _searchQuery = string.Empty;
        [ObservableProperty] private bool _uncountedOnly;
        [ObservableProperty] private StocktakeSort _sortColumn;
        [ObservableProperty] private bool _sortAscending = true;
        [ObservableProperty] private int _page = 1;

        public StocktakeViewModel(StocktakeService stocktakeService, IProfileService profile)
        {
            _profile = profile;
            _stocktakeService = stocktakeService;
        }

        public bool IsLoggedIn => _profile.IsLoggedIn;
        /// <summary>
        /// Holding the manage permission also grants viewing.
        /// </summary>
        public bool CanView => _profile.HasPermission(Permission.ViewInventory) || CanManage;
        public bool CanManage => _profile.HasPermission(Permission.ManageStocktake);

        /// <summary>
        /// Holds the filtered, sorted lines of Open, and null means they are rebuilt on the next
        /// read of VisibleLines.
        /// </summary>
        private List<StocktakeLineDto>? _visibleCache;

        /// <summary>
        /// With UncountedOnly set, only uncounted lines are kept, and a non-blank query must appear
        /// in the product name or SKU, ignoring case. A line without a SKU can match only by name.
        /// </summary>
        public List<StocktakeLineDto> VisibleLines =>
            _visibleCache ??= Sort((Open?.Lines ?? Array.Empty<StocktakeLineDto>()).Where(l =>
                (!UncountedOnly || !l.IsCounted)
                && (string.IsNullOrWhiteSpace(SearchQuery)
                    || l.ProductName.Contains(SearchQuery, StringComparison.OrdinalIgnoreCase)
                    || (l.Sku?.Contains(SearchQuery, StringComparison.OrdinalIgnoreCase) ?? false))));

        /// <summary>
        /// All three values come from ListView, using Page and the visible line count.
        /// </summary>
        public List<StocktakeLineDto> PagedLines => ListView.Page(VisibleLines, Page);
        public int TotalPages => ListView.TotalPages(VisibleLines.Count);
        public int SafePage => ListView.SafePage(Page, VisibleLines.Count);

        private List<StocktakeLineDto> Sort(IEnumerable<StocktakeLineDto> rows)
        {
            // An uncounted line's null count gives a null difference, which the nulls-last helper
            // orders separately. Any other column, including the default, sorts by product name.
            IEnumerable<StocktakeLineDto> ordered = SortColumn switch
            {
                StocktakeSort.Expected => ListView.OrderByNullsLast(rows, l => (decimal?)l.Expected, SortAscending),
                StocktakeSort.Counted => ListView.OrderByNullsLast(rows, l => l.Counted, SortAscending),
                StocktakeSort.Difference => ListView.OrderByNullsLast(rows, l => l.Counted - l.Expected, SortAscending),
                _ => ListView.OrderByText(rows, l => l.ProductName, SortAscending),
            };
            // The result is copied into a fixed list so the cache keeps a stable order.
            return ordered.ToList();
        }

        public void SortBy(StocktakeSort column)
        {
            // Sorting by the current column again flips the direction, while a new column starts
            // ascending. For example, Counted ascending becomes descending, and then
            // SortBy(Expected) gives Expected ascending.
            if (SortColumn == column) SortAscending = !SortAscending;
            else { SortAscending = true; SortColumn = column; }
        }

        /// <summary>
        /// Page is set to whatever ListView.SafePage returns for the requested page and the visible
        /// count.
        /// </summary>
        public void GoToPage(int page) =>
            Page = ListView.SafePage(page, VisibleLines.Count);

        /// <summary>
        /// When a cache exists, each cached line is swapped for its new version by Id, keeping the
        /// current order and membership. A line counted while UncountedOnly is on therefore stays
        /// visible until the filters change.
        /// </summary>
        partial void OnOpenChanged(StocktakeDto? value)
        {
            var current = _visibleCache;
            if (current is { Count: > 0 } && value is not null)
            {
                // ToDictionary throws if two lines share an Id.
                var byId = value.Lines.ToDictionary(l => l.Id);
                var refreshed = current
                    .Where(l => byId.ContainsKey(l.Id))
                    .Select(l => byId[l.Id])
                    .ToList();
                // The cache is reused only if every cached Id still exists, and lines that are new
                // in value are not added on this path.
                if (refreshed.Count == current.Count)
                {
                    _visibleCache = refreshed;
                    // The count is unchanged, so TotalPages and SafePage are not raised.
                    OnPropertyChanged(nameof(VisibleLines));
                    OnPropertyChanged(nameof(PagedLines));
                    return;
                }
            }
            NotifyLines();
        }

        /// <summary>
        /// Any filter or sort change returns to page 1 and rebuilds the list.
        /// </summary>
        partial void OnSearchQueryChanged(string value) => NotifyLinesRewound();
        partial void OnUncountedOnlyChanged(bool value) => NotifyLinesRewound();
        partial void OnSortColumnChanged(StocktakeSort value) => NotifyLinesRewound();
        partial void OnSortAscendingChanged(bool value) => NotifyLinesRewound();

        /// <summary>
        /// Changing the page leaves the cache alone because the filtering has not changed.
        /// </summary>
        partial void OnPageChanged(int value)
        {
            OnPropertyChanged(nameof(PagedLines));
            OnPropertyChanged(nameof(TotalPages));
            OnPropertyChanged(nameof(SafePage));
        }

        private void NotifyLinesRewound()
        {
            Page = 1;
            NotifyLines();
        }

        private void NotifyLines()
        {
            _visibleCache = null;
            OnPropertyChanged(nameof(VisibleLines));
            OnPropertyChanged(nameof(PagedLines));
            OnPropertyChanged(nameof(TotalPages));
            OnPropertyChanged(nameof(SafePage));
        }

        /// <summary>
        /// Only Detail lines with a non-null, non-zero difference are kept.
        /// </summary>
        public List<StocktakeLineDto> AdjustedLines =>
            (Detail?.Lines ?? Array.Empty<StocktakeLineDto>())
            .Where(l => l.Difference is not (null or 0))
            .ToList();

        /// <summary>
        /// A line shows drift when its stock at completion differs from its expected quantity.
        /// </summary>
        public bool DetailHasDrift =>
            AdjustedLines.Any(l => l.ActualAtCompletion != l.Expected);

        /// <summary>
        /// IsLoading is cleared on every path. If the history call fails, History and Open keep
        /// their earlier values.
        /// </summary>
        public async Task LoadAsync()
        {
            Error = null;
            var list = await _stocktakeService.GetAllAsync();
            if (!list.IsSuccess)
            {
                Error = list.ErrorMessage;
                IsLoading = false;
                return;
            }
            History = list.Data ?? new();

            var current = History.FirstOrDefault(s => s.Status == StocktakeStatus.Draft);
            // With no draft in the history, there is no open stocktake.
            if (current is null) { Open = null; IsLoading = false; return; }

            var full = await _stocktakeService.GetByIdAsync(current.Id);
            // If fetching the draft fails, Open keeps its previous value.
            if (full.IsSuccess) Open = full.Data; else Error = full.ErrorMessage;
            IsLoading = false;
        }

        public async Task StartAsync()
        {
            IsBusy = true;
            ActionError = null;
            var r = await _stocktakeService.StartAsync(new StartStocktakeRequest());
            // Reloading makes the new draft the open stocktake, and a failure here is reported in
            // Error.
            if (r.IsSuccess) await LoadAsync();
            else Error = r.ErrorMessage;
            IsBusy = false;
        }

        public async Task SetCountAsync(StocktakeLineDto line, decimal? quantity)
        {
            if (Open is null) return;
            // Negative quantities are ignored, while a null quantity is sent as is.
            if (quantity is < 0) return;

            IsBusy = true;
            ActionError = null;
            var r = await _stocktakeService.SetCountAsync(Open.Id, line.Id,
                new SetStocktakeCountRequest(quantity));

            if (r.IsSuccess && r.Data is not null)
            {
                // Because the record is rebuilt with `with`, the OnOpenChanged handler runs. For
                // example, with 3 of 10 lines counted, counting a fourth sets CountedLineCount to
                // 4.
                var lines = Open.Lines.ToList();
                var idx = lines.FindIndex((StocktakeLineDto l) => l.Id == line.Id);
                if (idx >= 0) lines[idx] = r.Data;

                Open = Open with
                {
                    Lines = lines,
                    CountedLineCount = lines.Count(l => l.IsCounted)
                };
            }
            else ActionError = r.ErrorMessage;
            IsBusy = false;
        }

        public async Task<bool> CompleteAsync()
        {
            if (Open is null) return false;
            IsBusy = true;
            ActionError = null;
            var result = await _stocktakeService.CompleteAsync(Open.Id, new CompleteStocktakeRequest());
            // IsBusy is cleared before the reload, which sets Open to null if no draft remains.
            IsBusy = false;
            if (!result.IsSuccess) { ActionError = result.ErrorMessage; return false; }
            await LoadAsync();
            // Detail is set after the reload, so it shows the completed stocktake.
            if (result.Data is not null) Detail = result.Data;
            return true;
        }

        public async Task<bool> CancelAsync()
        {
            if (Open is null) return false;
            IsBusy = true;
            ActionError = null;
            var r = await _stocktakeService.CancelAsync(Open.Id);
            IsBusy = false;
            if (!r.IsSuccess) { ActionError = r.ErrorMessage; return false; }
            // On success the cancelled draft drops out of Open through the reload.
            await LoadAsync();
            return true;
        }

        public void ClearActionError() => ActionError = null;

        public async Task<bool> LoadDetailAsync(Guid id)
        {
            var r = await _stocktakeService.GetByIdAsync(id);
            // On failure the method returns false and leaves Detail and both error properties
            // unchanged.
            if (!r.IsSuccess || r.Data is null) return false;
            Detail = r.Data;
            return true;
        }
    }
}
