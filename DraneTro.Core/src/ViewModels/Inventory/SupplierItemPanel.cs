namespace DraneTro.Core.ViewModels.Inventory;

/// <summary>The panel shown on the supplier items screen.</summary>
public enum SupplierItemPanel
{
    List,
    Edit,
    Move,
    Split,
    Delete,
}
