namespace DraneTro.Core.ViewModels.Inventory;

/// <summary>The two lists of the food cost screen.</summary>
public enum FoodCostSection
{
    Dishes,
    Modifiers,
}
