namespace DraneTro.Core.ViewModels.Inventory;

/// <summary>The column the supplier list is sorted by; Name is the default.</summary>
public enum SupplierSort
{
    Name,
    Contact,
    Phone,
    Email,
    Status,
}
