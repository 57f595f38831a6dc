/*
 * Maps each catalog item badge value to the data template set for that badge kind, so each badge
 * renders with its own look.
 */
using DraneTro.Core.ViewModels.OrderEntry;

namespace DraneTro.Mobile.Views.Shell.OrderEntry;

public sealed class CatalogItemBadgeTemplateSelector : DataTemplateSelector
{
    /// <summary>
    /// Templates are set per badge kind; one left null makes selecting that badge throw.
    /// </summary>
    public DataTemplate? Spicy1 { get; set; }
    public DataTemplate? Spicy2 { get; set; }
    public DataTemplate? Spicy3 { get; set; }
    public DataTemplate? Vegan { get; set; }
    public DataTemplate? Favorite { get; set; }
    public DataTemplate? AgeRestricted { get; set; }
    public DataTemplate? OutOfStock { get; set; }

    protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
    {
        // A non-badge item, or a badge value outside the listed cases, yields null.
        var chosen = item is CatalogItemBadge badge
            ? badge switch
            {
                CatalogItemBadge.Spicy1 => Spicy1,
                CatalogItemBadge.Spicy2 => Spicy2,
                CatalogItemBadge.Spicy3 => Spicy3,
                CatalogItemBadge.Vegan => Vegan,
                CatalogItemBadge.Favorite => Favorite,
                CatalogItemBadge.AgeRestricted => AgeRestricted,
                CatalogItemBadge.OutOfStock => OutOfStock,
                _ => null,
            }
            : null;
        // Any null choice throws instead of returning no template, naming the item in the message.
        return chosen ?? throw new InvalidOperationException($"No template for badge {item}.");
    }
}
