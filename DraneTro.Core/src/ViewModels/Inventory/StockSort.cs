namespace DraneTro.Core.ViewModels.Inventory;

/// <summary>The column the stock list is sorted by; Product (its name) is the default.</summary>
public enum StockSort
{
    Product,
    OnHand,
    Value,
    Lots,
    EarliestExpiry,
}
