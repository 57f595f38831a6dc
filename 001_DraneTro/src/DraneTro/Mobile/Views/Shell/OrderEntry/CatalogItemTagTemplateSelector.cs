namespace DraneTro.Mobile.Views.Shell.OrderEntry;

using Microsoft.Maui.Controls;

/// <summary>
/// Selects the correct DataTemplate for a menu item tag row based on Type.
/// Wire up in XAML via ItemTemplate="{StaticResource ...selector}" or
/// directly on the CollectionView's ItemTemplateSelector property.
///
/// Register in the OrderEntryView XAML resources as:
///
///     &lt;local:CatalogItemTagTemplateSelector x:Key="TagSelector"
///         Allergen="{StaticResource ItemTagAllergen}"
///         Variants="{StaticResource ItemTagVariants}"
///         Modifiers="{StaticResource ItemTagModifiers}"/&gt;
///
/// And on the CollectionView content area:
///
///     &lt;CollectionView ItemTemplateSelector="{StaticResource TagSelector}" ...&gt;
/// </summary>
public class CatalogItemTagTemplateSelector : DataTemplateSelector
{
    public DataTemplate? Allergen { get; set; }
    public DataTemplate? Variants { get; set; }
    public DataTemplate? Modifiers { get; set; }

    /// <summary>
    /// Any item that is not a CatalogMenuItemTagDto, or whose Type matches none of the three cases,
    /// gets a null template.
    /// </summary>
    protected override DataTemplate? OnSelectTemplate(object item, BindableObject container)
    {
        if (item is CatalogMenuItemTagDto tag)
        {
            // Returns null for a known Type whose template property was never set.
            return tag.Type switch
            {
                CatalogMenuItemTagTypes.Allergen => Allergen,
                CatalogMenuItemTagTypes.Variants => Variants,
                CatalogMenuItemTagTypes.Modifiers => Modifiers,
                _ => null
            };
        }
        return null;
    }
}
