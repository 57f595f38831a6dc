/*
 * Loads recipes, products and measurement units from three services once, so the catalogue can
 * answer alcohol category and strength questions locally. LoadAsync must succeed before the query
 * methods return anything; until then they return null, a tuple of nulls or an empty list.
 * LoadAsync builds lookup dictionaries that are handed to RecipeAlcohol's static methods, which do
 * the category and strength work. Whether loading is allowed depends on module flags and the
 * user's permissions.
 */
using DraneTro.Api.Core;
using DraneTro.Api.Services;
using DraneTro.Contracts.Catalog;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Inventory;
using DraneTro.Core.Services.Modules;
using DraneTro.Core.Services.Profile;

namespace DraneTro.Core.Inventory;

/// <summary>Recipes, products, units and the categories they derive from, loaded once so the catalogue can consult recipes locally.</summary>
public sealed class RecipeAlcoholIndex
{
    private readonly RecipeService _recipes;
    private readonly ProductService _products;
    private readonly MeasurementUnitService _units;
    private readonly ModuleService _modules;
    private readonly IProfileService _profile;

    /// <summary>
    /// The lookups start empty and are each replaced whole by LoadAsync.
    /// </summary>
    private IReadOnlyDictionary<Guid, ProductDto> _productById = new Dictionary<Guid, ProductDto>();
    /// <summary>
    /// Millilitres per measurement unit id, used for strength; stays empty when the units request
    /// fails.
    /// </summary>
    private IReadOnlyDictionary<Guid, decimal> _mlPerUnit = new Dictionary<Guid, decimal>();
    /// <summary>
    /// Holds one recipe per target; when several recipes share a target, the first in the returned
    /// order is kept.
    /// </summary>
    private IReadOnlyDictionary<(RecipeTargetType Type, Guid Id), RecipeDto> _byTarget =
        new Dictionary<(RecipeTargetType, Guid), RecipeDto>();
    private IReadOnlyDictionary<Guid, Contracts.Common.AlcoholCategory> _categoryById =
        new Dictionary<Guid, Contracts.Common.AlcoholCategory>();
    /// <summary>
    /// The full recipe list, kept because Mismatches needs every recipe, not only one per target.
    /// </summary>
    private List<RecipeDto> _all = [];

    public RecipeAlcoholIndex(RecipeService recipes, ProductService products, MeasurementUnitService units,
        ModuleService modules, IProfileService profile)
    {
        _recipes = recipes; _products = products; _units = units; _modules = modules; _profile = profile;
    }

    /// <summary>True when alcohol categories and inventory are enabled and the user may manage inventory or prices.</summary>
    public bool IsAvailable => _modules.IsAlcoholCategoriesEnabled
        && _modules.IsInventoryEnabled
        && (_profile.HasPermission(Permission.ManageProducts) || _profile.HasPermission(Permission.ManageCatalogItems));

    /// <summary>
    /// Set only after a successful load and never cleared, so a later failed load keeps serving the
    /// earlier data.
    /// </summary>
    public bool IsLoaded { get; private set; }

    /// <summary>True when the tenant shows strengths in the catalogue and the index is available.</summary>
    public bool IsStrengthShown => _modules.IsAlcoholStrengthShownInCatalog && IsAvailable;

    public async Task<bool> LoadAsync()
    {
        // No requests are made when the modules or permissions rule the index out.
        if (!IsAvailable) return false;

        // The three requests start together and are awaited as a group, so loading takes as long
        // as the slowest call.
        var recipesTask = _recipes.GetAllAsync();
        var productsTask = _products.GetAllAsync();
        var unitsTask = _units.GetAllAsync();
        await Task.WhenAll(recipesTask, productsTask, unitsTask);
        // Recipes and products are required; units are optional and handled below.
        if (!recipesTask.Result.IsSuccess || !productsTask.Result.IsSuccess) return false;

        _all = recipesTask.Result.Data ?? [];
        // Grouping before ToDictionary keeps a duplicate target from throwing.
        _byTarget = _all.GroupBy(r => (r.TargetType, r.TargetId)).ToDictionary(g => g.Key, g => g.First());
        _categoryById = RecipeAlcohol.CategoriesOf(productsTask.Result.Data ?? []);
        _productById = (productsTask.Result.Data ?? []).ToDictionary(p => p.Id);
        // A failed units request leaves strength without unit conversions instead of failing the
        // load.
        _mlPerUnit = unitsTask.Result is { IsSuccess: true, Data: { } units }
            ? RecipeAlcohol.MillilitresPerUnit(units)
            : new Dictionary<Guid, decimal>();
        IsLoaded = true;
        return true;
    }

    public AlcoholCategory? ForOfferItem(OfferItemDto item)
        => IsLoaded ? RecipeAlcohol.ForOfferItem(item, _byTarget, _categoryById) : null;

    /// <summary>Strength of an item's preparation, with its capacity and its fill or net amount.</summary>
    public (RecipeStrength? Strength, decimal? Capacity, decimal? FillOrNet) StrengthOfOfferItem(OfferItemDto item)
        => IsLoaded ? RecipeAlcohol.StrengthOfOfferItem(item, _byTarget, _productById, _mlPerUnit) : (null, null, null);

    /// <summary>
    /// A modifier's recipe is found directly by its (Modifier, id) key; no recipe gives null.
    /// </summary>
    public RecipeStrength? StrengthOfModifier(Guid modifierId)
        => IsLoaded && _byTarget.TryGetValue((RecipeTargetType.Modifier, modifierId), out var recipe)
            ? RecipeAlcohol.Strength(recipe, _productById, _mlPerUnit) : null;

    public AlcoholCategory? ForModifier(Guid modifierId)
        => IsLoaded ? RecipeAlcohol.ForModifier(modifierId, _byTarget, _categoryById) : null;

    /// <summary>
    /// usingProductId is passed through to RecipeAlcohol.Mismatches unchanged.
    /// </summary>
    public IReadOnlyList<DishAlcoholMismatch> Mismatches(IEnumerable<OfferItemDto> items, IEnumerable<ModifierDto> modifierList,
        Guid? usingProductId = null)
        => IsLoaded ? RecipeAlcohol.Mismatches(items, modifierList, _all, _categoryById, usingProductId) : [];
}
