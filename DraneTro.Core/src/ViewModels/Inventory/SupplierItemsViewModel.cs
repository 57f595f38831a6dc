using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Api.Services;
using DraneTro.Contracts.Catalog;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Inventory;
using DraneTro.Core.Services.Profile;

namespace DraneTro.Core.ViewModels.Inventory;

/// <summary>
/// State + API calls behind the "Proveedores e Items" dialog
/// (<c>SupplierItemsDialog</c>): a product's pending supplier items,
/// optionally driven through one operation panel at a time
/// (see <c>docs/product-pos-specs/supplier-items.md</c>
/// §Core ViewModels and §Desktop UI — state-machine fidelity matters per
/// §Explicit State Machines). Edit / Move / Split / Delete panels reuse this
/// one ViewModel, mirroring the web flow, which kept every state inside the
/// one dialog.
/// </summary>
public partial class SupplierItemsViewModel(
    SupplierItemService items,
    SupplierService suppliers,
    ProductService products,
    IProfileService profile) : ObservableObject
{
    private readonly SupplierItemService _itemService = items;
    private readonly SupplierService _suppliers = suppliers;
    private readonly ProductService _products = products;
    private readonly IProfileService _profile = profile;

    [ObservableProperty] private ProductDto? _product;
    [ObservableProperty] private bool _isLoading;
    [ObservableProperty] private string? _error;

    [ObservableProperty] private SupplierItemPanel _panel = SupplierItemPanel.List;
    /// <summary>
    /// The item an edit/move/split/delete panel operates on.
    /// </summary>
    [ObservableProperty] private SupplierItemDto? _target;
    /// <summary>
    /// Spinner/disable flag shared by every mutating submit (edit/move/split).
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(CanSubmitEdit))]
    [NotifyPropertyChangedFor(nameof(CanSubmitMove))]
    [NotifyPropertyChangedFor(nameof(CanSubmitSplit))]
    private bool _isSubmitting;
    [ObservableProperty] private string? _submitError;

    /// <summary>
    /// Edit form fields.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(CanSubmitEdit))]
    private string _formName = string.Empty;
    [ObservableProperty] private string _formSku = string.Empty;
    [ObservableProperty] private Guid? _formSupplierId;
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(CanSubmitEdit))]
    private Guid? _formUnitId;
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(CanSubmitEdit))]
    private decimal? _formPackQuantity;
    [ObservableProperty] private string _formPackLabel = string.Empty;
    [ObservableProperty] private bool _formIsActive = true;

    /// <summary>
    /// Move panel state.
    /// </summary>
    [ObservableProperty] private List<ProductMatchDto> _similar = [];
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(CanSubmitMove))]
    private Guid? _moveTargetId;
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(MoveCandidates))]
    private string _moveSearch = string.Empty;
    /// <summary>
    /// Product-name lookup list backing the Move panel's searchable picker
    /// (see <see cref="MoveCandidates"/>) —  fetched lazily, only when Move
    /// is opened.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(MoveCandidates))]
    private List<ProductDto> _allProducts = [];

    /// <summary>
    /// Split panel state.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(CanSubmitSplit))]
    private string _splitName = string.Empty;
    [ObservableProperty] private string _splitSku = string.Empty;
    [ObservableProperty] private ProductDto? _createdProduct;

    [ObservableProperty] private List<SupplierItemDto> _items = [];
    [ObservableProperty] private List<SupplierDto> _supplierList = [];
    [ObservableProperty] private List<MeasurementUnitDto> _units = [];
    /// <summary>
    /// True once a move, split or delete actually mutated anything -  the view
    /// reads this on close (<c>DialogHost</c> has no close-with-result primitive) so
    /// its owning product page reloads its catalog/attention data once, exactly
    /// when something changed. Reset on each <see cref="OpenAsync"/>.
    /// </summary>
    public bool ProductsChanged { get; private set; }

    /// <summary>
    /// Whether the current user may run any of this dialog's mutations (edit,
    /// move, split, delete) -  mirrors the SPA's
    /// <c>PermissionsGuard [Permission.ManageSuppliers]</c> on
    /// <c>/suppliers/items</c>. General data CRUD (spec §Desktop UI —
    /// Provider/Item Panel). Read-only once false: every panel still opens
    /// but no mutating control is offered.
    /// </summary>
    public bool CanManage => _profile.HasPermission(Permission.ManageSuppliers);

    /// <summary>
    /// Empty until a product is set. Otherwise these are the units that share the product's root
    /// unit, so an edited item cannot leave its base-unit family.
    /// </summary>
    public IEnumerable<MeasurementUnitDto> CompatibleUnits => Product is null
        ? []
        : Units.Where(u => u.RootUnitId == Product.RootUnitId);

    /// <summary>
    /// Active suppliers (plus the item's current, possibly-inactive, one).
    /// </summary>
    public IEnumerable<SupplierDto> SelectableSuppliers =>
        SupplierList.Where(s => s.IsActive || s.Id == FormSupplierId);

    /// <summary>
    /// A null id never matches a unit and yields null.
    /// </summary>
    public MeasurementUnitDto? UnitById(Guid? id) =>
        Units.FirstOrDefault(u => u.Id == id);

    public string? SupplierName(Guid? id) =>
        SupplierList.FirstOrDefault(s => s.Id == id)?.Name;

    public async Task OpenAsync(ProductDto product)
    {
        Product = product;
        // Every open starts on the list, so a panel left open last time never reappears with a
        // stale Target.
        Panel = SupplierItemPanel.List;
        Target = null;
        // Reset per open, so a change made in an earlier session of this dialog never triggers
        // another catalog reload.
        ProductsChanged = false;
        SubmitError = null;

        await ReloadAsync();

        // Reference data some panels need, loaded only while still missing.
        if (SupplierList.Count == 0 || Units.Count == 0)
        {
            var suppliersTask = _suppliers.GetAllAsync();
            var unitsTask = _products.GetUnitsAsync();
            // Suppliers and units load in parallel. Reading .Result afterwards cannot block
            // because WhenAll has already completed both.
            await Task.WhenAll(suppliersTask, unitsTask);

            var suppliersResult = suppliersTask.Result;
            if (suppliersResult is not null && suppliersResult.IsSuccess)
            {
                SupplierList = suppliersResult.Data ?? [];
            }
            var unitsResult = unitsTask.Result;
            if (unitsResult is not null && unitsResult.IsSuccess)
            {
                Units = unitsResult.Data ?? [];
            }

            // CompatibleUnits is computed from Units and Product, so the view must be told
            // explicitly once the units arrive.
            OnPropertyChanged(nameof(CompatibleUnits));
        }
    }

    private async Task ReloadAsync()
    {
        // Without a product there is nothing to query. This is a no-op, and IsLoading is left
        // untouched.
        if (Product is null)
        {
            return;
        }
        IsLoading = true;
        Error = null;

        var result = await _itemService.GetByProductAsync(Product.Id);
        if (result is not null && result.IsSuccess)
        {
            Items = result.Data ?? [];
        }
        else
        {
            // On failure, Items keeps the previous list and only Error changes. A null result
            // clears Error to null.
            Error = result?.ErrorMessage;
        }
        IsLoading = false;
    }

    public void BackToList()
    {
        Panel = SupplierItemPanel.List;
        Target = null;
        // Target is cleared here, so any submit that runs after leaving a panel fails its Target
        // null check.
        SubmitError = null;
    }

    public bool CanSubmitEdit =>
        CanManage
        && !IsSubmitting
        && !string.IsNullOrWhiteSpace(FormName)
        && FormUnitId is { } unit
        && CompatibleUnits.Any(u => u.Id == unit)
        && !(FormPackQuantity is { } qty && qty <= 0);

    public void BeginEdit(SupplierItemDto item)
    {
        Target = item;
        FormName = item.Name;
        FormSku = item.SupplierSku ?? string.Empty;
        FormSupplierId = item.SupplierId;
        FormUnitId = item.UnitId;
        FormPackQuantity = item.PackQuantity;
        FormPackLabel = item.PackLabel ?? string.Empty;
        FormIsActive = item.IsActive;
        SubmitError = null;
        Panel = SupplierItemPanel.Edit;
        // SelectableSuppliers depends on FormSupplierId, which just changed. It is raised by hand
        // so an inactive current supplier stays listed.
        OnPropertyChanged(nameof(SelectableSuppliers));
    }

    public async Task<bool> SubmitEditAsync()
    {
        if (!CanSubmitEdit || Target is null)
        {
            return false;
        }

        IsSubmitting = true;
        SubmitError = null;
        // FormUnitId!.Value is guaranteed non-null here, because CanSubmitEdit requires a
        // FormUnitId that matches a compatible unit. Blank SKU and pack label are sent as null
        // rather than as empty strings.
        var result = await _itemService.UpdateAsync(Target.Id, new UpdateSupplierItemRequest(
            FormName.Trim(),
            string.IsNullOrWhiteSpace(FormSku) ? null : FormSku.Trim(),
            FormSupplierId,
            FormUnitId!.Value,
            FormPackQuantity,
            string.IsNullOrWhiteSpace(FormPackLabel) ? null : FormPackLabel.Trim(),
            FormIsActive));
        // The flag is cleared before the result is inspected, so the CanSubmit* properties
        // re-enable the form on both success and failure.
        IsSubmitting = false;

        if (result is null || !result.IsSuccess)
        {
            // When the service returns null, SubmitError becomes null. The submit then fails
            // without any message.
            SubmitError = result?.ErrorMessage;
            return false;
        }

        await ReloadAsync();
        // The reload runs before the panel returns to the list, so the list already shows the
        // saved item when it reappears.
        BackToList();
        return true;
    }

    /// <summary>
    /// Products the Move panel offers as a destination -  this POS' stand-in for
    /// the SPA's live Autocomplete: the full all-products list (loaded lazily
    /// on <see cref="BeginMoveAsync"/>), filtered by <see cref="MoveSearch"/>,
    /// minus the item's current home, inactive products and everything in a
    /// different base-unit family (a destination can never differ in base unit,
    /// spec §Rules).
    /// </summary>
    public IEnumerable<ProductDto> MoveCandidates =>
        AllProducts
            .Where(p => p.Id != Product?.Id && p.IsActive && p.RootUnitId == Product?.RootUnitId)
            .Where(p => string.IsNullOrWhiteSpace(MoveSearch)
                || p.Name.Contains(MoveSearch, StringComparison.OrdinalIgnoreCase))
            .OrderBy(p => p.Name)
            .Take(30);

    public async Task BeginMoveAsync(SupplierItemDto item)
    {
        Target = item;
        MoveTargetId = null;
        MoveSearch = string.Empty;
        SubmitError = null;
        Similar = [];
        Panel = SupplierItemPanel.Move;

        // All-products lookup list + the ranked same-family suggestions  load
        // independently, in parallel.
        var similarTask = _itemService.GetSimilarProductsAsync(item.Id);
        // The all-products list is fetched only while it is still empty, so it is reused on later
        // Move panels and later opens. A null task means "keep the cached list".
        var productsTask = AllProducts.Count == 0 ? _products.GetAllAsync() : null;

        // Both requests were started above before either is awaited, so they run concurrently. A
        // failed similar-products call leaves Similar empty without blocking the products list.
        var similarResult = await similarTask;
        if (similarResult is not null && similarResult.IsSuccess)
        {
            // Only suggestions whose unit family is compatible are offered.
            Similar = (similarResult.Data ?? []).Where(m => m.UnitCompatible).ToList();
        }

        if (productsTask is not null)
        {
            var productsResult = await productsTask;
            if (productsResult is not null && productsResult.IsSuccess)
            {
                AllProducts = productsResult.Data ?? [];
            }
        }
    }

    public bool CanSubmitMove => CanManage && !IsSubmitting && MoveTargetId is not null;

    public async Task<bool> SubmitMoveAsync()
    {
        if (!CanSubmitMove || Target is null)
        {
            return false;
        }

        IsSubmitting = true;
        SubmitError = null;
        var result = await _itemService.MoveAsync(Target.Id, MoveTargetId!.Value);
        IsSubmitting = false;

        if (result is null || !result.IsSuccess)
        {
            SubmitError = result?.ErrorMessage;
            return false;
        }

        // Mutates two products' catalogs at once -
        // flagged so the view refreshes its owning page on close.
        ProductsChanged = true;
        await ReloadAsync();
        BackToList();
        return true;
    }

    /// <summary>
    /// Only the name is required. A blank SKU is sent as null.
    /// </summary>
    public bool CanSubmitSplit => CanManage && !IsSubmitting && !string.IsNullOrWhiteSpace(SplitName);

    public void BeginSplit(SupplierItemDto item)
    {
        Target = item;
        SplitName = item.Name;
        SplitSku = string.Empty;
        CreatedProduct = null;
        SubmitError = null;
        Panel = SupplierItemPanel.Split;
    }

    public async Task<bool> SubmitSplitAsync()
    {
        if (!CanSubmitSplit || Target is null)
        {
            return false;
        }

        IsSubmitting = true;
        SubmitError = null;
        var result = await _itemService.SplitAsync(Target.Id, new SplitSupplierItemRequest(
            SplitName.Trim(),
            string.IsNullOrWhiteSpace(SplitSku) ? null : SplitSku.Trim()));
        IsSubmitting = false;

        // A success without a product in Data counts as a failure. SubmitError then takes the
        // result's message, which may be null.
        if (result is null || !result.IsSuccess || result.Data is not { } product)
        {
            SubmitError = result?.ErrorMessage;
            return false;
        }

        // BackToList does not clear CreatedProduct, so the new product stays readable after
        // returning to the list.
        CreatedProduct = product;
        // The flag is set before the reload, so the owning page still refreshes even if the reload
        // itself fails.
        ProductsChanged = true;
        await ReloadAsync();
        BackToList();
        return true;
    }

    /// <summary>
    /// The gate the delete panel itself explains (spec §Desktop UI — Provider/Item
    /// Panel): only an item never stocked at /sales-pos/ can be deleted.
    /// </summary>
    public static bool CanDelete(SupplierItemDto item) => item.LotCount == 0;

    public void BeginDelete(SupplierItemDto item)
    {
        Target = item;
        SubmitError = null;
        Panel = SupplierItemPanel.Delete;
    }

    public async Task<bool> SubmitDeleteAsync()
    {
        // The lot-count gate and the permission are checked again here, so a stale or read-only
        // panel can never submit a delete.
        if (!CanManage || Target is not { } item || !CanDelete(item))
        {
            return false;
        }

        IsSubmitting = true;
        SubmitError = null;
        var result = await _itemService.DeleteAsync(item.Id);
        IsSubmitting = false;

        if (result is null || !result.IsSuccess)
        {
            SubmitError = result?.ErrorMessage;
            return false;
        }

        ProductsChanged = true;
        await ReloadAsync();
        BackToList();
        return true;
    }
}
