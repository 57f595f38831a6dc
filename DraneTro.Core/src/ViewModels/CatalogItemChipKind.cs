namespace DraneTro.Core.ViewModels.OrderEntry;

/// <summary>What a chip on a catalog item's card counts.</summary>
public enum CatalogItemChipKind
{
    Variants,
    Modifiers,
}
