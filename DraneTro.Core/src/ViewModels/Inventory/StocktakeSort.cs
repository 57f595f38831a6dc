namespace DraneTro.Core.ViewModels.Inventory;

/// <summary>The column the stocktake lines are sorted by; Product (its name) is the default.</summary>
public enum StocktakeSort
{
    Product,
    Expected,
    Counted,
    Difference,
}
