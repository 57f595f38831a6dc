namespace DraneTro.Mobile.Views.Shell.OrderEntry;

using Microsoft.Maui.Controls;
using DraneTro.Contracts.Catalog;
using DraneTro.Core.ViewModels.OrderEntry;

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
    /// The catalog row lists its tags as allergens and variant/modifier chips; anything else gets
    /// a null template, as does a kind whose template property was never set.
    /// </summary>
    protected override DataTemplate? OnSelectTemplate(object item, BindableObject container) => item switch
    {
        AllergenDto => Allergen,
        CatalogItemChip { Kind: CatalogItemChipKind.Variants } => Variants,
        CatalogItemChip { Kind: CatalogItemChipKind.Modifiers } => Modifiers,
        _ => null
    };
}
