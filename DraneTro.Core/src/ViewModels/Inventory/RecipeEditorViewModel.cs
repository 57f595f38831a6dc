namespace DraneTro.Core.ViewModels.Inventory;

using System.Linq;

using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

using DraneTro.Api.Core;
using DraneTro.Api.Services;
using DraneTro.Contracts.Catalog;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Inventory;
using DraneTro.Core.Inventory;
using DraneTro.Core.Services.Modules;
using DraneTro.Core.Services.Profile;

public partial class RecipeEditorViewModel(
    RecipeService recipes,
    ProductService products,
    IProfileService profile,
	ModuleService modules,
	OfferItemService items,
	ModifierService modifiers)
    : ObservableObject
{
    private readonly RecipeService _recipes = recipes;
    private readonly ProductService _productApi = products;
    private readonly IProfileService _profile = profile;
	private readonly ModuleService _modules = modules;
	private readonly OfferItemService _items = items;
	private readonly ModifierService _modifiers = modifiers;

	[ObservableProperty] private RecipeTargetType _targetType = RecipeTargetType.OfferItem;
	[ObservableProperty] private Guid _targetId;
	[ObservableProperty] private string _targetName = string.Empty;
	// The selling price the plate cost is judged against. Null where there
	// is none.
	[ObservableProperty] private decimal? _sellPrice;
	[ObservableProperty] private bool _isLoading;
	[ObservableProperty] private bool _isSaving;
	[ObservableProperty] private string? _error;
	// Whether Error came from opening: a failed save's error does not stop
	// a retry.
	private bool _openFailed;
	// Whether the target already owns a plate cost, so Remove only appears
	// when there is something to take away.
	[ObservableProperty] private bool _hasSavedRecipe;
	// The usable products and their units.
	[ObservableProperty] private List<ProductDto> _products = [];
    [ObservableProperty] private List<MeasurementUnitDto> _units = [];

    // Products the recipe already uses but that are no longer usable.
    // They stay in the list so an existing line keeps its product and cost.
    private readonly HashSet<Guid> _keptInactiveProductIds = [];

	[ObservableProperty] private List<RecipeLineDraft> _lines = [];

    // Rebuilt whenever the products or units change rather than looked up by
    // a linear search for every line on every recalculation.
    private IReadOnlyDictionary<Guid, ProductDto> _productsById = new Dictionary<Guid, ProductDto>();
    private IReadOnlyDictionary<Guid, decimal> _mlPerUnit = new Dictionary<Guid, decimal>();

	[ObservableProperty] private decimal? _manualCost;
	[ObservableProperty] private RecipeCostMode _costMode = RecipeCostMode.Recipe;

    private Guid? _alcoholOwnerId;
    private bool _alcoholOwnerIsModifier;
    private bool _alcoholOwnerHasVariants;
    // The category the target held when the editor opened, and whether someone
    // chose it by hand rather than it following the ingredients. Kept so a
    // choice can survive an ingredient being added and come back when the
    // ingredient goes.
    private AlcoholCategory? _savedAlcoholCategory;
    private bool _alcoholChosenByHand;
    private AlcoholCategory? _suggestionAtOpen;
    private bool _alcoholRaisedByIngredients;

    [ObservableProperty] private string? _alcoholOwnerName;
    [ObservableProperty] private AlcoholCategory? _alcoholCategory;
    [ObservableProperty] private string? _alcoholError;

    public async Task OpenAsync(RecipeTargetType targetType, Guid targetId, string targetName, decimal? sellPrice = null)
    {
        TargetType = targetType;
        TargetId = targetId;
        TargetName = targetName;
        SellPrice = sellPrice;
        ResetAlcohol();
        IsLoading = true;
        Error = null;
        Lines = [];
        ManualCost = null;
        CostMode = RecipeCostMode.Recipe;
        HasSavedRecipe = false;

        var productsTask = _productApi.GetAllAsync();
        var unitsTask = _productApi.GetUnitsAsync();
        var recipeTask = _recipes.GetByTargetAsync(targetType, targetId);
        var alcoholOwnerTask = LoadAlcoholOwnerAsync(targetType, targetId);
        var categoriesTask = _productApi.GetCategoriesAsync();

        // All five requests run concurrently. Reading Result below does not block because WhenAll
        // has already completed.
        await Task.WhenAll(productsTask, unitsTask, recipeTask, alcoholOwnerTask, categoriesTask);

        var allProducts = productsTask.Result.Data ?? [];
        Units = unitsTask.Result.Data ?? [];

        if (!productsTask.Result.IsSuccess)
        {
            Error = productsTask.Result.ErrorMessage;
        }
        else if (!unitsTask.Result.IsSuccess)
        {
            Error = unitsTask.Result.ErrorMessage;
        }

        // An unknown unit in the stored recipe is not reported as a load error, so the recipe
        // still opens and the affected line is flagged by its line issue.
        if (!recipeTask.Result.IsSuccess &&
            recipeTask.Result.ErrorCode != ErrorCode.MeasurementUnitNotFound)
        {
            Error = recipeTask.Result.ErrorMessage;
        }

        if (recipeTask.Result.IsSuccess && recipeTask.Result.Data is { } recipe)
        {
            HasSavedRecipe = true;
            ManualCost = recipe.ManualCost;
            // A recipe saved with no lines but with a positive manual cost opens in manual mode
            // even when the flag is not set, so the entered cost is what is shown.
            CostMode = recipe.UseManualCost || (recipe.Lines.Count == 0 && ManualCost is > 0)
                ? RecipeCostMode.Manual
                : RecipeCostMode.Recipe;
            Lines = recipe.Lines.Select(l => new RecipeLineDraft
            {
                ProductId = l.ProductId,
                Quantity = l.Quantity,
                UnitId = l.UnitId,
                WastePercent = l.WastePercent
            }).ToList();
        }

        _keptInactiveProductIds.Clear();
        var excludedCategories = categoriesTask.Result is { IsSuccess: true, Data: { } cats }
            ? cats.Where(c => !c.AllowedInRecipes).Select(c => c.Id).ToHashSet()
            : [];

        bool IsUsable(ProductDto p) => p.IsActive && !excludedCategories.Contains(p.CategoryId);

        // Products that cannot be used are normally hidden. One that an existing line already uses
        // is kept so that line still shows its name and cost.
        foreach (var product in allProducts.Where(p => !IsUsable(p)))
        {
            if (Lines.Any(l => l.ProductId == product.Id))
            {
                _keptInactiveProductIds.Add(product.Id);
            }
        }

        Products = allProducts.Where(p => IsUsable(p) || _keptInactiveProductIds.Contains(p.Id)).ToList();
        // Taken after Products and Lines are both set, so that FollowIngredients can compare later
        // suggestions against what the ingredients asked for at open.
        _suggestionAtOpen = SuggestedAlcoholCategory;
        _openFailed = Error is not null;
        NotifyCostChanged();
        IsLoading = false;
    }

    public void AddLine()
    {
        // A new line takes the first product not yet used by another line.
        var product = FirstUnusedProduct();
        Lines = [.. Lines, new RecipeLineDraft
        {
            ProductId = product?.Id ?? Guid.Empty,
            UnitId = DefaultUnitFor(product),
            Quantity = 0
        }];
        NotifyCostChanged();
    }

    public void RemoveLine(RecipeLineDraft line)
    {
        Lines = [.. Lines.Where(l => l != line)];
        NotifyCostChanged();
    }

    public void SetLineProduct(RecipeLineDraft line, Guid productId)
    {
        line.ProductId = productId;

        // Keep the unit when the new product shares its root, otherwise default
        // to whatever the combobox would select.
        var product = Products.FirstOrDefault(p => p.Id == productId);
        var unit = Units.FirstOrDefault(u => u.Id == line.UnitId);

        if (unit is null || RootUnitOf(product) is null || unit.RootUnitId != RootUnitOf(product))
        {
            line.UnitId = DefaultUnitFor(product);
        }

        OnPropertyChanged(nameof(Lines));
        NotifyCostChanged();
    }

    // A product selected on another line is taken, but the line's own does not
    // count against it. Each product appears in a recipe once.
    public List<ProductDto> ProductsFor(RecipeLineDraft line)
    {
        var taken = Lines.Where(l => l != line && l.ProductId != Guid.Empty)
            .Select(l => l.ProductId)
            .ToHashSet();

        // A kept inactive product is offered only on the line that already holds it, so it cannot
        // be added again on another line.
        return [.. Products.Where(p => p.Id == line.ProductId
            || !taken.Contains(p.Id) && !_keptInactiveProductIds.Contains(p.Id))];
    }

    public bool CanAddLine => FirstUnusedProduct() is not null;

    public bool AreLinesVisible => CostMode == RecipeCostMode.Recipe;

    private ProductDto? FirstUnusedProduct()
    {
        return Products.FirstOrDefault(p =>
            !_keptInactiveProductIds.Contains(p.Id)
            && Lines.All(l => l.ProductId != p.Id));
    }

    public List<MeasurementUnitDto> UnitsFor(RecipeLineDraft line)
    {
        var root = RootUnitOf(Products.FirstOrDefault(p => p.Id == line.ProductId));
        if (root is null)
        {
            return [];
        }

        return [.. Units.Where(u => u.RootUnitId == root)];
    }

    public RecipeLineIssue LineIssue(RecipeLineDraft line)
    {
        if (line.ProductId == Guid.Empty)
        {
            return RecipeLineIssue.None;
        }

        // Without products or units no line can be judged. This is reported as a separate issue so
        // the line is not marked as faulty.
        if (Units.Count == 0 || Products.Count == 0)
        {
            return RecipeLineIssue.ReferenceDataMissing;
        }

        if (Products.All(p => p.Id != line.ProductId))
        {
            return RecipeLineIssue.ProductMissing;
        }

        if (UnitsFor(line).Count == 0)
        {
            return RecipeLineIssue.ProductUnitOutOfDate;
        }

        if (!IsUnitUsable(line))
        {
            return RecipeLineIssue.UnitNotUsable;
        }

        return RecipeLineIssue.None;
    }

    public bool IsLineBlocked(RecipeLineDraft line) => LineIssue(line) != RecipeLineIssue.None;

    // A line that can be fixed, as against one whose reference data has not
    // arrived.
    public bool IsLineFaulty(RecipeLineDraft line)
    {
        var issue = LineIssue(line);
        return issue != RecipeLineIssue.None && issue != RecipeLineIssue.ReferenceDataMissing;
    }

    // A line hidden while the cost is entered by hand still blocks saving,
    // so its issue is still shown as a warning.
    public RecipeLineIssue HiddenLineIssue => AreLinesVisible
        ? RecipeLineIssue.None
        : Lines.Select(LineIssue).FirstOrDefault(i => i != RecipeLineIssue.None);

    public bool HasHiddenUnusableLine => HiddenLineIssue != RecipeLineIssue.None;

    private Guid? RootUnitOf(ProductDto? product) => product?.RootUnitId;

    public string ProductName(Guid productId)
        => Products.FirstOrDefault(p => p.Id == productId)?.Name ?? string.Empty;

    public string UnitAbbreviation(Guid unitId)
        => Units.FirstOrDefault(u => u.Id == unitId)?.Abbreviation ?? string.Empty;

    public bool IsUnitUsable(RecipeLineDraft line) => UnitsFor(line).Any(u => u.Id == line.UnitId);

    // The product's own stock unit when it can be recorded in one,
    // otherwise the first unit of the family.
    private Guid DefaultUnitFor(ProductDto? product)
    {
        if (product is null)
        {
            return Guid.Empty;
        }

        var units = Units.Where(u => u.RootUnitId == product.RootUnitId).ToList();
        if (!units.Any(u => u.Id == product.StockUnitId))
        {
            return units.FirstOrDefault()?.Id ?? Guid.Empty;
        }

        return product.StockUnitId;
    }

    // Null when either side is missing or when the unit does not measure
    // a product of its stock unit's kind.
    public decimal? LineCost(RecipeLineDraft line)
    {
        var product = Products.FirstOrDefault(p => p.Id == line.ProductId);

        // A product with no cost recorded cannot price the line.
        if (product?.UnitCost is not { } cost)
        {
            return null;
        }

        if (!IsUnitUsable(line))
        {
            return null;
        }

        var units = Units.FirstOrDefault(u => u.Id == line.UnitId)?.FactorToRoot;
        var stock = product.StockUnitFactorToRoot;

        // A missing unit factor or a zero stock factor would give a wrong price or a division by
        // zero, so the line is left without a cost.
        if (units is null || stock <= 0m)
        {
            return null;
        }

        // The stock unit cost is spread over the stock unit's size in root units. For example, a
        // cost of 20 per 1000 ml bottle with 50 ml used at an effective quantity of 50 gives 50 ×
        // 1 × (20 / 1000) = 1.00.
        return line.EffectiveQuantity * units.Value * (cost / stock);
    }

    public bool IsLineCostEstimated(RecipeLineDraft line)
    {
        var product = Products.FirstOrDefault(p => p.Id == line.ProductId);
        return product?.IsCostEstimated ?? false;
    }

    // Distinct product names whose cost cannot be resolved. Used to tell
    // the user why the plate has no cost instead of silently dropping lines.
    public List<string> UncostedProductNames => [.. Lines
        .Where(l => l.ProductId != Guid.Empty && !IsLineBlocked(l) && LineCost(l) is null)
        .Select(l => ProductName(l.ProductId))
        .Where(n => !string.IsNullOrWhiteSpace(n))
        .Distinct()];

    public bool HasUncostedLines => Lines.Count > 0 && UncostedProductNames.Count > 0;
    public bool HasLines => Lines.Count > 0;

    // Null when there are no lines at all, so the screen distinguishes
    // "not costed yet" from a real zero.
    public decimal? CalculatedCost => Lines.Count > 0 && Lines.All(l => LineCost(l) is not null)
        ? Lines.Sum(l => LineCost(l)!.Value)
        : null;

	// The plate cost the screen displays, whichever source the mode selects.
	// Null only when the source that is in effect cannot produce one yet.
	public decimal? PlateCost => CostMode == RecipeCostMode.Manual
		? FallbackCost ?? CalculatedCost
		: CalculatedCost ?? FallbackCost;

	public PlateCostSource CostSource => CostMode == RecipeCostMode.Manual
		? FallbackCost is not null ? PlateCostSource.Manual
		  : CalculatedCost is not null ? PlateCostSource.Calculated
		  : PlateCostSource.None
		: CalculatedCost is not null ? PlateCostSource.Calculated
		  : FallbackCost is not null ? PlateCostSource.Manual
		  : PlateCostSource.None;

    /// <summary>
    /// A zero or negative manual cost counts as no manual cost.
    /// </summary>
    private decimal? FallbackCost => ManualCost is > 0m ? ManualCost : null;

    public bool IsCostEstimated
        => CostSource == PlateCostSource.Calculated && Lines.Any(IsLineCostEstimated);

    // Shown only while the cost is entered by hand.
    public bool IsManualCostVisible => CostMode == RecipeCostMode.Manual;

    /// <summary>
    /// Null when the selling price is missing or zero, which also prevents division by zero. For
    /// example, a cost of 3 against a price of 12 gives 25.
    /// </summary>
    public decimal? FoodCostPercent
        => PlateCost is { } cost && SellPrice is > 0m
            ? cost / SellPrice.Value * 100m
            : null;

    public bool IsOverTarget
        => FoodCostPercent is { } percent && TargetFoodCostPercent is { } target && percent > target;

    private void NotifyCostChanged()
    {
        OnPropertyChanged(nameof(CalculatedCost));
        OnPropertyChanged(nameof(PlateCost));
        OnPropertyChanged(nameof(CostSource));
        OnPropertyChanged(nameof(IsCostEstimated));
        OnPropertyChanged(nameof(HasUncostedLines));
        OnPropertyChanged(nameof(HasLines));
        OnPropertyChanged(nameof(UncostedProductNames));
        NotifyAlcoholChanged();
        OnPropertyChanged(nameof(FoodCostPercent));
        OnPropertyChanged(nameof(IsOverTarget));
        OnPropertyChanged(nameof(IsEmpty));
        OnPropertyChanged(nameof(CanAddLine));
        OnPropertyChanged(nameof(AreLinesVisible));
        OnPropertyChanged(nameof(IsManualCostVisible));
        OnPropertyChanged(nameof(CanSave));
        OnPropertyChanged(nameof(HasHiddenUnusableLine));
        OnPropertyChanged(nameof(HiddenLineIssue));
    }

    // Lines are mutated in place by the quantity and unit bindings, so the
    // screen needs an explicit nudge to recalculate.
    public void LineChanged() => NotifyCostChanged();
    public static IReadOnlyList<AlcoholCategory> AlcoholCategories => AlcoholCategoryEditor.Categories;
    public bool CanManage => _profile.HasPermission(Permission.ManageProducts);
    public bool CanEditAlcohol => CanManage && _profile.HasPermission(Permission.ManageCatalogItems);
    public bool IsAlcoholForWholeItem => TargetType == RecipeTargetType.OfferItemVariant;
    /// <summary>Shown once alcohol categories are on and the recipe's owner has loaded.</summary>
    public bool IsAlcoholVisible => _modules.IsAlcoholCategoriesEnabled && _alcoholOwnerId is not null;
    /// <summary>The note that an alcoholic category makes the item age-restricted.</summary>
    public bool IsAgeNoteVisible => IsAlcoholVisible && AlcoholCategory is { } category
        && category != DraneTro.Contracts.Common.AlcoholCategory.NonAlcoholic;
    public decimal? TargetFoodCostPercent => _modules.TargetFoodCostPercent;
    /// <summary>
    /// A recipe with no lines and no positive manual cost counts as empty. Saving it removes the
    /// stored recipe, or does nothing if none exists.
    /// </summary>
    public bool IsEmpty => Lines.Count == 0 && ManualCost is not > 0m;

    public bool CanSave
        => CanManage
           && !IsSaving
           && !_openFailed
           && Lines.All(l => l.IsValid && LineIssue(l) == RecipeLineIssue.None);

    // The category the ingredients ask for, used to suggest rather than to
    // decide. Null when no line has a product with one.
    public AlcoholCategory? SuggestedAlcoholCategory
        => Lines.Select(l => Products.FirstOrDefault(p => p.Id == l.ProductId)?.AlcoholCategory)
            .Where(c => c is not null).Max();

    // The strength worked out from the lines that have a quantity.
    public RecipeStrength? AlcoholStrength
    {
        get
        {
            if (!IsAlcoholVisible)
            {
                return null;
            }

            var ingredients = Lines
                .Where(l => l.Quantity > 0m)
                .Select(l => (l.ProductId, l.UnitId, l.Quantity));
            return RecipeAlcohol.Strength(ingredients, _productsById, _mlPerUnit);
        }
    }

    public IReadOnlyList<string> AlcoholSuggestionSources
    {
        get
        {
            if (SuggestedAlcoholCategory is not { } suggested)
            {
                return [];
            }
            return Lines
                .Select(l => Products.FirstOrDefault(p => p.Id == l.ProductId))
                .Where(p => p?.AlcoholCategory == suggested)
                .Select(p => p!.Name)
                .Distinct()
                .ToList();
        }
    }

    // Whether the stored category follows the ingredients rather than a choice
    // made by hand. Flips back to a manual choice the instant someone picks one.
    public bool IsAlcoholFromIngredients
        => IsAlcoholVisible
           && !_alcoholChosenByHand
           && AlcoholCategory is not null
           && (_savedAlcoholCategory is null || _alcoholRaisedByIngredients);

    // The automatic value when it is allowed to stay there. Null means there is
    // nothing to adopt: the category is already the strictest that holds.
    public AlcoholCategory? AlcoholSuggestionToApply
    {
        get
        {
            if (!IsAlcoholVisible || IsAlcoholFromIngredients)
            {
                return null;
            }
            if (RecipeAlcohol.Disagreement(AlcoholCategory, SuggestedAlcoholCategory) is not { } suggested)
            {
                return null;
            }
            // Only offer what the server will accept. A modifier may go lower;
            // an item sold in variants may not.
            if (AlcoholCategory is { } chosen && suggested < chosen
                && (IsAlcoholForWholeItem || _alcoholOwnerHasVariants))
            {
                return null;
            }
            return suggested;
        }
    }

    public bool IsAlcoholChanged
        => IsAlcoholVisible && CanEditAlcohol && AlcoholCategory != _savedAlcoholCategory;

    public void ChooseAlcoholCategory(AlcoholCategory? category)
    {
        // A viewer is shown the value but cannot change it.
        if (!CanEditAlcohol)
        {
            return;
        }

        _alcoholChosenByHand = true;
        AlcoholCategory = category;
    }

    public void ApplySuggestedAlcoholCategory()
    {
        if (AlcoholSuggestionToApply is { } suggested)
        {
            ChooseAlcoholCategory(suggested);
        }
    }

    private void ResetAlcohol()
    {
        _alcoholOwnerId = null;
        _alcoholOwnerIsModifier = false;
        _alcoholOwnerHasVariants = false;
        _savedAlcoholCategory = null;
        _alcoholChosenByHand = false;
        _suggestionAtOpen = null;
        _alcoholRaisedByIngredients = false;
        AlcoholOwnerName = null;
        AlcoholCategory = null;
        AlcoholError = null;
    }

    private async Task LoadAlcoholOwnerAsync(RecipeTargetType targetType, Guid targetId)
    {
        // With alcohol categories turned off, no owner is loaded and the category is never saved.
        if (!_modules.IsAlcoholCategoriesEnabled)
        {
            return;
        }

        switch (targetType)
        {
            case RecipeTargetType.Modifier:
                // If the owner cannot be loaded, the alcohol owner stays unset and no category is
                // sent when saving.
                var modifier = await _modifiers.GetByIdAsync(targetId);
                if (modifier.IsSuccess && modifier.Data is { } element)
                {
                    SetAlcoholOwner(element.Id, element.Name, true, false, element.AlcoholCategory);
                }
                break;
            case RecipeTargetType.OfferItem:
                var variant = await _items.GetByIdAsync(targetId);
                if (variant.IsSuccess && variant.Data is { } offerItem)
                {
                    SetAlcoholOwner(offerItem.Id, offerItem.Name, false,
                        offerItem.Variants.Count > 0, offerItem.AlcoholCategory);
                }
                break;
            case RecipeTargetType.OfferItemVariant:
                // A variant does not identify its owning item, so all items, including inactive
                // ones, are searched for the variant. The item then owns the category for all of
                // its variants.
                var all = await _items.GetAllAsync(includeInactive: true);
                var owner = all.IsSuccess
                    ? all.Data?.FirstOrDefault(x =>
                        x.Variants.Any(v => v.Id == targetId))
                    : null;
                if (owner is not null)
                {
                    SetAlcoholOwner(owner.Id, owner.Name, false, true, owner.AlcoholCategory);
                }
                break;
        }
    }

    private void SetAlcoholOwner(Guid id, string name, bool isModifier, bool hasVariants, AlcoholCategory? category)
    {
        _alcoholOwnerId = id;
        _alcoholOwnerIsModifier = isModifier;
        _alcoholOwnerHasVariants = hasVariants;
        _savedAlcoholCategory = category;
        AlcoholOwnerName = name;
        AlcoholCategory = category;
    }

    // When nobody has chosen a level by hand, the stored category moves with
    // the ingredients: up when a new one calls for a stricter card, back when
    // that ingredient is removed. It never goes lower than what is saved.
    private void FollowIngredients()
    {
        if (!IsAlcoholVisible || !CanEditAlcohol || _alcoholChosenByHand)
        {
            return;
        }

        var suggested = SuggestedAlcoholCategory;
        // With nothing saved, the category simply mirrors the suggestion, including going back to
        // null when no ingredient has a category.
        if (_savedAlcoholCategory is not { } saved)
        {
            _alcoholRaisedByIngredients = false;
            AlcoholCategory = suggested;
            return;
        }

        // A saved category is only raised, never lowered, and only when the ingredients now ask
        // for more than they did when the editor opened. If the saved value was already below what
        // the ingredients asked for at open, that gap stays as it was saved.
        _alcoholRaisedByIngredients = suggested is { } asked
            && asked > saved
            && (_suggestionAtOpen is null || asked > _suggestionAtOpen.Value);
        // When the raise no longer holds, for example after the ingredient that caused it is
        // removed, the category goes back to the saved value rather than down to the suggestion.
        AlcoholCategory = _alcoholRaisedByIngredients ? suggested : _savedAlcoholCategory;
    }

    private void NotifyAlcoholChanged()
    {
        FollowIngredients();
        OnPropertyChanged(nameof(IsAlcoholVisible));
        OnPropertyChanged(nameof(SuggestedAlcoholCategory));
        OnPropertyChanged(nameof(AlcoholSuggestionSources));
        OnPropertyChanged(nameof(AlcoholStrength));
        OnPropertyChanged(nameof(IsAlcoholFromIngredients));
        OnPropertyChanged(nameof(AlcoholSuggestionToApply));
        OnPropertyChanged(nameof(IsAgeNoteVisible));
        OnPropertyChanged(nameof(IsAlcoholChanged));
    }

    private async Task<bool> SaveAlcoholCategoryAsync()
    {
        // The editor still holds whatever was last touched. Hiding the control is
        // not enough: a value chosen before permission lapsed would otherwise be
        // sent.
        if (!IsAlcoholChanged || _alcoholOwnerId is not { } ownerId)
        {
            return true;
        }

        IsSaving = true;
        // IsSaving is set for this request as well, so CanSave stays false while the category is
        // being sent.
        var (success, message) = _alcoholOwnerIsModifier
            ? Outcome(await _modifiers.SetAlcoholCategoryAsync(ownerId, AlcoholCategory))
            : Outcome(await _items.SetAlcoholCategoryAsync(ownerId, AlcoholCategory));
        IsSaving = false;

        if (!success)
        {
            AlcoholError = message;
            return false;
        }
        // After a successful save, the saved value becomes the new baseline and the suggestion at
        // this moment becomes the new reference point for raises.
        _savedAlcoholCategory = AlcoholCategory;
        _alcoholChosenByHand = false;
        _alcoholRaisedByIngredients = false;
        _suggestionAtOpen = SuggestedAlcoholCategory;
        NotifyAlcoholChanged();
        return true;
    }

    private static (bool Success, string? Message) Outcome<T>(ApiResult<T> result)
        => (result.IsSuccess, result.ErrorMessage);

    public async Task<bool> SaveAsync()
    {
        if (!CanSave)
        {
            return false;
        }
        AlcoholError = null;

        // The recipe is saved first. The category is sent only when the recipe save succeeds, so a
        // failed recipe save leaves the category unsent.
        var recipe = await SaveRecipeAsync();
        if (!recipe)
        {
            return false;
        }
        return await SaveAlcoholCategoryAsync();
    }

    private async Task<bool> SaveRecipeAsync()
    {
        if (IsEmpty)
        {
            // An empty editor deletes the stored recipe instead of sending an empty upsert.
            return HasSavedRecipe ? await RemoveAsync() : true;
        }

        IsSaving = true;
        Error = null;
        ApiResult<RecipeDto> result = await _recipes.UpsertAsync(new UpsertRecipeRequest(
            TargetType,
            TargetId,
            [..Lines.Select(l => new RecipeLineRequest(
                l.ProductId,
                l.Quantity,
                l.UnitId,
                l.WastePercent is { } w && w > 0m ? l.WastePercent : null))],
            true,
            ManualCost is > 0m ? ManualCost : null,
            CostMode == RecipeCostMode.Manual));
        IsSaving = false;

        if (result.IsSuccess)
        {
            HasSavedRecipe = true;
            return true;
        }

        Error = result.ErrorMessage;
        return false;
    }

    public async Task<bool> RemoveAsync()
    {
        if (!CanManage || !HasSavedRecipe)
        {
            return false;
        }

        IsSaving = true;
        Error = null;

        ApiResult<bool> result = await _recipes.DeleteAsync(TargetType, TargetId);

        IsSaving = false;

        if (result.IsSuccess)
        {
            // Clearing the lines after a delete makes the editor match the now-empty server state.
            // The cost mode is left as it was.
            HasSavedRecipe = false;
            Lines = [];
            ManualCost = null;
            NotifyCostChanged();
            return true;
        }

        Error = result.ErrorMessage;
        return false;
    }

    partial void OnSellPriceChanged(decimal? value) => NotifyCostChanged();

    partial void OnProductsChanged(List<ProductDto> value)
    {
        // Duplicate product ids keep their first entry rather than throwing an error.
        _productsById = value.GroupBy(p => p.Id).ToDictionary(g => g.Key, g => g.First());
        OnPropertyChanged(nameof(AlcoholStrength));
    }

    partial void OnUnitsChanged(List<MeasurementUnitDto> value)
    {
        _mlPerUnit = RecipeAlcohol.MillilitresPerUnit(value);
        OnPropertyChanged(nameof(AlcoholStrength));
    }

    partial void OnManualCostChanged(decimal? value) => NotifyCostChanged();

    partial void OnCostModeChanged(RecipeCostMode value) => NotifyCostChanged();

    partial void OnAlcoholCategoryChanged(AlcoholCategory? value)
    {
        OnPropertyChanged(nameof(IsAgeNoteVisible));
        OnPropertyChanged(nameof(IsAlcoholFromIngredients));
        OnPropertyChanged(nameof(AlcoholSuggestionToApply));
        OnPropertyChanged(nameof(IsAlcoholChanged));
    }
}
