namespace DraneTro.Core.ViewModels.OrderEntry;

/// <summary>How the order-entry menu shows its items.</summary>
public enum MenuViewMode
{
    Cards,
    List,
}
