using DraneTro.Contracts.Catalog;
using DraneTro.Core.ViewModels.OrderEntry;

namespace DraneTro.Mobile.Views.Shell.OrderEntry;

// Picks a tag chip's pill by its kind: allergens come as AllergenDto items, the other kinds
// as CatalogItemChip wrappers.
public sealed class CatalogItemTagTemplateSelector : DataTemplateSelector
{
    public DataTemplate? Allergen { get; set; }
    public DataTemplate? Variants { get; set; }
    public DataTemplate? Modifiers { get; set; }

    /// <summary>
    /// Order matters only for chips: the Kind pattern picks Variants or Modifiers, and any other
    /// kind, a null item or an unset property throws.
    /// </summary>
    protected override DataTemplate OnSelectTemplate(object item, BindableObject container) =>
        item switch
        {
            AllergenDto => Allergen,
            CatalogItemChip { Kind: CatalogItemChipKind.Variants } => Variants,
            CatalogItemChip { Kind: CatalogItemChipKind.Modifiers } => Modifiers,
            _ => null,
        } ?? throw new InvalidOperationException($"No template for tag {item}.");
}
