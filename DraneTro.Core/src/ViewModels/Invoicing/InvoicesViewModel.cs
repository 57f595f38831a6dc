using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Api.Core;
using DraneTro.Api.Services;
using DraneTro.Contracts.Billing;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Printer;
using DraneTro.Core.Services.Modules;
using DraneTro.Core.Services.Printing;
using DraneTro.Core.Services.Profile;

namespace DraneTro.Core.ViewModels.Invoicing;

/// <summary>Lista dokumentów sprzedaży (faktury i korekty) z filtrami, stronicowaniem, pobieraniem PDF i wydrukiem.</summary>
public partial class InvoicesViewModel : ObservableObject
{
    /// <summary>Ile czasu czeka się po wpisaniu znaku w wyszukiwarkę, zanim lista się przeładuje.</summary>
    private static readonly TimeSpan SearchDelay = TimeSpan.FromMilliseconds(300);

    private readonly SalesInvoiceService _invoices;
    private readonly IProfileService _profile;
    private readonly ModuleService _modules;
    private readonly InvoicePrinter? _printer;
    private CancellationTokenSource? _searchDelay;
    private int _loadVersion;

    public InvoicesViewModel(
        SalesInvoiceService invoices,
        IProfileService profile,
        ModuleService modules,
        InvoicePrinter? printer = null)
    {
        _invoices = invoices;
        _profile = profile;
        _modules = modules;
        _printer = printer;
    }

    public bool IsLoggedIn => _profile.IsLoggedIn;

    public bool IsModuleOn => _modules.IsInvoicingEnabled;

    // Listy nie blokuje uprawnienie do PRZYGOTOWANIA faktury - sprzedawca bez prawa jej wystawiania
    // też potrzebuje znaleźć fakturę, którą miał poprawić.
    public bool CanView => _profile.HasPermission(Permission.ViewInvoices);

    public bool CanManage => _profile.HasPermission(Permission.ManageInvoices);

    public bool UsesKsef => _modules.UsesKsef;

    // Domyślnie lista zaczyna się od pierwszego dnia miesiąca sprzed trzech miesięcy.
    private static DateOnly DefaultFrom()
    {
        var today = DateOnly.FromDateTime(DateTime.Today);
        return new DateOnly(today.Year, today.Month, 1).AddMonths(-3);
    }

    [ObservableProperty] private string? _error;
    [ObservableProperty] private bool _isLoading = true;
    [ObservableProperty] private List<SalesDocumentSummaryDto> _items = [];
    [ObservableProperty] private int _totalCount;
    [ObservableProperty] private int _page = 1;

    [ObservableProperty] private string _searchQuery = string.Empty;
    [ObservableProperty] private DateOnly _from = DefaultFrom();
    [ObservableProperty] private DateOnly _to = DateOnly.FromDateTime(DateTime.Today);
    [ObservableProperty] private InvoiceKindFilter _kind = InvoiceKindFilter.All;
    [ObservableProperty] private bool _attentionOnly;

    // Podczas czyszczenia obu pól wstrzymuje przeładowania, żeby lista przeładowała się raz, a nie dwa razy.
    private bool _clearingFilters;

    public int TotalPages => ListView.TotalPages(TotalCount);

    /// <summary>Czy wyszukiwanie albo rodzaj dokumentu zawężają listę; odróżnia "Nie znaleziono faktur"
    /// od "Nie wystawiłeś jeszcze żadnej faktury". Filtr dat się tu nie liczy.</summary>
    public bool IsFiltered => !string.IsNullOrWhiteSpace(SearchQuery) || Kind != InvoiceKindFilter.All;

    public async Task LoadAsync()
    {
        // Each call takes a new version; only the newest call may write results, so an older
        // answer arriving late is dropped.
        var version = ++_loadVersion;

        IsLoading = true;
        Error = null;

        // The needs-attention filter ignores the date range, so a document outside From and To is
        // still listed.
        var result = await _invoices.GetAllAsync(new SalesDocumentListFilter(
            From: AttentionOnly ? null : From,
            To: AttentionOnly ? null : To,
            Search: string.IsNullOrWhiteSpace(SearchQuery) ? null : SearchQuery,
            Kind: Kind switch
            {
                InvoiceKindFilter.Invoices => SalesDocumentKind.Invoice,
                InvoiceKindFilter.Corrections => SalesDocumentKind.Correction,
                _ => null,
            },
            Page: Page,
            PageSize: 10,
            NeedsAttention: AttentionOnly
        ));

        // Zmiana czynnika w trakcie zapytania przeładowuje listę od nowa i ta odpowiedź jest już
        // nieaktualna: wyszłaby TotalCount z poprzedniego zakresu podmienione na bieżącą stronę.
        if (version != _loadVersion)
        {
            // IsLoading stays true here on purpose, because the newer call that superseded this
            // one will clear it.
            return;
        }

        if (result is { IsSuccess: true, Data: { } page })
        {
            // On failure the previous Items and TotalCount stay in place next to the error
            // message.
            Items = page.Items.ToList();
            TotalCount = page.TotalCount;
        }
        else
        {
            Error = result.ErrorMessage;
        }

        IsLoading = false;
        // IsFiltered is raised after the load, so the empty-list message matches the filters the
        // shown rows came from.
        OnPropertyChanged(nameof(IsFiltered));
    }

    public Task GoToPageAsync(int page)
    {
        // With no results TotalPages may be zero; the Max keeps the upper bound at 1, so the page
        // is never below 1.
        Page = Math.Clamp(page, 1, Math.Max(1, TotalPages));
        return LoadAsync();
    }

    /// <summary>Czyści wyszukiwanie i rodzaj dokumentu i przeładowuje listę raz: czyszczenie ich po kolei
    /// przeładowałoby ją dwa razy.</summary>
    public Task ClearFiltersAsync()
    {
        // A search delay still pending would fire a second load after the one below, so it is
        // cancelled first.
        _searchDelay?.Cancel();
        _clearingFilters = true;
        try
        {
            SearchQuery = string.Empty;
            Kind = InvoiceKindFilter.All;
        }
        finally
        {
            // The flag is cleared before the reload, otherwise RewindAndLoadAsync would skip it.
            _clearingFilters = false;
        }

        return RewindAndLoadAsync();
    }

    /// <summary>Zmiana czynnika listy wraca na pierwszą stronę, żeby nie zostawić listy poza nowym
    /// zakresem; w trakcie czyszczenia filtrów nic nie robi.</summary>
    private Task RewindAndLoadAsync()
    {
        if (_clearingFilters)
        {
            // Przeładuje ClearFiltersAsync po zdjęciu flagi.
            return Task.CompletedTask;
        }

        // Setting Page triggers no reload of its own, so only the LoadAsync below queries the
        // list.
        Page = 1;
        return LoadAsync();
    }

    /// <summary>Wyszukiwanie rusza dopiero po chwili bez wpisywania, inaczej każda litera listuje od
    /// nowa, nadjeżdża odpowiedź od poprzedniej literki i podmienia ostatnią.</summary>
    private async Task ReloadAfterTypingAsync()
    {
        if (_clearingFilters)
        {
            return;
        }

        // Each keystroke cancels the previous wait, so only a pause of 300 ms after the last
        // character reloads the list.
        _searchDelay?.Cancel();
        var delay = _searchDelay = new CancellationTokenSource();
        try
        {
            await Task.Delay(SearchDelay, delay.Token);
        }
        catch (TaskCanceledException)
        {
            // A cancelled wait means a newer keystroke or a filter clear has taken over the
            // reload.
            return;
        }

        await RewindAndLoadAsync();
    }

    /// <summary>Pobiera PDF jako bajty; zapis na dysk należy do UI.</summary>
    public Task<byte[]> DownloadPdfAsync(Guid id) => _invoices.GetPdfAsync(id);

    /// <summary>
    /// Every character that is not a letter or digit, including slashes and spaces, becomes an
    /// underscore, e.g. "FV/1/2024" gives "FV_1_2024.pdf".
    /// </summary>
    public static string FileName(string number, string extension)
        => string.Concat(number.Select(c => char.IsLetterOrDigit(c) ? c : '_')) + "." + extension;

    /// <summary>Nazwa pliku PDF; podgląd dostaje sufiks "_podglad", żeby nie udawał dokumentu
    /// wysłanego do KSeF.</summary>
    public static string PdfFileName(string number, bool preview)
    {
        if (!preview)
        {
            return FileName(number, "pdf");
        }

        var full = FileName(number, "pdf");
        // This drops the ".pdf" suffix of four characters and adds the marker, e.g. "FV_1.pdf"
        // becomes "FV_1_podglad.pdf".
        return full[..^4] + "_podglad.pdf";
    }

    /// <summary>PDF dokumentu, który nie jest lokalny i nie został przyjęty przez KSeF, jest podglądem.</summary>
    public static bool IsPdfPreview(SalesDocumentSummaryDto row) => !row.IsLocal && StatusOf(row) != InvoiceKsefStatus.Accepted;

    /// <summary>Czy urządzenie umie FIZYCZNIE wydrukować fakturę: <see cref="InvoicePrinter"/> musi
    /// być wstrzyknięty I konto musi mieć uprawnienie.</summary>
    public bool CanPrintInvoices =>
        _printer is not null && _profile.HasPermission(Permission.ViewInvoices);

    /// <summary>Czy dokument da się wydrukować; regułę rozstrzyga <see cref="InvoicePrinter"/>.
    /// Statyczna, więc testy nie potrzebują urządzenia.</summary>
    public static bool IsPrintable(SalesDocumentSummaryDto row)
        => InvoicePrinter.IsPrintable(row.IsLocal, row.KsefState);

    /// <summary>Drukuje dokument <paramref name="row"/>; null, gdy drukarka nie jest wstrzyknięta,
    /// brak uprawnienia, dokumentu nie da się wydrukować albo trwa już inny wydruk
    /// (<see cref="PrintingId"/>).</summary>
    public async Task<ApiResult<PrintJobDto>?> PrintAsync(SalesDocumentSummaryDto row)
    {
        // Only one print runs at a time across the whole list, not just one per document.
        if (_printer is null || !CanPrintInvoices || !IsPrintable(row) || PrintingId is not null)
        {
            return null;
        }

        PrintingId = row.Id;
        try
        {
            return await _printer.PrintAsync(row.Id);
        }
        finally
        {
            // Cleared in finally so a failed or thrown print does not block later prints.
            PrintingId = null;
        }
    }

    public static InvoiceKsefStatus StatusOf(SalesDocumentSummaryDto row) => InvoiceKsefStatusRules.Of(row.KsefState, row.KsefHoldReason);

    [ObservableProperty] private Guid? _printingId;

    /// <summary>
    /// TotalPages is derived from TotalCount and has no change notification of its own.
    /// </summary>
    partial void OnTotalCountChanged(int value) => OnPropertyChanged(nameof(TotalPages));

    // Zmiana filtru przeładowuje listę od pierwszej strony; wyszukiwanie dopiero po chwili bez wpisywania.
    partial void OnSearchQueryChanged(string value) => ReloadAfterTypingAsync();
    partial void OnFromChanged(DateOnly value) => RewindAndLoadAsync();
    partial void OnToChanged(DateOnly value) => RewindAndLoadAsync();
    partial void OnKindChanged(InvoiceKindFilter value) => RewindAndLoadAsync();
    partial void OnAttentionOnlyChanged(bool value) => RewindAndLoadAsync();
}
