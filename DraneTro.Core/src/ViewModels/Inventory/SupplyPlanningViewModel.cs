/*
 * Backs a screen listing supply plans. LoadAsync fills PlansList, and SortedPlans and PagedPlans
 * derive the visible rows from it through ListView helpers, using the current sort column,
 * direction and page. The generated change hooks at the end tie this together: a change to the
 * list or page drops the cached sort, and a sort change also returns to page 1. Create and delete
 * report failures through ActionError, kept apart from load failures in Error.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Api.Services;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Inventory;
using DraneTro.Core.Services.Profile;

namespace DraneTro.Core.ViewModels.Inventory;

public partial class SupplyPlanningViewModel : ObservableObject
{
    private readonly SupplyPlanService _plans;
    private readonly IProfileService _profile;

    /// <summary>
    /// Starts true so IsEmpty stays false until the first LoadAsync finishes.
    /// </summary>
    [ObservableProperty] private bool _isLoading = true;
    [ObservableProperty] private bool _isBusy;
    [ObservableProperty] private string? _error;
    [ObservableProperty] private string? _actionError;
    [ObservableProperty] private List<SupplyPlanSummaryDto> _plansList = [];

    // clic su un'intestazione: ordina per nome, periodo, numero di righe o data di creazione
    [ObservableProperty] private SupplyPlanSort _sortColumn;
    /// <summary>
    /// Starts false, so the first order is descending on whatever column SortColumn starts with.
    /// </summary>
    [ObservableProperty] private bool _sortAscending;
    /// <summary>
    /// Filled lazily by SortedPlans on the first read after NotifyList sets it back to null.
    /// </summary>
    private List<SupplyPlanSummaryDto>? _sortedCache;

    [ObservableProperty] private int _page = 1;

    public SupplyPlanningViewModel(SupplyPlanService plans, IProfileService profile)
    {
        _plans = plans;
        _profile = profile;
    }

    public bool IsLoggedIn => _profile.IsLoggedIn;
    /// <summary>
    /// Managing implies viewing, so ManageSupplyPlanning alone is enough to see the list.
    /// </summary>
    public bool CanView => _profile.HasPermission(Permission.ViewInventory) || CanManage;
    public bool CanManage => _profile.HasPermission(Permission.ManageSupplyPlanning);

    public bool IsEmpty => !IsLoading && PlansList.Count == 0;

    public List<SupplyPlanSummaryDto> SortedPlans => _sortedCache ??= Sort(PlansList);

    // la sotto-pagina di SortedPlans giusta per la pagina corrente
    public List<SupplyPlanSummaryDto> PagedPlans => ListView.Page(SortedPlans, Page);
    public int TotalPages => ListView.TotalPages(PlansList.Count);
    public int SafePage => ListView.SafePage(Page, PlansList.Count);

    /// <summary>
    /// Any column other than Name, Period or Items sorts by creation date.
    /// </summary>
    private List<SupplyPlanSummaryDto> Sort(IEnumerable<SupplyPlanSummaryDto> rows) => SortColumn switch
    {
        SupplyPlanSort.Name => ListView.OrderByText(rows, p => p.Name, SortAscending).ToList(),
        SupplyPlanSort.Period => ListView
            .OrderByNullsLast(rows, p => (DateOnly?)p.TargetFrom, SortAscending).ToList(),
        SupplyPlanSort.Items => ListView
            .OrderByNullsLast(rows, p => (int?)p.LineCount, SortAscending).ToList(),
        _ => ListView.OrderByNullsLast(rows, p => (DateTime?)p.CreatedAt, SortAscending).ToList()
    };

    // stessa colonna: inverte il verso; colonna nuova: crescente,
    // tranne la data di creazione che parte decrescente
    public void SortBy(SupplyPlanSort column)
    {
        if (SortColumn == column)
        {
            SortAscending = !SortAscending;
            return;
        }
        // The direction is set before the column. Each assignment that really changes a value
        // fires its own hook, so the list is re-sorted and rewound either way.
        SortAscending = column != SupplyPlanSort.CreatedAt;
        SortColumn = column;
    }

    // porta alla pagina richiesta, limitata a quelle esistenti
    public void GoToPage(int page) => Page = ListView.SafePage(page, PlansList.Count);

    // cambiando l'ordinamento si torna alla prima pagina
    private void NotifyListRewound()
    {
        Page = 1;
        NotifyList();
    }

    private void NotifyList()
    {
        // Clearing the cache first makes SortedPlans recompute from the current list and sort
        // settings when it is read again.
        _sortedCache = null;
        OnPropertyChanged(nameof(SortedPlans));
        OnPropertyChanged(nameof(PagedPlans));
        OnPropertyChanged(nameof(TotalPages));
        OnPropertyChanged(nameof(SafePage));
    }

    [ObservableProperty] private string _newName = string.Empty;
    [ObservableProperty] private DateOnly _newFrom = DateOnly.FromDateTime(DateTime.Today);
    [ObservableProperty] private DateOnly _newTo = DateOnly.FromDateTime(DateTime.Today);

    public bool CanCreate => CanManage && !IsBusy && !string.IsNullOrWhiteSpace(NewName);

    // pre-calcola il prossimo fine settimana e azzera tutto cio' che era aperto,
    // lasciando il dialogo coerente ad ogni ingresso
    public void PrepareNew()
    {
        ActionError = null;
        NewName = string.Empty;
        var today = DateOnly.FromDateTime(DateTime.Today);
        // Adding 7 keeps the difference non-negative before the modulo. On a Wednesday this gives
        // (6 - 3 + 7) % 7 = 3. On a Saturday it gives 0, so the range starts today. On a Sunday it
        // gives 6.
        var daysToSaturday = ((int)DayOfWeek.Saturday - (int)today.DayOfWeek + 7) % 7;
        NewFrom = today.AddDays(daysToSaturday);
        NewTo = NewFrom.AddDays(1);
    }

    public async Task LoadAsync()
    {
        IsLoading = true;
        Error = null;
        var result = await _plans.GetAllAsync();
        // A success with null data becomes an empty list. On a failure the previous PlansList
        // stays and only Error is set.
        if (result.IsSuccess) PlansList = result.Data ?? [];
        else Error = result.ErrorMessage;
        // Raised here because NotifyList does not cover IsEmpty.
        OnPropertyChanged(nameof(IsEmpty));
        IsLoading = false;
    }

    // restituisce il Guid del piano appena creato in caso di successo
    public async Task<Guid?> CreateAsync()
    {
        // A blocked create returns null and leaves ActionError unset.
        if (!CanCreate) return null;
        IsBusy = true;
        ActionError = null;
        var result = await _plans.CreateAsync(new UpsertSupplyPlanRequest(
            NewName, NewFrom, NewTo, null, [], false));
        IsBusy = false;
        if (!result.IsSuccess || result.Data is null)
        {
            ActionError = result.ErrorMessage;
            return null;
        }
        // The list is not reloaded here, so the new plan appears only after a later LoadAsync.
        return result.Data.Id;
    }

    public async Task<bool> DeleteAsync(Guid id)
    {
        if (!CanManage) return false;
        IsBusy = true;
        ActionError = null;
        var result = await _plans.DeleteAsync(id);
        IsBusy = false;
        if (!result.IsSuccess)
        {
            ActionError = result.ErrorMessage;
            return false;
        }
        // Reloading replaces PlansList, and OnPlansListChanged then re-sorts and re-pages it.
        await LoadAsync();
        return true;
    }

    public void ClearActionError()
    {
        ActionError = null;
    }

    /// <summary>
    /// The generated setters call these hooks only when the new value differs from the old one.
    /// </summary>
    partial void OnPlansListChanged(List<SupplyPlanSummaryDto> value) => NotifyList();
    partial void OnSortColumnChanged(SupplyPlanSort value) => NotifyListRewound();
    partial void OnSortAscendingChanged(bool value) => NotifyListRewound();
    partial void OnPageChanged(int value) => NotifyList();
    partial void OnNewNameChanged(string value) => OnPropertyChanged(nameof(CanCreate));
    partial void OnIsLoadingChanged(bool value) => OnPropertyChanged(nameof(IsEmpty));
    /// <summary>
    /// CanCreate depends on both IsBusy and NewName, so both hooks re-raise it.
    /// </summary>
    partial void OnIsBusyChanged(bool value) => OnPropertyChanged(nameof(CanCreate));
}
