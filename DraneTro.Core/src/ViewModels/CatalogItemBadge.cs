namespace DraneTro.Core.ViewModels.OrderEntry;

/// <summary>A badge on a catalog item's card.</summary>
public enum CatalogItemBadge
{
    Spicy1,
    Spicy2,
    Spicy3,
    Vegan,
    Favorite,
    AgeRestricted,
    OutOfStock,
}
