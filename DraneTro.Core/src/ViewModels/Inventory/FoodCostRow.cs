using DraneTro.Contracts.Inventory;

namespace DraneTro.Core.ViewModels.Inventory;

/// <summary>
/// Custo vs. preço de um produto ou receita, com food cost e margem (Visão Geral do food cost).
/// </summary>
public record FoodCostRow(
    RecipeTargetType TargetType,
    Guid TargetId,
    string Name,
    decimal? Price,
    decimal? PlateCost,
    PlateCostSource CostSource,
    bool IsCostEstimated,
    decimal? TargetFoodCostPercent,
    bool HasOwnRecipe)
{
    /// <summary>
    /// Null when the cost is unknown or the price is zero or missing, so a free item never divides
    /// by zero. Cost 12 at price 40 gives 30.
    /// </summary>
    public decimal? FoodCostPercent => PlateCost.HasValue && Price is > 0
        ? PlateCost.Value / Price.Value * 100m
        : null;

    /// <summary>
    /// May go negative when cost exceeds price. Cost 12 at price 40 gives 28.
    /// </summary>
    public decimal? Margin => PlateCost.HasValue && Price.HasValue
        ? Price.Value - PlateCost.Value
        : null;

    public decimal? MarginPercent => Margin.HasValue && Price is > 0
        ? Margin.Value / Price.Value * 100m
        : null;

    /// <summary>
    /// False whenever either percentage is null, so items without a cost or a target never raise
    /// the alert.
    /// </summary>
    public bool HasCost => PlateCost.HasValue;

    public bool IsOverTarget => FoodCostPercent is { } pct && TargetFoodCostPercent is { } target && pct > target;
}
