using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Api.Services;
using DraneTro.Contracts.Billing;
using DraneTro.Contracts.Common;
using DraneTro.Core.Services.Profile;

namespace DraneTro.Core.ViewModels.Invoicing;

/// <summary>
/// Register of purchase invoices. It lists them, launches the KSeF sync and
/// opens the side sheet of the selected row.
/// </summary>
public partial class PurchaseInvoicesViewModel : ObservableObject
{
    private readonly SalesInvoiceService _invoices;
    private readonly IProfileService _profile;
    private readonly DraneTro.Core.Services.Modules.ModuleService _modules;
    private System.Threading.CancellationTokenSource? _searchDelay;
    private int _loadVersion;

    public PurchaseInvoicesViewModel(SalesInvoiceService invoices, IProfileService profile,
        DraneTro.Core.Services.Modules.ModuleService modules)
    {
        _invoices = invoices;
        _profile = profile;
        _modules = modules;
    }

    public bool IsLoggedIn => _profile.IsLoggedIn;

    /// <summary>Whether the invoicing module is turned on.</summary>
    public bool IsModuleOn => _modules.IsInvoicingEnabled;

    /// <summary>Whether the operator may view purchase invoices.</summary>
    public bool CanView => _profile.HasPermission(Permission.ViewInvoices);

    /// <summary>Whether this tenant talks to KSeF at all.</summary>
    public bool UsesKsef => _modules.UsesKsef;

    /// <summary>Whether the operator may set a row aside or bring one back.</summary>
    public bool CanReceive => _modules.IsInventoryEnabled
                              && _profile.HasPermission(Permission.ManageStockMovements);

    private static System.DateOnly DefaultFrom()
    {
        // A quarter back from the start of the current month.
        var today = System.DateOnly.FromDateTime(System.DateTime.Today);
        return new System.DateOnly(today.Year, today.Month, 1).AddMonths(-3);
    }

    [ObservableProperty] private bool _isLoading = true;
    [ObservableProperty] private string? _error;
    /// <summary>A failure from opening, setting aside or reopening a row — never part of the list load.</summary>
    [ObservableProperty] private string? _actionError;
    /// <summary>Code of <see cref="ActionError"/>; null when there is none.</summary>
    [ObservableProperty] private ErrorCode? _actionErrorCode;
    [ObservableProperty] private List<PurchaseInvoiceSummaryDto> _items = [];
    [ObservableProperty] private int _totalCount;
    [ObservableProperty] private int _page = 1;

    [ObservableProperty] private string _searchQuery = string.Empty;
    [ObservableProperty] private PurchaseStatusFilter _status = PurchaseStatusFilter.New;
    [ObservableProperty] private System.DateOnly _from = DefaultFrom();
    [ObservableProperty] private System.DateOnly _to = System.DateOnly.FromDateTime(System.DateTime.Today);

    /// <summary>True while the sync call is in flight.</summary>
    [ObservableProperty] private bool _isSyncing;
    /// <summary>Result of the last sync.</summary>
    [ObservableProperty] private PurchaseSyncResultDto? _lastSync;

    /// <summary>
    /// The row whose side sheet is open. Null means the sheet is closed.
    /// </summary>
    [ObservableProperty] private PurchaseInvoiceDto? _detail;
    [ObservableProperty] private bool _isLoadingDetail;

    public int TotalPages => ListView.TotalPages(TotalCount);

    /// <summary>
    /// Compares against freshly computed defaults, so after midnight the untouched date filters
    /// count as filtered until they are cleared.
    /// </summary>
    public bool IsFiltered => !string.IsNullOrWhiteSpace(SearchQuery)
                              || Status != PurchaseStatusFilter.New
                              || From != DefaultFrom()
                              || To != System.DateOnly.FromDateTime(System.DateTime.Today);

    public async Task LoadAsync()
    {
        // Numbered: only the latest load may write its result, so an older one
        // that lands later does not repaint the list.
        int version = ++_loadVersion;
        IsLoading = true;
        Error = null;
        var result = await _invoices.GetPurchasesAsync(new PurchaseInvoiceListFilter(
            Status: Status == default ? null : (PurchaseInvoiceStatus)Status,
            From: From,
            To: To,
            Search: string.IsNullOrWhiteSpace(SearchQuery) ? null : SearchQuery,
            Page: Page,
            PageSize: 10));
        // Reached after the await: a load started while this one was in flight has raised the
        // counter, so this result is dropped and the newer load alone sets Items, Error and
        // IsLoading.
        if (version != _loadVersion) return;

        if (result is { IsSuccess: true, Data: not null })
        {
            Items = result.Data.Items.ToList();
            TotalCount = result.Data.TotalCount;
        }
        else Error = result.ErrorMessage;

        IsLoading = false;
        // IsFiltered has no backing field, so it is raised by hand once the filters a load used
        // are known.
        OnPropertyChanged(nameof(IsFiltered));
    }

    public Task GoToPageAsync(int page)
    {
        // Clamped to 1..TotalPages, with at least 1 so an empty result (TotalCount 0) still gives
        // page 1 rather than a range whose top is below its bottom.
        Page = System.Math.Clamp(page, 1, System.Math.Max(1, TotalPages));
        return LoadAsync();
    }

    public Task ClearFiltersAsync()
    {
        // Cancels a pending typing delay, so keystrokes made before the clear do not fire a load
        // after it.
        _searchDelay?.Cancel();
        // The four setters below each raise a change handler; with this flag set those handlers
        // skip their own loads and the single load happens on the return line.
        _clearingFilters = true;
        try
        {
            SearchQuery = string.Empty;
            Status = PurchaseStatusFilter.New;
            From = DefaultFrom();
            To = System.DateOnly.FromDateTime(System.DateTime.Today);
        }
        finally { _clearingFilters = false; }

        return RewindAndLoadAsync();
    }

    // The rewind-and-load is shared by the filter setters, the SearchQuery
    // typing debounce and the clear-filters path.
    private Task RewindAndLoadAsync()
    {
        // While the filters are being cleared each setter would start its own
        // load; ClearFiltersAsync does the one load itself.
        if (_clearingFilters) return Task.CompletedTask;
        // Any filter change goes back to page 1, because the old page number may lie past the end
        // of the narrower result.
        Page = 1;
        return LoadAsync();
    }

    // A new keystroke cancels the pending delay, so a burst of typing loads once.
    private async Task ReloadAfterTypingAsync()
    {
        // See ClearFiltersAsync — a setter still in flight must not start a second load.
        if (_clearingFilters) return;

        _searchDelay?.Cancel();
        // The source is kept in the field so the next keystroke or a clear can cancel this delay;
        // a cancelled delay returns without loading.
        var cancellation = _searchDelay = new System.Threading.CancellationTokenSource();

        try { await Task.Delay(SearchDelay, cancellation.Token); }
        catch (TaskCanceledException) { return; }

        await RewindAndLoadAsync();
    }

    /// <summary>
    /// Asks the server to sync purchases from KSeF, then reloads the list.
    /// </summary>
    public async Task SyncAsync()
    {
        // Guards against a second sync started while the first is in flight; IsSyncing is cleared
        // before the result is checked, so a failed sync can be retried.
        if (IsSyncing) return;
        IsSyncing = true;
        ClearActionError();

        var result = await _invoices.SyncPurchasesAsync();

        IsSyncing = false;
        if (!result.IsSuccess || result.Data == null) { Fail(result.ErrorCode, result.ErrorMessage); return; }

        LastSync = result.Data;
        // Reloads so rows brought in by the sync show up; on failure the list keeps its old
        // contents.
        await LoadAsync();
    }

    private bool _clearingFilters;

    /// <summary>
    /// Loads one invoice, opens the side sheet on it and marks its row downloaded.
    /// </summary>
    public async Task<bool> OpenDetailAsync(Guid id)
    {
        IsLoadingDetail = true;
        ClearActionError();

        var result = await _invoices.GetPurchaseAsync(id);

        IsLoadingDetail = false;
        if (!result.IsSuccess || result.Data == null) { Fail(result.ErrorCode, result.ErrorMessage); return false; }

        Detail = result.Data;
        // Only the copy in Items is patched here, and only when that row is on the current page.
        MarkDownloaded(id);
        return true;
    }

    public void CloseDetail() => Detail = null;

    /// <summary>
    /// Marks the row downloaded on this screen. The list is replaced by a
    /// patched copy so the change reaches the bindings.
    /// </summary>
    private void MarkDownloaded(Guid id)
    {
        int visible = Items.FindIndex(i => i.Id == id);
        // Nothing to do when the row is not on this page or is already marked, which leaves Items
        // and its bindings untouched.
        if (visible < 0 || Items[visible].IsDownloaded) return;
        // Items is a plain List, so changing it in place would raise no change notice; a new list
        // assigned to the property does.
        var patched = Items.ToList();
        patched[visible] = patched[visible] with { IsDownloaded = true };
        Items = patched;
    }

    /// <summary>
    /// A correction is a row whose invoice type starts with "Kor", in any case.
    /// </summary>
    public static bool IsCorrection(PurchaseInvoiceSummaryDto row) =>
        row.InvoiceType.StartsWith("Kor", System.StringComparison.OrdinalIgnoreCase);

    // ----- Set aside / bring back ------------------------------------------

    public bool CanReceiveRow(PurchaseInvoiceSummaryDto row) => CanReceive
        && row.Status == PurchaseInvoiceStatus.New
        && !IsCorrection(row);

    /// <summary>Whether a new correction row may be handled.</summary>
    public bool CanBookCorrectionRow(PurchaseInvoiceSummaryDto row) => CanReceive
        && row.Status == PurchaseInvoiceStatus.New
        && IsCorrection(row);

    /// <summary>
    /// Unlike CanReceiveRow, this accepts corrections as well as plain invoices, so any new row can
    /// be set aside.
    /// </summary>
    public bool CanSetAside(PurchaseInvoiceSummaryDto row) => CanReceive
        && row.Status == PurchaseInvoiceStatus.New;

    public bool CanReopen(PurchaseInvoiceSummaryDto row) => CanReceive
        && row.Status == PurchaseInvoiceStatus.NotForStock;

    /// <returns>Whether the invoice was set aside; the page closes its sheet only on true.</returns>
    public Task<bool> SetAsideAsync(Guid id) =>
        SetStatusAsync(id, PurchaseInvoiceStatus.NotForStock);

    /// <inheritdoc cref="SetAsideAsync"/>
    public Task<bool> ReopenAsync(Guid id) =>
        SetStatusAsync(id, PurchaseInvoiceStatus.New);

    private async Task<bool> SetStatusAsync(Guid id, PurchaseInvoiceStatus status)
    {
        ClearActionError();

        var result = await _invoices.SetPurchaseStatusAsync(id, new SetPurchaseInvoiceStatusRequest(status, null));
        if (!result.IsSuccess) { Fail(result.ErrorCode, result.ErrorMessage); return false; }

        // Reloads after a change so the row leaves or rejoins the list for the current status
        // filter; a failed change leaves the list as it was.
        await LoadAsync();
        return true;
    }

    // ----- Download --------------------------------------------------------

    /// <summary>Downloads the structured XML. Null when there is nothing to hand over.</summary>
    public Task<byte[]?> DownloadXmlAsync(PurchaseInvoiceSummaryDto row) =>
        DownloadAsync(row, () => _invoices.GetPurchaseXmlAsync(row.Id));

    /// <summary>
    /// Downloads the PDF. Returns null when the invoice could not be opened;
    /// the page surfaces the reason through <see cref="ActionError"/>.
    /// </summary>
    public Task<byte[]?> DownloadPdfAsync(PurchaseInvoiceSummaryDto row) =>
        DownloadAsync(row, () => _invoices.GetPurchasePdfAsync(row.Id));

    private async Task<byte[]?> DownloadAsync(PurchaseInvoiceSummaryDto row, Func<Task<byte[]?>> download)
    {
        ClearActionError();

        // A row not yet downloaded is opened first, which marks it downloaded.
        if (!row.IsDownloaded)
        {
            // Opening the invoice is what marks it downloaded; if it fails, no file is fetched and
            // the reason goes to ActionError.
            var opened = await _invoices.GetPurchaseAsync(row.Id);
            if (!opened.IsSuccess) { Fail(opened.ErrorCode, opened.ErrorMessage); return null; }
            MarkDownloaded(row.Id);
        }

        // A failure of the file call itself comes back as null and leaves ActionError unset.
        return await download();
    }

    private void ClearActionError()
    {
        ActionError = null;
        ActionErrorCode = null;
    }

    /// <summary>Records a failed action for the page.</summary>
    private void Fail(ErrorCode code, string? message)
    {
        ActionError = message;
        ActionErrorCode = code;
    }

    /// <summary>
    /// Each filter setter starts a load without awaiting it; _loadVersion in LoadAsync keeps the
    /// newest one in charge.
    /// </summary>
    partial void OnStatusChanged(PurchaseStatusFilter value) => _ = RewindAndLoadAsync();

    partial void OnFromChanged(System.DateOnly value) => _ = RewindAndLoadAsync();

    partial void OnToChanged(System.DateOnly value) => _ = RewindAndLoadAsync();

    partial void OnTotalCountChanged(int value) => OnPropertyChanged(nameof(TotalPages));

    /// <summary>
    /// Text changes go through the delay, while status and date changes load at once.
    /// </summary>
    partial void OnSearchQueryChanged(string value) => _ = ReloadAfterTypingAsync();

    /// <summary>
    /// A 300 ms pause: every keystroke within 300 ms of the previous one restarts the wait, so a
    /// burst of typing loads once.
    /// </summary>
    private static readonly System.TimeSpan SearchDelay = System.TimeSpan.FromMilliseconds(300);
}
