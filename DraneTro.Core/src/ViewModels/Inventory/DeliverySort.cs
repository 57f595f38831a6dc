namespace DraneTro.Core.ViewModels.Inventory;

/// <summary>The column the delivery list is sorted by; Received (the date received) is the default.</summary>
public enum DeliverySort
{
    Received,
    Supplier,
    Document,
    Lines,
    Value,
    Remaining,
}
