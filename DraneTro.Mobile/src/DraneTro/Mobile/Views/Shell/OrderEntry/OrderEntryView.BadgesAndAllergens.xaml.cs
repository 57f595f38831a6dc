/*
 * Resolves the order entry view's view model from the app's service container and builds two
 * item-row visuals: a badge template selector and an allergen pill template. Both fetch templates,
 * styles and a converter by key through FindStaticResource. The pill binds its stroke, fill and
 * text colour to the same Color value, and the converter parameter picks which shade to produce.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using DraneTro.Mobile.Controls;
using DraneTro.Mobile.Extensions;
using DraneTro.Mobile.Helpers;
using DraneTro.Mobile.ViewModels.Shell.OrderEntry;
using DraneTro.Mobile.Views.Base;
using DraneTro.Contracts.Enums;
using DraneTro.Core.Database.Models.OrderEntry;
using DraneTro.Lib.Printing;
namespace DraneTro.Mobile.Views.Shell.OrderEntry;

public partial class OrderEntryView : BaseShellView<OrderEntryHostViewModel>, IOrderEntryView
{
    /// <summary>
    /// GetRequiredService throws if OrderEntryHostViewModel is not registered in
    /// MauiProgram.Services.
    /// </summary>
    protected override OrderEntryHostViewModel CreateViewModel() => MauiProgram.Services.GetRequiredService<OrderEntryHostViewModel>();    

    // Badge template selector: each badge kind points at a shared template resource.
    private CatalogItemBadgeTemplateSelector CreateCatalogItemBadgeTemplateSelector() => new CatalogItemBadgeTemplateSelector
    {
        Spicy1        = (DataTemplate)FindStaticResource("ItemBadgeSpicy1"),
        Spicy2        = (DataTemplate)FindStaticResource("ItemBadgeSpicy2"),
        Spicy3        = (DataTemplate)FindStaticResource("ItemBadgeSpicy3"),
        Vegan         = (DataTemplate)FindStaticResource("ItemBadgeVegan"),
        Favorite      = (DataTemplate)FindStaticResource("ItemBadgeFavorite"),
        AgeRestricted = (DataTemplate)FindStaticResource("ItemBadgeAgeRestricted"),
        OutOfStock    = (DataTemplate)FindStaticResource("ItemBadgeOutOfStock")
    };

    // Allergen pill: colours derived from the allergen's hex colour, text is its abbreviation.
    private DataTemplate CreateAllergenPillTemplate() => new DataTemplate(() =>
    {
        // This factory runs each time the template creates content, so every pill repeats these
        // resource lookups.
        var pill = new Border
        {
            Style = (Style)FindStaticResource("ItemRowPill")
        };
        pill.SetBinding(Border.StrokeProperty, new Binding("Color",
            converter: (IValueConverter)FindStaticResource("HexColorConverter"),
            converterParameter: "AllergenBorder"));
        pill.SetBinding(VisualElement.BackgroundProperty, new Binding("Color",
            converter: (IValueConverter)FindStaticResource("HexColorConverter"),
            converterParameter: "AllergenFill"));

        var text = new Label();
        // Abbreviation and Color are read from each pill's binding context, the allergen item.
        text.SetBinding(Label.TextProperty, new Binding("Abbreviation"));
        text.Style = (Style)FindStaticResource("ItemRowPillText");
        text.SetBinding(Label.TextColorProperty, new Binding("Color",
            converter: (IValueConverter)FindStaticResource("HexColorConverter"),
            converterParameter: "AllergenText"));

        pill.Content = text;
        return pill;
    });

    private object FindStaticResource(string key)
    {
        // The page's own resources are checked first, so a page entry wins over an application
        // entry with the same key.
        if (Resources.TryGetValue(key, out var value))
            return value;

        // Application.Current can be null, hence the null check.
        var appResources = Application.Current?.Resources;
        if (appResources != null && appResources.TryGetValue(key, out value))
            return value;

        // Throwing here instead of returning null surfaces a missing key, rather than leaving the
        // casts above with a null template or style.
        throw new KeyNotFoundException($"Static resource '{key}' was not found.");
    }
}
