namespace DraneTro.Core.ViewModels.OrderEntry;

/// <summary>What a card of the catalog's section grid opens.</summary>
public enum SectionKind
{
    Category,
    Subcategory,
    Back,
}
