namespace DraneTro.Core.ViewModels.Inventory;

/// <summary>Where a dish's plate cost comes from: its recipe lines or a price typed in.</summary>
public enum RecipeCostMode
{
    Recipe,
    Manual,
}
