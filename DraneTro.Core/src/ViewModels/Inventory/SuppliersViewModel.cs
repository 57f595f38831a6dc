/*
 * Holds the state behind a supplier list screen with search, sort and paging, plus a create/edit
 * form and a delete confirmation. LoadAsync fills Suppliers from SupplierService.
 * FilteredSuppliers filters and sorts that list and caches the result until NotifyList clears it,
 * and PagedSuppliers, TotalPages and SafePage are all derived from the cached list through
 * ListView. Callers open the form with BeginCreate or BeginEdit before SubmitAsync, and call
 * BeginDelete before ConfirmDeleteAsync, because each of those reads state set there. Successful
 * writes patch the local list rather than reloading it.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Api.Core;
using DraneTro.Api.Services;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Inventory;
using DraneTro.Core.Services.Profile;

namespace DraneTro.Core.ViewModels.Inventory;

/// <summary>
/// CRUD for suppliers: list, filter, paging and modals.
/// </summary>
public partial class SuppliersViewModel : ObservableObject
{
    private readonly SupplierService _supplierService;
    private readonly IProfileService _profile;

    public SuppliersViewModel(SupplierService supplierService, IProfileService profile)
    {
        _profile = profile;
        _supplierService = supplierService;
    }

    [ObservableProperty] private bool _isLoading = true;
    [ObservableProperty] private string? _error;
    [ObservableProperty] private string _searchQuery = string.Empty;

    [ObservableProperty] private List<SupplierDto> _suppliers = new();
    [ObservableProperty] private SupplierSort _sortColumn;
    [ObservableProperty] private bool _sortAscending = true;
    [ObservableProperty] private int _page = 1;

    /// <summary>
    /// Filtered and sorted rows, where null means stale. NotifyList is the only place that clears
    /// it, so any new input that affects filtering must go through NotifyList or the getter keeps
    /// returning the old rows.
    /// </summary>
    private List<SupplierDto>? _filteredCache;

    // --- Form state ---
    [ObservableProperty] private bool _isEditMode;
    [ObservableProperty] private string _formName = string.Empty;
    [ObservableProperty] private string _formContactName = string.Empty;
    [ObservableProperty] private string _formPhone = string.Empty;
    [ObservableProperty] private string _formEmail = string.Empty;
    [ObservableProperty] private string _formTaxId = string.Empty;
    [ObservableProperty] private string _formAddress = string.Empty;
    [ObservableProperty] private string _formNotes = string.Empty;
    [ObservableProperty] private bool _formIsActive = true;
    [ObservableProperty] private string? _submitError;
    [ObservableProperty] private bool _isSubmitting;
    /// <summary>
    /// The supplier given to BeginEdit. SubmitAsync reads its Id both for the update call and to
    /// find the row to replace, so edit mode needs BeginEdit to have set it first.
    /// </summary>
    private SupplierDto? _editing;

    // --- Delete state ---
    [ObservableProperty] private SupplierDto? _deleteTarget;
    [ObservableProperty] private string? _deleteError;
    [ObservableProperty] private bool _isDeleting;

    public bool IsLoggedIn => _profile.IsLoggedIn;
    /// <summary>
    /// Anyone allowed to manage suppliers can also view them, even without ViewInventory.
    /// </summary>
    public bool CanView =>
        _profile.HasPermission(Permission.ViewInventory) || CanManage;
    public bool CanManage =>
        _profile.HasPermission(Permission.ManageSuppliers);

    public List<SupplierDto> FilteredSuppliers
    {
        get
        {
            if (_filteredCache is not null) return _filteredCache;
            // A blank or whitespace-only query skips filtering. Otherwise a row matches on a
            // case-insensitive substring of Name, ContactName or Email, and a null contact or
            // email counts as no match; for example, "acme" matches the name "ACME Ltd".
            IEnumerable<SupplierDto> rows = string.IsNullOrWhiteSpace(SearchQuery)
                ? Suppliers
                : Suppliers.Where(s =>
                    s.Name.Contains(SearchQuery, StringComparison.OrdinalIgnoreCase)
                    || (s.ContactName?.Contains(SearchQuery, StringComparison.OrdinalIgnoreCase) ?? false)
                    || (s.Email?.Contains(SearchQuery, StringComparison.OrdinalIgnoreCase) ?? false));
            // Stores the sorted list in the cache and returns it in one step.
            return _filteredCache = Sort(rows);
        }
    }

    /// <summary>
    /// All three re-read FilteredSuppliers, so they share one cached list until the next
    /// NotifyList.
    /// </summary>
    public List<SupplierDto> PagedSuppliers => ListView.Page(FilteredSuppliers, Page);
    public int TotalPages => ListView.TotalPages(FilteredSuppliers.Count);
    public int SafePage => ListView.SafePage(Page, FilteredSuppliers.Count);

    private List<SupplierDto> Sort(IEnumerable<SupplierDto> rows)
    {
        // Any other column, including Name, falls back to sorting by Name. For Status, active rows
        // map to 0 and inactive rows to 1, so an ascending sort puts active suppliers first.
        IEnumerable<SupplierDto> sorted = SortColumn switch
        {
            SupplierSort.Contact => ListView.OrderByText(rows, s => s.ContactName, SortAscending),
            SupplierSort.Phone => ListView.OrderByText(rows, s => s.Phone, SortAscending),
            SupplierSort.Email => ListView.OrderByText(rows, s => s.Email, SortAscending),
            SupplierSort.Status => ListView.OrderByNullsLast<SupplierDto, int>(rows, s => s.IsActive ? 0 : 1, SortAscending),
            _ => ListView.OrderByText(rows, s => s.Name, SortAscending),
        };
        return sorted.ToList();
    }

    /// <summary>
    /// Choosing the current column again flips the direction, while a new column always starts
    /// ascending.
    /// </summary>
    public void SortBy(SupplierSort column)
    {
        if (SortColumn == column)
            SortAscending = !SortAscending;
        else
        {
            SortAscending = true;
            SortColumn = column;
        }
    }

    /// <summary>
    /// Clamps the requested page against the current filtered count, so the stored page stays
    /// within range.
    /// </summary>
    public void GoToPage(int page) => Page = ListView.SafePage(page, FilteredSuppliers.Count);

    /// <summary>
    /// Search and sort changes rewind to page 1 because the old page may not exist in the new
    /// result. List and page changes only refresh the derived values.
    /// </summary>
    partial void OnSearchQueryChanged(string value) => NotifyListRewound();
    partial void OnSuppliersChanged(List<SupplierDto> value) => NotifyList();
    partial void OnSortColumnChanged(SupplierSort value) => NotifyListRewound();
    partial void OnSortAscendingChanged(bool value) => NotifyListRewound();
    partial void OnPageChanged(int value) => NotifyList();
    /// <summary>
    /// CanSubmit is computed, so it has to be announced by hand whenever FormName or IsSubmitting
    /// changes.
    /// </summary>
    partial void OnFormNameChanged(string value) => OnPropertyChanged(nameof(CanSubmit));
    partial void OnIsSubmittingChanged(bool value) => OnPropertyChanged(nameof(CanSubmit));

    private void NotifyListRewound()
    {
        // If Page was not already 1, this set also fires OnPageChanged, which refreshes the list
        // as well.
        Page = 1;
        NotifyList();
    }

    private void NotifyList()
    {
        // The cache is cleared before the notifications so that bound views re-read fresh rows.
        _filteredCache = null;
        OnPropertyChanged(nameof(FilteredSuppliers));
        OnPropertyChanged(nameof(PagedSuppliers));
        OnPropertyChanged(nameof(TotalPages));
        OnPropertyChanged(nameof(SafePage));
    }

    // --- Command guards ---
    public bool CanSubmit => !IsSubmitting && !string.IsNullOrWhiteSpace(FormName);

    // --- Commands ---
    public async Task LoadAsync()
    {
        IsLoading = true;
        Error = null;
        // On failure Suppliers keeps its old rows and Error holds the message. A success with null
        // Data becomes an empty list.
        ApiResult<List<SupplierDto>> result = await _supplierService.GetAllAsync();
        if (result.IsSuccess)
            Suppliers = result.Data ?? new List<SupplierDto>();
        else
            Error = result.ErrorMessage;
        IsLoading = false;
        // Refreshes even on failure, when the Suppliers setter did not run.
        NotifyList();
    }

    public void BeginCreate()
    {
        IsEditMode = false;
        _editing = null;
        // Chained assignment blanks every text field. FormIsActive starts true, though the create
        // request does not send it.
        FormName = FormContactName = FormPhone = FormEmail = FormTaxId = FormAddress = FormNotes = string.Empty;
        FormIsActive = true;
        SubmitError = null;
        IsSubmitting = false;
    }

    public void BeginEdit(SupplierDto supplier)
    {
        IsEditMode = true;
        _editing = supplier;
        FormName = supplier.Name;
        FormContactName = supplier.ContactName ?? string.Empty;
        FormPhone = supplier.Phone ?? string.Empty;
        FormEmail = supplier.Email ?? string.Empty;
        FormTaxId = supplier.TaxId ?? string.Empty;
        FormAddress = supplier.Address ?? string.Empty;
        FormNotes = supplier.Notes ?? string.Empty;
        FormIsActive = supplier.IsActive;
        SubmitError = null;
        IsSubmitting = false;
    }

    public async Task<bool> SubmitAsync()
    {
        SubmitError = null;
        IsSubmitting = true;

        // Name is trimmed, and OrNull turns each blank optional field into null.
        ApiResult<SupplierDto> result = IsEditMode
            ? await _supplierService.UpdateAsync(_editing!.Id, new UpdateSupplierRequest(
                FormName.Trim(), OrNull(FormContactName), OrNull(FormPhone),
                OrNull(FormEmail), OrNull(FormTaxId), OrNull(FormAddress),
                OrNull(FormNotes), FormIsActive))
            : await _supplierService.CreateAsync(new CreateSupplierRequest(
                FormName.Trim(), OrNull(FormContactName), OrNull(FormPhone),
                OrNull(FormEmail), OrNull(FormTaxId), OrNull(FormAddress),
                OrNull(FormNotes)));

        // Cleared before the result is checked, so the form becomes submittable again after a
        // failure.
        IsSubmitting = false;

        if (!result.IsSuccess || result.Data is null)
        {
            SubmitError = result.ErrorMessage;
            return false;
        }

        // Works on a copy so that the Suppliers setter gets a new reference and raises its change.
        var list = Suppliers.ToList();
        if (IsEditMode)
        {
            int index = list.FindIndex(s => s.Id == _editing!.Id);
            // If the edited row is no longer in the list, the returned supplier is not added.
            if (index >= 0) list[index] = result.Data;
        }
        else
        {
            list.Add(result.Data);
        }
        // The local list is kept ordered by Name, and the view still applies its own sort on top.
        Suppliers = list.OrderBy(s => s.Name).ToList();
        NotifyList();
        return true;
    }

    public void BeginDelete(SupplierDto supplier)
    {
        DeleteTarget = supplier;
        DeleteError = null;
        IsDeleting = false;
    }

    public async Task<bool> ConfirmDeleteAsync()
    {
        // Without a target, returns false and makes no call.
        if (DeleteTarget is null) return false;
        DeleteError = null;
        IsDeleting = true;
        ApiResult<bool> result = await _supplierService.DeleteAsync(DeleteTarget.Id);
        IsDeleting = false;

        if (!result.IsSuccess)
        {
            DeleteError = result.ErrorMessage;
            return false;
        }

        // DeleteTarget is left set, so closing the modal is up to the caller.
        Suppliers = Suppliers.Where(s => s.Id != DeleteTarget.Id).ToList();
        NotifyList();
        return true;
    }

    /// <summary>
    /// For example, "  Bob " becomes "Bob" and "   " becomes null.
    /// </summary>
    private static string? OrNull(string value) =>
        string.IsNullOrWhiteSpace(value) ? null : value.Trim();
}
