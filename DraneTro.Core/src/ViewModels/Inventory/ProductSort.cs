namespace DraneTro.Core.ViewModels.Inventory;

/// <summary>The column the product list is sorted by; Name is the default.</summary>
public enum ProductSort
{
    Name,
    Sku,
    Unit,
    MinStock,
    Supplier,
    Status,
    Category,
}
