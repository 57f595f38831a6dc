/*
 * Builds the order entry view's tag row templates and their selector. The variant and modifier
 * chips share one builder that wraps a bound Label in a styled Border, differing only in chip
 * style and light/dark color keys. The selector takes its three templates from resources, looked
 * up in the view's own dictionary before the application's.
 */
namespace DraneTro.Mobile.Views.Shell.OrderEntry;

using Base;
using Microsoft.Maui.Controls;
using DraneTro.Mobile.ViewModels.Shell.OrderEntry;

public partial class OrderEntryView : BaseShellView<OrderEntryHostViewModel>, IOrderEntryView
{
    private DataTemplate CreateItemTagVariantsTemplate() =>
        CreateItemTagChipTemplate("ItemRowChipVariant", "LpPurpleLight", "LpPurpleDark");

    private DataTemplate CreateItemTagModifiersTemplate() =>
        CreateItemTagChipTemplate("ItemRowChipModifier", "LpCyanLight", "LpCyanDark");

    /// <summary>
    /// A key found in neither dictionary leaves that template null, so rows of that tag kind get no
    /// template.
    /// </summary>
    private CatalogItemTagTemplateSelector CreateItemTagSelector() => new()
    {
        Allergen = (DataTemplate?)FindStaticResource("ItemTagAllergen"),
        Variants = (DataTemplate?)FindStaticResource("ItemTagVariants"),
        Modifiers = (DataTemplate?)FindStaticResource("ItemTagModifiers")
    };

    private DataTemplate CreateItemTagChipTemplate(string chipStyleKey, string lightColorKey, string darkColorKey)
    {
        // Resources are looked up inside the factory, so each created row resolves them again.
        return new DataTemplate(() =>
        {
            var label = new Label();
            label.SetBinding(Label.TextProperty, "Text");
            label.SetValue(VisualElement.StyleProperty, FindStaticResource("ItemRowPillText"));
            label.SetAppTheme(Label.TextColorProperty, FindStaticResource(lightColorKey), FindStaticResource(darkColorKey));

            var chip = new Border();
            chip.SetValue(VisualElement.StyleProperty, FindStaticResource(chipStyleKey));
            chip.Content = label;
            return chip;
        });
    }

    /// <summary>
    /// View-level entries win over application ones; a key found in neither yields null.
    /// </summary>
    private object? FindStaticResource(string key)
    {
        if (Resources.TryGetValue(key, out var value))
            return value;

        if (Application.Current is not null && Application.Current.Resources.TryGetValue(key, out value))
            return value;

        return null;
    }
}
