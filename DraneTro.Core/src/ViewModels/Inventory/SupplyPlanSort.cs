namespace DraneTro.Core.ViewModels.Inventory;

/// <summary>The column the supply plan list is sorted by; CreatedAt is the default.</summary>
public enum SupplyPlanSort
{
    CreatedAt,
    Name,
    Period,
    Items,
}
