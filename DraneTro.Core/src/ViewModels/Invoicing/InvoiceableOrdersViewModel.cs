using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Api.Services;
using DraneTro.Contracts.Billing;
using DraneTro.Contracts.Common;
using DraneTro.Core.Services.Modules;
using DraneTro.Core.Services.Profile;
using DraneTro.Api.Core;

namespace DraneTro.Core.ViewModels.Invoicing;

/// <summary>
/// Task D — every paid order the invoice desk's shown date range left without an
/// invoice (<c>GET /r1/invoiceable-orders</c>). A worklist, not a search surface:
/// the desk holds a date, the backend holds the search. Reached from the invoices
/// home's <c>Do zafakturowania: N</c> alert.
/// </summary>
public partial class InvoiceableOrdersViewModel : ObservableObject
{
    /// <summary>
    /// Typing within 300 ms of the last key cancels the pending reload, so one load runs per pause.
    /// </summary>
    private static readonly TimeSpan SearchDelay = TimeSpan.FromMilliseconds(300);

    private readonly SalesInvoiceService _invoices;
    private readonly IProfileService _profile;
    private readonly ModuleService _modules;
    private CancellationTokenSource? _searchDelay;
    /// <summary>
    /// Bumped by every load; a response whose version is no longer current is dropped so a slow
    /// older answer cannot overwrite a newer one.
    /// </summary>
    private int _loadVersion;

    [ObservableProperty] private bool _isLoading = true;
    [ObservableProperty] private string? _error;
    [ObservableProperty] private List<InvoiceableOrderDto> _orders = [];
    [ObservableProperty] private int _totalCount;
    [ObservableProperty] private int _page = 1;
    [ObservableProperty] private string _searchQuery = string.Empty;
    [ObservableProperty] private DateOnly _from = DateOnly.FromDateTime(DateTime.Today).AddDays(-30);
    [ObservableProperty] private DateOnly _to = DateOnly.FromDateTime(DateTime.Today);

    public InvoiceableOrdersViewModel(SalesInvoiceService invoices, IProfileService profile,
        ModuleService modules)
    {
        _invoices = invoices;
        _profile = profile;
        _modules = modules;
    }

    /// <summary>The screen asks up front whether anyone is signed in instead of
    /// looking broken.</summary>
    public bool IsLoggedIn => _profile.IsLoggedIn;

    /// <summary>The <c>InvoicingIssue</c> gate, together with the invoicing
    /// module being enabled.</summary>
    public bool CanIssue => _modules.IsInvoicingEnabled
        && _profile.HasPermission(Permission.IssueInvoices);

    public int TotalPages => ListView.TotalPages(TotalCount);

    /// <summary>Whether a search string is in play, so the screen can tell why the
    /// list came up empty.</summary>
    public bool IsFiltered => !string.IsNullOrWhiteSpace(SearchQuery);

    public async Task LoadAsync()
    {
        var version = ++_loadVersion;
        IsLoading = true;
        Error = null;

        var result = await _invoices.GetInvoiceableOrdersAsync(
            From, To,
            string.IsNullOrWhiteSpace(SearchQuery) ? null : SearchQuery,
            Page, 10);
        // A superseded load also leaves IsLoading alone, since the newer load owns it.
        if (version != _loadVersion) return;

        if (result.IsSuccess && result.Data is { } page)
        {
            Orders = page.Items.ToList();
            TotalCount = page.TotalCount;
        }
        else
        {
            // On failure the previous Orders and TotalCount stay on screen beside the error.
            Error = result.ErrorMessage;
        }

        IsLoading = false;
    }

    public Task GoToPageAsync(int page)
    {
        // Math.Max keeps the range valid when TotalCount is 0, so an empty list still clamps to
        // page 1.
        Page = Math.Clamp(page, 1, Math.Max(1, TotalPages));
        return LoadAsync();
    }

    /// <summary>Drop one row — used when an invoice for it was issued or written off,
    /// so the count reflects the work just done without waiting for the next reload.</summary>
    public void Remove(Guid orderId)
    {
        Orders = Orders.Where(o => o.OrderId != orderId).ToList();
        // Floors at zero so removing a row twice, or after a reload already dropped it, cannot go
        // negative.
        TotalCount = Math.Max(0, TotalCount - 1);
    }

    private async Task ReloadAfterTypingAsync()
    {
        _searchDelay?.Cancel();
        // The field is replaced before awaiting so the next keystroke cancels this delay, not an
        // older one.
        var cts = _searchDelay = new CancellationTokenSource();
        try
        {
            await Task.Delay(SearchDelay, cts.Token);
        }
        catch (TaskCanceledException)
        {
            return;
        }

        await RewindAndLoadAsync();
    }

    private Task RewindAndLoadAsync()
    {
        // A new filter rewinds to the first page, since the old page number may lie past the new
        // end.
        Page = 1;
        return LoadAsync();
    }

    partial void OnSearchQueryChanged(string value)
    {
        OnPropertyChanged(nameof(IsFiltered));
        _ = ReloadAfterTypingAsync();
    }

    /// <summary>
    /// Setting both dates in turn starts two loads; the version check keeps only the later.
    /// </summary>
    partial void OnFromChanged(DateOnly value) => _ = RewindAndLoadAsync();
    partial void OnToChanged(DateOnly value) => _ = RewindAndLoadAsync();
    partial void OnTotalCountChanged(int value) => OnPropertyChanged(nameof(TotalPages));
}
