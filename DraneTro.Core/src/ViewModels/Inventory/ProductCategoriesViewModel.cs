using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Api.Core;
using DraneTro.Api.Services;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Inventory;
using DraneTro.Core.Services.Modules;
using DraneTro.Core.Services.Profile;

namespace DraneTro.Core.ViewModels.Inventory;

/// <summary>Master data: the restaurant's product categories
/// (<see cref="ProductCategoryDto"/>). The standard categories can't be
/// deleted.</summary>
public partial class ProductCategoriesViewModel : ObservableObject
{
    private readonly ProductCategoryService _service;
    private readonly IProfileService _profile;
    private readonly ModuleService _modules;
    private ProductCategoryDto? _editing;

    public ProductCategoriesViewModel(
        ProductCategoryService service,
        IProfileService profile,
        ModuleService modules)
    {
        _service = service;
        _profile = profile;
        _modules = modules;
    }

    /// <summary>Adult age threshold (Age Restriction module value; the
    /// view's "+18" badge substitutes it).</summary>
    public int AdultAge => _modules.AdultAge;

    /// <summary>Can the current role manage the list?</summary>
    public bool CanManage => _profile.HasPermission(Permission.ManageProducts);

    /// <summary>The category being edited (drives the dialog's standard
    /// variant: name locked) or null for a create.</summary>
    public ProductCategoryDto? Editing => _editing;

    public bool IsEditingStandard => _editing?.StandardKey.HasValue == true;

    [ObservableProperty]
    private bool _isLoading;

    [ObservableProperty]
    private string? _error;

    [ObservableProperty]
    private List<ProductCategoryDto> _categories = [];

    /// <summary>Category whose active toggle is in flight (disables that
    /// row's switch; at most one).</summary>
    [ObservableProperty]
    private Guid? _togglingId;

    [ObservableProperty]
    private string? _toggleError;

    // ---- Form: create / edit dialog ----

    [ObservableProperty]
    private bool _isEditMode;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(CanSubmit))]
    private string _formName = string.Empty;

    [ObservableProperty]
    private bool _formIsActive = true;

    [ObservableProperty]
    private bool _formIsAgeRestricted;

    [ObservableProperty]
    private bool _formAllowedInRecipes = true;

    [ObservableProperty]
    private string? _submitError;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(CanSubmit))]
    private bool _isSubmitting;

    /// <summary>Submittable: rights + not mid-save + a non-empty name,
    /// unless a standard category is being edited.</summary>
    public bool CanSubmit => CanManage && !IsSubmitting
        && (IsEditingStandard || !string.IsNullOrWhiteSpace(FormName));

    /// <summary>Opens the dialog for a brand-new category.</summary>
    public void BeginCreate()
    {
        _editing = null;
        IsEditMode = false;
        FormName = string.Empty;
        FormIsActive = true;
        FormIsAgeRestricted = false;
        FormAllowedInRecipes = true;
        SubmitError = null;
        IsSubmitting = false;
        // Editing and IsEditingStandard are computed from _editing instead of being generated
        // properties, so they have to be raised by hand after each begin.
        NotifyEditing();
    }

    /// <summary>Opens the dialog seeded from <paramref name="category"/>.</summary>
    public void BeginEdit(ProductCategoryDto category)
    {
        _editing = category;
        IsEditMode = true;
        FormName = category.Name ?? string.Empty;
        FormIsActive = category.IsActive;
        FormIsAgeRestricted = category.IsAgeRestricted;
        FormAllowedInRecipes = category.AllowedInRecipes;
        SubmitError = null;
        IsSubmitting = false;
        NotifyEditing();
    }

    private void NotifyEditing()
    {
        OnPropertyChanged(nameof(Editing));
        OnPropertyChanged(nameof(IsEditingStandard));
        OnPropertyChanged(nameof(CanSubmit));
    }

    /// <summary>Runs the add or edit call and replaces the list entry by
    /// the returned dto. True on success (dialog closes). A blank name is
    /// sent as null, any other name trimmed.</summary>
    public async Task<bool> SubmitAsync()
    {
        // Covers the permission, a save already in progress, and an empty name in one check.
        if (!CanSubmit) return false;

        SubmitError = null;
        IsSubmitting = true;

        // For a standard category the name field may be blank (CanSubmit allows that), so blank is
        // sent as null and never as an empty string.
        string? name = string.IsNullOrWhiteSpace(FormName) ? null : FormName.Trim();

        ApiResult<ProductCategoryDto> result = _editing is { } editing
            ? await _service.UpdateAsync(
                editing.Id,
                new UpdateProductCategoryRequest(name, FormIsActive, FormIsAgeRestricted, FormAllowedInRecipes))
            : await _service.CreateAsync(
                new CreateProductCategoryRequest(name, FormIsActive, FormIsAgeRestricted, FormAllowedInRecipes));

        // Cleared before the result is checked, so the dialog can be resubmitted after a failure.
        IsSubmitting = false;

        // A null result counts as failure, and SubmitError then ends up null.
        if (result is null || !result.IsSuccess || result.Data is not { } category)
        {
            SubmitError = result?.ErrorMessage;
            return false;
        }

        Replace(category);
        return true;
    }

    /// <summary>Flips one category's active flag via the update endpoint
    /// (at most one toggle in flight). True on success.</summary>
    public async Task<bool> SetActiveAsync(ProductCategoryDto category, bool isActive)
    {
        // Gate on an identical flag too, so a switch that re-fires with the current value sends no
        // update request.
        if (!CanManage || TogglingId is not null || category.IsActive == isActive) return false;

        // Only one toggle runs at a time: the guard above returns false while this id is set, and
        // it is cleared before the result is examined, so every path that gets past the guard
        // resets it.
        TogglingId = category.Id;
        ToggleError = null;

        // The update endpoint takes the whole record, so every other field is resent from the row
        // as it was shown and only the active flag changes.
        ApiResult<ProductCategoryDto> result = await _service.UpdateAsync(
            category.Id,
            new UpdateProductCategoryRequest(
                category.Name, isActive, category.IsAgeRestricted, category.AllowedInRecipes));

        TogglingId = null;

        if (result is null || !result.IsSuccess || result.Data is not { } updated)
        {
            // The switch bound this row's flag on click; re-notify so it
            // restores (the reload doesn't run on failure).
            ToggleError = result?.ErrorMessage;
            // Clearing the active-flag toggle does not reload the list, so a new list instance is
            // the only signal that makes the bound switches re-read their flags.
            Categories = [.. Categories];
            return false;
        }

        Replace(updated);
        return true;
    }

    // ---- Form: delete (confirmation modal) ----

    /// <summary>Category awaiting the delete confirmation (null = no modal).</summary>
    [ObservableProperty]
    private ProductCategoryDto? _deleteTarget;

    [ObservableProperty]
    private string? _deleteError;

    [ObservableProperty]
    private bool _isDeleting;

    /// <summary>Standard categories can't be deleted.</summary>
    public static bool CanDelete(ProductCategoryDto category) => !category.StandardKey.HasValue;

    public void BeginDelete(ProductCategoryDto category)
    {
        DeleteTarget = category;
        DeleteError = null;
        IsDeleting = false;
    }

    /// <summary>Deletes the awaited custom category and drops it from the
    /// list. False on failure (message in <see cref="DeleteError"/>).</summary>
    public async Task<bool> ConfirmDeleteAsync()
    {
        ProductCategoryDto? target = DeleteTarget;
        // Check again at confirmation time: the modal can be opened for any row, and the role may
        // lack the permission.
        if (target is null || !CanDelete(target) || !CanManage) return false;

        DeleteError = null;
        IsDeleting = true;

        ApiResult<bool> result = await _service.DeleteAsync(target.Id);

        IsDeleting = false;

        if (result is null || !result.IsSuccess)
        {
            DeleteError = result?.ErrorMessage;
            return false;
        }

        // The list is rebuilt rather than changed in place, so the property setter raises change
        // notifications to bound views.
        Categories = [.. Categories.Where(c => c.Id != target.Id)];
        return true;
    }

    // ---- Load ----

    /// <summary>Loads the store's categories, standard first, then by sort
    /// order.</summary>
    public async Task LoadAsync()
    {
        IsLoading = true;
        Error = null;

        ApiResult<List<ProductCategoryDto>> result = await _service.GetAllAsync();

        if (result is not null && result.IsSuccess)
        {
            // If a successful result has no data, the list is shown empty rather than as an error.
            Categories = Ordered(result.Data ?? []);
        }
        else
        {
            Error = result?.ErrorMessage;
        }

        // Reset on success and on failure alike, so the loading indicator never stays on.
        IsLoading = false;
    }

    /// <summary>Replaces the category with the same id (re-ordering the
    /// list) or shows a freshly saved one.</summary>
    private void Replace(ProductCategoryDto category)
    {
        // The saved item is appended after the old entry with the same id is removed, so one
        // method covers both edit and create, and Ordered then moves it to its correct position.
        List<ProductCategoryDto> list = [.. Categories.Where(c => c.Id != category.Id), category];
        Categories = Ordered(list);
    }

    /// <summary>List order: standard categories first, then by sort
    /// order.</summary>
    private static List<ProductCategoryDto> Ordered(IEnumerable<ProductCategoryDto> categories)
        => categories.OrderBy(c => !c.StandardKey.HasValue)
            .ThenBy(c => c.SortOrder)
            .ToList();
}
