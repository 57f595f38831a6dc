using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Api.Core;
using DraneTro.Api.Services;
using DraneTro.Contracts.Inventory;
using DraneTro.Core.Services.Modules;

namespace DraneTro.Core.ViewModels.Inventory;

/// <summary>
/// Shows an owner the <i>known</i> plate cost of the thing being sold plus the food-cost
/// percentage against the <c>TargetFoodCostPercent</c> module setting. It is an embedded
/// view model: no <c>INavigationService</c>.
/// </summary>
public partial class FoodCostHintViewModel : ObservableObject
{
    private readonly RecipeService _recipes;
    private readonly ModuleService _modules;

    public FoodCostHintViewModel(RecipeService recipes, ModuleService modules)
    {
        _recipes = recipes;
        _modules = modules;
    }

    [ObservableProperty]
    public partial bool IsLoading { get; set; }

    [ObservableProperty]
    public partial decimal? PlateCost { get; set; }

    /// <summary>Where the costing engine found the recipe (own / inherited). None = no recipe.</summary>
    [ObservableProperty]
    public partial PlateCostSource CostSource { get; set; }

    /// <summary>The engine resolved this target but assumed an uncosted yield somewhere —
    /// <c>PlateCost</c> is then a lower bound.</summary>
    [ObservableProperty]
    public partial bool IsCostEstimated { get; set; }

    /// <summary>The owner's target food-cost ceiling, or null when the module is unset.</summary>
    public decimal? TargetFoodCostPercent => _modules.TargetFoodCostPercent;

    /// <summary>
    /// Loads the cost hint for a target straight off its recipe. Stays empty when the
    /// inventory module is off or no recipe comes back — a target with no recipe is not an error.
    /// <para>
    /// Uses <see cref="RecipeService.GetByTargetAsync"/>: the recipe payload carries
    /// <see cref="RecipeDto.CostSource"/> / <see cref="RecipeDto.IsCostEstimated"/>,
    /// which the inherited/estimated labels need.
    /// </para>
    /// </summary>
    public async Task LoadAsync(RecipeTargetType targetType, Guid targetId)
    {
        // Clearing runs before the early return, so turning the module off or passing an empty id
        // still wipes the previous item's cost.
        Clear();
        if (!_modules.IsInventoryEnabled || targetId == Guid.Empty)
        {
            return;
        }

        // Only this single-target load sets IsLoading. The per-row loads never touch it.
        IsLoading = true;
        var result = await _recipes.GetByTargetAsync(targetType, targetId);
        // A failed call, or a success with no data, leaves the fields as Clear set them, so the
        // hint stays empty rather than erroring.
        if (result.IsSuccess && result.Data is { } recipe)
        {
            PlateCost = recipe.PlateCost;
            CostSource = recipe.CostSource;
            IsCostEstimated = recipe.IsCostEstimated;
        }
        IsLoading = false;
        // Raised after the fields are set, so bindings read the loaded values rather than the
        // cleared ones.
        OnPropertyChanged("HasCost");
    }

    /// <summary>
    /// Clears the hint so a cost from a previous recipe does not linger on the screen.
    /// </summary>
    public void Clear()
    {
        PlateCost = null;
        CostSource = PlateCostSource.None;
        IsCostEstimated = false;
        OnPropertyChanged("HasCost");
    }

    /// <summary>
    /// Plate cost ÷ sell price, as a percentage.
    /// Null while either side is unknown: a null plate cost means no recipe; a
    /// null or non-positive sell price means there is no price to compare against.
    /// </summary>
    public decimal? FoodCostPercentFor(decimal? sellPrice)
    {
        // The pattern "not > 0m" rejects null, zero and negative prices together, which also rules
        // out dividing by zero.
        if (PlateCost is not { } plateCost || sellPrice is not > 0m)
        {
            return null;
        }
        // For example, a plate cost of 3.20 at a price of 10.00 gives 32. Nothing caps the result,
        // so a cost above the price gives more than 100.
        return plateCost / sellPrice.Value * 100m;
    }

    /// <summary>Strict <c>&gt;</c> — never padded, never clamped to 100.</summary>
    public bool IsOverTargetFor(decimal? sellPrice)
    {
        // With no target set, this is always false, whatever the percentage.
        return FoodCostPercentFor(sellPrice) is { } percent
               && TargetFoodCostPercent is { } target
               && percent > target;
    }

    // --- Per-row costs for multi-row screens ---------------------------------
    // Each row carries its own plate cost; LoadManyAsync fills them.
    /// <summary>
    /// One row's recipe state in a multi-row screen: <c>PlateCost</c> null = no cost, the rest
    /// are the costing engine's resolution for that row.
    /// </summary>
    private readonly record struct RowCost(decimal? PlateCost, PlateCostSource Source, bool IsEstimated);

    /// <summary>
    /// Keyed by target id, so a row holds at most one entry. A row with no entry reads as "no
    /// recipe" everywhere.
    /// </summary>
    private readonly Dictionary<Guid, RowCost> _rowCosts = new();

    /// <summary>
    /// Loads the hint for every row. One failed row degrades to "no
    /// hint" for that row and does not fail the load.
    /// </summary>
    public async Task LoadManyAsync(RecipeTargetType targetType, IReadOnlyCollection<Guid> targetIds)
    {
        ClearMany();
        // ClearMany runs first, so an empty id list still leaves no stale rows behind.
        if (!_modules.IsInventoryEnabled || targetIds.Count == 0)
        {
            return;
        }

        // Empty ids are dropped and duplicates are fetched once. All fetches run at the same time,
        // and the dictionary is filled only after every one has finished.
        var results = await Task.WhenAll(
            targetIds.Where(id => id != Guid.Empty).Distinct()
                .Select(async id => (id, result: await _recipes.GetByTargetAsync(targetType, id))));
        foreach (var (id, result) in results)
        {
            // A failed or empty result adds no entry, so HasRecipeFor stays false for that row
            // while the other rows still load.
            if (result.IsSuccess && result.Data is { } recipe)
            {
                _rowCosts[id] = new RowCost(recipe.PlateCost, recipe.CostSource, recipe.IsCostEstimated);
            }
        }
        OnPropertyChanged(nameof(HasRowCosts));
    }

    /// <summary>
    /// Loads a single target's recipe state into the per-row storage (<c>_rowCosts</c>) WITHOUT
    /// touching the single-target header state (<c>PlateCost</c> / <c>CostSource</c> /
    /// <c>IsCostEstimated</c>) or <c>IsLoading</c>.
    /// No recipe leaves the target absent → HasRecipeFor false. Any failure is
    /// treated as "no recipe" too: this is a read-only indicator, never blocking. Pairs with
    /// <see cref="ClearMany"/>.
    /// </summary>
    public async Task LoadParentAsync(RecipeTargetType targetType, Guid targetId)
    {
        if (!_modules.IsInventoryEnabled || targetId == Guid.Empty)
        {
            return;
        }
        // Unlike LoadManyAsync, this does not clear first. It adds or replaces only this id's
        // entry and keeps the other rows.
        var result = await _recipes.GetByTargetAsync(targetType, targetId);
        if (result.IsSuccess && result.Data is { } recipe)
        {
            _rowCosts[targetId] = new RowCost(recipe.PlateCost, recipe.CostSource, recipe.IsCostEstimated);
            // Raised only when an entry was written. A miss leaves the per-row state unchanged.
            OnPropertyChanged(nameof(HasRowCosts));
        }
    }

    /// <summary>Clears per-row hints.</summary>
    public void ClearMany()
    {
        _rowCosts.Clear();
        OnPropertyChanged(nameof(HasRowCosts));
    }

    /// <summary>True once at least one row's recipe loaded.</summary>
    public bool HasRowCosts => _rowCosts.Values.Any(rc => rc.PlateCost is not null);

    /// <summary>Does this row have a recipe?</summary>
    public bool HasRecipeFor(Guid targetId) => _rowCosts.ContainsKey(targetId);

    /// <summary>A row's known plate cost, or null when it has no recipe.</summary>
    public decimal? PlateCostFor(Guid targetId)
        => _rowCosts.TryGetValue(targetId, out var rc) ? rc.PlateCost : null;

    /// <summary>
    /// Where this row's cost came from; None when it has no recipe.
    /// </summary>
    public PlateCostSource CostSourceFor(Guid targetId)
        => _rowCosts.TryGetValue(targetId, out var rc) ? rc.Source : PlateCostSource.None;

    /// <summary>A row's recipe resolved to a partial cost under an assumed-yield fallback.</summary>
    public bool IsCostEstimatedFor(Guid targetId)
        => _rowCosts.TryGetValue(targetId, out var rc) && rc.IsEstimated;

    /// <summary>Plate cost ÷ sell price for a row, null while the row's cost or its sell price is unknown.</summary>
    public decimal? FoodCostPercentFor(Guid targetId, decimal? sellPrice)
    {
        // Uses the row's cost, not the single-target PlateCost, so the header and the rows never
        // mix.
        if (PlateCostFor(targetId) is not { } plateCost || sellPrice is not > 0m)
        {
            return null;
        }
        return plateCost / sellPrice.Value * 100m;
    }

    /// <summary>Strict <c>&gt;</c> against the owner's target.</summary>
    public bool IsOverTargetFor(Guid targetId, decimal? sellPrice)
    {
        // Same rule as the single-target check: with no target set, this is never over.
        return FoodCostPercentFor(targetId, sellPrice) is { } percent
               && TargetFoodCostPercent is { } target
               && percent > target;
    }
}
