namespace DraneTro.Core.ViewModels.Inventory;

/// <summary>The column the food cost rows are sorted by; FoodCostPercent is the default.</summary>
public enum FoodCostSort
{
    FoodCostPercent,
    Name,
    Price,
    PlateCost,
    Margin,
    MarginPercent,
}
