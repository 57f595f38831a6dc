/*
 * Backs a product inventory screen. It loads products, suppliers, units and categories together,
 * then shows them through a cached, filtered and sorted list that is cut into pages. It also
 * drives an add/edit form, a delete confirmation and an alcohol follow-up that can re-tag dishes
 * after an ingredient's alcohol category changes. Every change to the search, filter, sort or page
 * goes through NotifyList, which drops the cached list and raises change events for the list
 * properties derived from it. Alcohol form state lives in a shared AlcoholCategoryEditor, and its
 * change events are forwarded as this view model's own properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Api.Services;
using DraneTro.Contracts.Catalog;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Inventory;
using DraneTro.Core.Inventory;
using DraneTro.Core.Services.Modules;
using DraneTro.Core.Services.Profile;

namespace DraneTro.Core.ViewModels.Inventory;

public partial class ProductsViewModel : ObservableObject
{
    private readonly ProductService _productService;
    private readonly IProfileService _profile;
    private readonly SupplierService _supplierService;
    private readonly RecipeAlcoholIndex _recipeAlcohol;
    private readonly OfferItemService _offerItems;
    private readonly ModifierService _modifiers;
    private readonly ModuleService _modules;

    [ObservableProperty]
    private bool _isLoading = true;

    [ObservableProperty]
    private string? _error;

    [ObservableProperty]
    private string _searchQuery = string.Empty;

    [ObservableProperty]
    private Guid? _categoryFilter;

    [ObservableProperty]
    private ProductSort _sortColumn;

    /// <summary>
    /// Typing a new search rewinds to page 1, so the current page number cannot point past the end
    /// of a shorter result list.
    /// </summary>
    partial void OnSearchQueryChanged(string value) => NotifyListRewound();

    [ObservableProperty]
    private List<ProductDto> _products = [];

    /// <summary>
    /// Holds the FilteredProducts result until NotifyList clears it. Paging properties read
    /// FilteredProducts several times per refresh, and this keeps the filter and sort from running
    /// again each time.
    /// </summary>
    private List<ProductDto>? _filteredCache;

    partial void OnProductsChanged(List<ProductDto> value) => NotifyList();

    [ObservableProperty]
    private List<SupplierDto> _suppliers = [];

    [ObservableProperty]
    private List<MeasurementUnitDto> _units = [];

    [ObservableProperty]
    private List<ProductCategoryDto> _categories = [];

    /// <summary>
    /// Category changes affect more than the category pickers: category sort positions and
    /// FilterableCategories both depend on Categories, so the list cache is rebuilt too.
    /// </summary>
    partial void OnCategoriesChanged(List<ProductCategoryDto> value)
    {
        OnPropertyChanged(nameof(HasCategories));
        OnPropertyChanged(nameof(FilterableCategories));
        OnPropertyChanged(nameof(SelectableCategories));
        NotifyList();
    }

    partial void OnCategoryFilterChanged(Guid? value) => NotifyListRewound();

    partial void OnSortColumnChanged(ProductSort value) => NotifyListRewound();

    [ObservableProperty]
    private bool _sortAscending = true;

    partial void OnSortAscendingChanged(bool value) => NotifyListRewound();

    [ObservableProperty]
    private int _page = 1;

    partial void OnPageChanged(int value) => NotifyList();

    public ProductsViewModel(
        ProductService productService,
        SupplierService supplierService,
        IProfileService profile,
        ModuleService modules,
        RecipeAlcoholIndex recipeAlcohol,
        OfferItemService offerItems,
        ModifierService modifiers)
    {
        _recipeAlcohol = recipeAlcohol;
        _offerItems = offerItems;
        _modifiers = modifiers;
        _modules = modules;
        _profile = profile;
        _productService = productService;
        _supplierService = supplierService;
        // The form's alcohol properties below all read from this editor. The subscription
        // re-raises them whenever the editor changes.
        Alcohol = new AlcoholCategoryEditor(modules);
        Alcohol.PropertyChanged += OnAlcoholChanged;
    }

    public bool IsLoggedIn => _profile.IsLoggedIn;

    public int AdultAge => _modules.AdultAge;

    public string AdultAgeLabel => _modules.AdultAgeLabel;

    /// <summary>
    /// Having ManageProducts grants viewing as well, even without the ViewInventory permission.
    /// </summary>
    public bool CanView
        => _profile.HasPermission(Permission.ViewInventory) || CanManage;

    public bool CanManage
        => _profile.HasPermission(Permission.ManageProducts);

    public bool IsAlcoholVisible => Alcohol.IsVisible;

    public bool IsAlcoholFieldsVisible => IsAlcoholVisible && FormIsAlcohol;

    public bool CanEditMenu => _profile.HasPermission(Permission.ManageCatalogItems);

    public bool CanViewReports => _profile.HasPermission(Permission.ViewReports);

    public static IReadOnlyList<AlcoholCategory> AlcoholCategories
        => AlcoholCategoryEditor.Categories;

    /// <summary>
    /// Applies the category filter first, then a case-insensitive search over the name or SKU; a
    /// product with no SKU only matches by name. A blank or whitespace query keeps every product.
    /// The result is sorted and cached in _filteredCache.
    /// </summary>
    public List<ProductDto> FilteredProducts =>
        _filteredCache ??= Sort(Products
            .Where(p => !CategoryFilter.HasValue || p.CategoryId == CategoryFilter.Value)
            .Where(p => string.IsNullOrWhiteSpace(SearchQuery)
                || p.Name.Contains(SearchQuery, StringComparison.OrdinalIgnoreCase)
                || (p.Sku?.Contains(SearchQuery, StringComparison.OrdinalIgnoreCase) ?? false)));

    /// <summary>
    /// These three values are computed from FilteredProducts, so NotifyList raises a change for
    /// each of them.
    /// </summary>
    public List<ProductDto> PagedProducts => ListView.Page(FilteredProducts, Page);

    public int TotalPages => ListView.TotalPages(FilteredProducts.Count);

    public int SafePage => ListView.SafePage(Page, FilteredProducts.Count);

    private List<ProductDto> Sort(IEnumerable<ProductDto> rows)
    {
        // Any unlisted column falls back to sorting by name. For Status, active products map to 0
        // and inactive ones to 1, so an ascending sort lists active products first. For Category,
        // rows are ordered by the category's index in Categories. A category id that is not loaded
        // gives a null position and goes to OrderByNullsLast.
        var ordered = SortColumn switch
        {
            ProductSort.Sku => ListView.OrderByText(rows, p => p.Sku, SortAscending),
            ProductSort.Unit => ListView.OrderByText(rows, p => p.StockUnitAbbreviation, SortAscending),
            ProductSort.MinStock => ListView.OrderByNullsLast(rows, p => p.MinStock, SortAscending),
            ProductSort.Supplier => ListView.OrderByText(rows, p => p.DefaultSupplierName, SortAscending),
            ProductSort.Status => ListView.OrderByNullsLast(rows, p => p.IsActive ? 0 : (int?)1, SortAscending),
            ProductSort.Category => ListView.OrderByNullsLast(rows, p => CategoryPosition(p.CategoryId), SortAscending),
            _ => ListView.OrderByText(rows, p => p.Name, SortAscending)
        };
        return ordered.ToList();
    }

    public void SortBy(ProductSort column)
    {
        // Clicking the current column flips the direction. A new column always starts ascending.
        // Both setters rewind to page 1 through their change handlers.
        if (SortColumn == column)
            SortAscending = !SortAscending;
        else
        {
            SortAscending = true;
            SortColumn = column;
        }
    }

    /// <summary>
    /// Passes the requested page through ListView.SafePage with the current filtered count before
    /// storing it.
    /// </summary>
    public void GoToPage(int page) => Page = ListView.SafePage(page, FilteredProducts.Count);

    private void NotifyListRewound()
    {
        // Setting Page raises OnPageChanged, which already calls NotifyList when the value
        // changes. The explicit call that follows still runs when the page was already 1.
        Page = 1;
        NotifyList();
    }

    private void NotifyList()
    {
        // Must be cleared before the change events are raised; otherwise bound views would read
        // the stale cached list.
        _filteredCache = null;
        OnPropertyChanged(nameof(FilteredProducts));
        OnPropertyChanged(nameof(PagedProducts));
        OnPropertyChanged(nameof(TotalPages));
        OnPropertyChanged(nameof(SafePage));
    }

    public IEnumerable<SupplierDto> SelectableSuppliers => Suppliers.Where(s => s.IsActive);

    public bool HasCategories => Categories.Count > 0;

    /// <summary>
    /// Keeps the category of the product being edited even if that category is inactive, so the
    /// picker can still show the product's current value. _editing has to be set before this is
    /// re-raised.
    /// </summary>
    public IEnumerable<ProductCategoryDto> SelectableCategories =>
        Categories.Where(c => c.IsActive || c.Id == _editing?.CategoryId);

    /// <summary>
    /// An inactive category stays available as a filter while any loaded product still uses it.
    /// </summary>
    public IEnumerable<ProductCategoryDto> FilterableCategories =>
        Categories.Where(c => c.IsActive || Products.Any(p => p.CategoryId == c.Id));

    public ProductCategoryDto? CategoryById(Guid? id) =>
        Categories.FirstOrDefault(c => c.Id == id);

    public bool IsAgeRestricted(ProductDto product) =>
        CategoryById(product.CategoryId)?.IsAgeRestricted ?? false;

    public bool IsFormCategoryAgeRestricted => CategoryById(FormCategoryId)?.IsAgeRestricted ?? false;

    private int? CategoryPosition(Guid categoryId)
    {
        var index = Categories.FindIndex(c => c.Id == categoryId);
        return index >= 0 ? index : null;
    }

    /// <summary>
    /// Categories with a StandardKey sort ahead of custom ones (false orders before true), and each
    /// group is then ordered by SortOrder. CategoryPosition and the Category sort follow this
    /// order.
    /// </summary>
    private static List<ProductCategoryDto> OrderCategories(IEnumerable<ProductCategoryDto> categories) =>
        categories
            .OrderBy(c => !c.StandardKey.HasValue)
            .ThenBy(c => c.SortOrder)
            .ToList();

    /// <summary>
    /// Picks the active standard Other category first, then the first active category in list
    /// order. If no category is active, the result is null.
    /// </summary>
    private Guid? DefaultCategoryId =>
        Categories.FirstOrDefault(c =>
                c.StandardKey == StandardProductCategory.Other && c.IsActive)?.Id
        ?? Categories.FirstOrDefault(c => c.IsActive)?.Id;

    public AlcoholCategoryEditor Alcohol { get; }

    public bool FormIsAlcohol => Alcohol.IsAlcohol;

    /// <summary>
    /// The current form name is passed along with the flag, so the editor also receives the name
    /// when alcohol is toggled.
    /// </summary>
    public void SetFormIsAlcohol(bool isAlcohol) => Alcohol.SetIsAlcohol(isAlcohol, FormName);

    public AlcoholCategory? FormAlcoholCategory => Alcohol.Category;

    public decimal? FormAlcoholPercent => Alcohol.Percent;

    public bool IsAlcoholCategorySuggested => Alcohol.IsCategorySuggested;

    public bool IsAlcoholPercentValid => Alcohol.IsPercentValid;

    /// <summary>
    /// Every editor property change re-raises all of the alcohol wrappers plus CanSubmit, since
    /// percent validity feeds into submission.
    /// </summary>
    private void OnAlcoholChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        OnPropertyChanged(nameof(FormIsAlcohol));
        OnPropertyChanged(nameof(IsAlcoholFieldsVisible));
        OnPropertyChanged(nameof(FormAlcoholCategory));
        OnPropertyChanged(nameof(FormAlcoholPercent));
        OnPropertyChanged(nameof(IsAlcoholCategorySuggested));
        OnPropertyChanged(nameof(IsAlcoholPercentValid));
        OnPropertyChanged(nameof(CanSubmit));
    }

    public void ChooseAlcoholCategory(AlcoholCategory category) => Alcohol.Choose(category);

    public void SetAlcoholPercent(decimal? percent) => Alcohol.SetPercent(percent);

    private void ResetAlcoholForm(ProductDto? product) =>
        Alcohol.Load(product?.AlcoholCategory, product?.AlcoholPercent);

    /// <summary>
    /// All four requests run concurrently. Only a product failure sets Error; supplier, unit or
    /// category failures just keep the previous lists.
    /// </summary>
    public async Task LoadAsync()
    {
        IsLoading = true;
        Error = null;
        var productsTask = _productService.GetAllAsync();
        var suppliersTask = _supplierService.GetAllAsync();
        var unitsTask = _productService.GetUnitsAsync();
        var categoriesTask = _productService.GetCategoriesAsync();
        await Task.WhenAll(productsTask, suppliersTask, unitsTask, categoriesTask);

        var categoriesResult = categoriesTask.Result;
        // Categories are assigned before Products, so category positions and filters exist when
        // the product list is rebuilt. This is also the only result that is null-checked.
        if (categoriesResult is not null && categoriesResult.IsSuccess)
            Categories = OrderCategories(categoriesResult.Data ?? []);

        if (productsTask.Result.IsSuccess)
            Products = productsTask.Result.Data ?? [];
        else
            Error = productsTask.Result.ErrorMessage;

        if (suppliersTask.Result.IsSuccess)
            Suppliers = suppliersTask.Result.Data ?? [];

        // Units are sorted by name for the unit picker, while categories keep the OrderCategories
        // order.
        if (unitsTask.Result.IsSuccess)
            Units = (unitsTask.Result.Data ?? []).OrderBy(u => u.Name).ToList();

        IsLoading = false;
        // Called explicitly because an unsuccessful load sets no list property, so no change
        // handler would otherwise refresh the views.
        NotifyList();
    }

    public MeasurementUnitDto? UnitById(Guid? id) => Units.FirstOrDefault(u => u.Id == id);

    public string? SupplierNameById(Guid? id) => Suppliers.FirstOrDefault(s => s.Id == id)?.Name;

    // ---- add / edit form ----

    [ObservableProperty]
    private bool _isEditMode;

    [ObservableProperty]
    private string _formName = string.Empty;

    [ObservableProperty]
    private string _formSku = string.Empty;

    [ObservableProperty]
    private Guid? _formUnitId;

    [ObservableProperty]
    private Guid? _formSupplierId;

    [ObservableProperty]
    private Guid? _formCategoryId;

    [ObservableProperty]
    private decimal? _formMinStock;

    [ObservableProperty]
    private int? _formShelfLifeDays;

    [ObservableProperty]
    private bool _formIsActive = true;

    [ObservableProperty]
    private string? _submitError;

    [ObservableProperty]
    private bool _isSubmitting;

    /// <summary>
    /// The editor receives each name change, and CanSubmit is re-evaluated because it needs a
    /// non-blank name.
    /// </summary>
    partial void OnFormNameChanged(string value)
    {
        OnPropertyChanged(nameof(CanSubmit));
        Alcohol.NameChanged(value);
    }

    partial void OnFormUnitIdChanged(Guid? value)
    {
        OnPropertyChanged(nameof(CanSubmit));
        OnPropertyChanged(nameof(SelectedUnitAbbreviation));
    }

    partial void OnFormCategoryIdChanged(Guid? value)
    {
        OnPropertyChanged(nameof(CanSubmit));
        OnPropertyChanged(nameof(IsFormCategoryAgeRestricted));
    }

    partial void OnIsSubmittingChanged(bool value) => OnPropertyChanged(nameof(CanSubmit));

    /// <summary>A name and a stock unit, and a valid strength when alcohol is shown.</summary>
    public bool CanSubmit => CanManage && !IsSubmitting && !string.IsNullOrWhiteSpace(FormName)
        && FormUnitId is not null && (!IsAlcoholFieldsVisible || IsAlcoholPercentValid);

    /// <summary>
    /// Holds the product snapshot that BeginEdit received. Submit uses it for the update id, the
    /// preserved alcohol values and the before/after category comparison.
    /// </summary>
    private ProductDto? _editing;

    public string? SelectedUnitAbbreviation => UnitById(FormUnitId)?.Abbreviation;

    public void BeginCreate()
    {
        IsEditMode = false;
        _editing = null;
        OnPropertyChanged(nameof(SelectableCategories));
        FormName = string.Empty;
        FormSku = string.Empty;
        FormUnitId = null;
        FormSupplierId = null;
        FormCategoryId = DefaultCategoryId;
        FormMinStock = null;
        FormShelfLifeDays = null;
        FormIsActive = true;
        ResetAlcoholForm(null);
        SubmitError = null;
        IsSubmitting = false;
    }

    /// <summary>
    /// BeginEdit sets _editing before raising SelectableCategories so an inactive current category
    /// stays in the picker. If the product's category is not among the loaded Categories,
    /// FormCategoryId becomes null.
    /// </summary>
    public void BeginEdit(ProductDto product)
    {
        IsEditMode = true;
        _editing = product;
        OnPropertyChanged(nameof(SelectableCategories));
        FormName = product.Name;
        FormSku = product.Sku ?? string.Empty;
        FormUnitId = product.StockUnitId;
        FormSupplierId = product.DefaultSupplierId;
        FormCategoryId = CategoryById(product.CategoryId)?.Id;
        FormMinStock = product.MinStock;
        FormShelfLifeDays = product.ShelfLifeDays;
        FormIsActive = product.IsActive;
        ResetAlcoholForm(product);
        SubmitError = null;
        IsSubmitting = false;
    }

    public async Task<bool> SubmitAsync()
    {
        SubmitError = null;
        IsSubmitting = true;

        // A blank SKU is sent as null, and any other value is trimmed.
        var sku = string.IsNullOrWhiteSpace(FormSku) ? null : FormSku.Trim();
        // When the alcohol section is hidden, an edit sends back the product's existing alcohol
        // values unchanged and a create sends null. When it is shown but the product is marked
        // non-alcoholic, both values are cleared.
        var managed = IsAlcoholVisible;
        var category = managed ? (FormIsAlcohol ? FormAlcoholCategory : null) : _editing?.AlcoholCategory;
        var percent = managed ? (FormIsAlcohol ? FormAlcoholPercent : null) : _editing?.AlcoholPercent;
        // FormUnitId!.Value assumes the caller checked CanSubmit, which requires a selected unit.
        var result = IsEditMode
            ? await _productService.UpdateAsync(_editing!.Id, new UpdateProductRequest(
                FormName.Trim(), FormUnitId!.Value, sku, FormSupplierId, FormShelfLifeDays,
                FormMinStock, FormIsActive, category, percent, FormCategoryId))
            : await _productService.CreateAsync(new CreateProductRequest(
                FormName.Trim(), FormUnitId!.Value, sku, FormSupplierId, FormShelfLifeDays,
                FormMinStock, category, percent, FormCategoryId));

        IsSubmitting = false;
        if (!result.IsSuccess || result.Data is null)
        {
            SubmitError = result.ErrorMessage;
            return false;
        }

        var updated = result.Data;
        var list = Products.ToList();
        // On edit, the saved product replaces the old entry by id. If that entry has since
        // disappeared from the list, nothing is replaced, but the list is still re-sorted. New
        // products are appended and then sorted into place by name.
        if (IsEditMode)
        {
            var index = list.FindIndex(p => p.Id == _editing!.Id);
            if (index >= 0) list[index] = updated;
        }
        else
        {
            list.Add(updated);
        }
        Products = list.OrderBy(p => p.Name).ToList();
        NotifyList();

        // Runs only when an edit changed the alcohol category. The dish check starts without being
        // awaited, so SubmitAsync returns before any follow-up appears.
        if (IsAlcoholVisible && IsEditMode && _editing!.AlcoholCategory != updated.AlcoholCategory)
            _ = CheckDishesAsync(updated);

        return true;
    }

    // ---- alcohol follow-up ----

    [ObservableProperty]
    private AlcoholFollowUp? _alcoholFollowUp;

    [ObservableProperty]
    private bool _isApplyingFollowUp;

    [ObservableProperty]
    private string? _followUpError;

    partial void OnAlcoholFollowUpChanged(AlcoholFollowUp? value) =>
        OnPropertyChanged(nameof(CanApplyFollowUp));

    public void DismissAlcoholFollowUp() => AlcoholFollowUp = null;

    /// <summary>
    /// Requires at least one remaining dish, so an emptied follow-up can no longer be applied.
    /// </summary>
    public bool CanApplyFollowUp
        => CanEditMenu
           && AlcoholFollowUp?.Dishes is { Count: > 0 };

    /// Re-tags every flagged dish to the ingredient's new category. Dishes that
    /// could not be updated stay in the follow-up.
    public async Task<int> ApplyFollowUpAsync()
    {
        // Re-entry is blocked while a previous apply is still running.
        if (!CanEditMenu || AlcoholFollowUp is not { } followUp || IsApplyingFollowUp)
            return 0;

        IsApplyingFollowUp = true;
        FollowUpError = null;
        var failed = new List<DishAlcoholMismatch>();
        string? error = null;

        // Dishes are updated one at a time. Modifiers go to the modifier service and all other
        // target types go to the offer item service. Only the first error message is kept for
        // display.
        foreach (var dish in followUp.Dishes)
        {
            var (ok, message) = dish.TargetType == RecipeTargetType.Modifier
                ? Outcome(await _modifiers.SetAlcoholCategoryAsync(dish.Id, dish.Suggested))
                : Outcome(await _offerItems.SetAlcoholCategoryAsync(dish.Id, dish.Suggested));
            if (ok)
                continue;
            failed.Add(dish);
            error ??= message;
        }

        IsApplyingFollowUp = false;
        // For example, with 5 dishes, 2 failures and a prior Applied of 0, the follow-up keeps the
        // 2 failed dishes, Applied becomes 3 and the method returns 3. Applied keeps accumulating
        // across retries.
        var applied = followUp.Dishes.Count - failed.Count;

        if (failed.Count > 0)
        {
            FollowUpError = error;
            AlcoholFollowUp = followUp with { Dishes = failed, Applied = followUp.Applied + applied };
        }
        else
        {
            // After a full success the follow-up stays set with an empty dish list, so its Applied
            // total remains available while CanApplyFollowUp turns false.
            AlcoholFollowUp = followUp with { Dishes = [], Applied = followUp.Applied + applied };
        }
        OnPropertyChanged(nameof(CanApplyFollowUp));
        return applied;
    }

    private static (bool, string?) Outcome<T>(Api.Core.ApiResult<T> result)
        => (result.IsSuccess, result.ErrorMessage);

    /// <summary>
    /// The old follow-up is cleared first. Any load failure (recipe index, offer items or
    /// modifiers) ends the check quietly with no follow-up and no error.
    /// </summary>
    public async Task CheckDishesAsync(ProductDto product)
    {
        AlcoholFollowUp = null;
        if (!await _recipeAlcohol.LoadAsync())
            return;

        // Inactive offer items are included, so dishes that are currently switched off are still
        // checked for a mismatch.
        var itemsTask = _offerItems.GetAllAsync(includeInactive: true);
        var modifiersTask = _modifiers.GetAllAsync();
        await Task.WhenAll(itemsTask, modifiersTask);
        if (!itemsTask.Result.IsSuccess || !modifiersTask.Result.IsSuccess)
            return;

        var mismatches = _recipeAlcohol.Mismatches(
            itemsTask.Result.Data ?? [], modifiersTask.Result.Data ?? [], product.Id);
        // A follow-up is created only when mismatches exist, and its Applied count starts at 0.
        if (mismatches.Count > 0)
            AlcoholFollowUp = new AlcoholFollowUp(product.Name, product.AlcoholCategory, mismatches, 0);
    }

    // ---- delete ----

    [ObservableProperty]
    private ProductDto? _deleteTarget;

    [ObservableProperty]
    private string? _deleteError;

    [ObservableProperty]
    private bool _isDeleting;

    public void BeginDelete(ProductDto product)
    {
        DeleteTarget = product;
        DeleteError = null;
        IsDeleting = false;
    }

    /// <summary>
    /// Returns false without a call when no target was chosen. On success the product is removed
    /// from the local list by id, and DeleteTarget stays set to the deleted product.
    /// </summary>
    public async Task<bool> ConfirmDeleteAsync()
    {
        if (DeleteTarget is null) return false;
        DeleteError = null;
        IsDeleting = true;
        var result = await _productService.DeleteAsync(DeleteTarget.Id);
        IsDeleting = false;
        if (!result.IsSuccess)
        {
            DeleteError = result.ErrorMessage;
            return false;
        }
        Products = Products.Where(p => p.Id != DeleteTarget.Id).ToList();
        NotifyList();
        return true;
    }
}
