/*
 * Builds three DataTemplate factories that each produce a small styled Border badge for item rows:
 * a star icon, a text badge bound to an age value, and a white alert icon. All three apply the
 * shared "ItemRowBadge" style through FindStaticResource, then set their own background and
 * content. The template factories build new elements each time a template is instantiated.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using DraneTro.Core.ViewModels.OrderEntry;
using DraneTro.Mobile.Controls.TintedImage;
using DraneTro.Mobile.ViewModels.Shell.OrderEntry;
using DraneTro.Mobile.Views.Base;

namespace DraneTro.Mobile.Views.Shell.OrderEntry;

public partial class OrderEntryView : BaseShellView<OrderEntryHostViewModel>, IOrderEntryView
{
    private DataTemplate CreateStarBadgeTemplate() => new(() =>
    {
        var icon = new TintedImage
        {
            Source = ImageSource.FromFile("star_fill_icon.png"),
            WidthRequest = 8,
            HeightRequest = 8,
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center,
        };
        // The tint follows the app theme, switching between the light and dark on-accent resources
        // when the theme changes.
        icon.SetAppTheme(TintedImage.TintColorProperty, FindStaticResource("LpOnAccentLight"), FindStaticResource("LpOnAccentDark"));

        var badge = new Border();
        badge.SetValue(VisualElement.StyleProperty, FindStaticResource("ItemRowBadge"));
        badge.HorizontalOptions = LayoutOptions.End;
        badge.VerticalOptions = LayoutOptions.End;
        // Negative right and bottom margins push the badge 3 units past its container's end edges,
        // so it overlaps the corner.
        badge.Margin = new Thickness(0, 0, -3, -3);
        badge.SetValue(VisualElement.BackgroundProperty, FindStaticResource("LpAccentBrush"));
        badge.Content = icon;
        return badge;
    });

    private DataTemplate CreateAgeBadgeTemplate() => new(() =>
    {
        var label = new Label
        {
            FontFamily = "InterBold",
            FontSize = 9,
            TextColor = Colors.White,
            VerticalOptions = LayoutOptions.Center,
        };
        // The binding reads AgeLabel from the binding context of the nearest CatalogItemRow
        // ancestor (level 1), not from the template's own binding context.
        label.SetBinding(Label.TextProperty, new Binding("AgeLabel",
            source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(CatalogItemRow), 1)));

        var badge = new Border();
        badge.SetValue(VisualElement.StyleProperty, FindStaticResource("ItemRowBadge"));
        // Setting -1 removes any fixed width the style may apply, so the badge sizes to its label
        // plus 4 units of padding on each side.
        badge.WidthRequest = -1;
        badge.Padding = new Thickness(4, 0);
        badge.SetValue(VisualElement.BackgroundProperty, FindStaticResource("LpDangerTextBrush"));
        badge.Content = label;
        return badge;
    });

    private DataTemplate CreateAlertBadgeTemplate() => new(() =>
    {
        // Unlike the star badge, this icon's tint is fixed to white and does not change with the
        // theme.
        var icon = new TintedImage
        {
            Source = ImageSource.FromFile("alert_triangle_icon.png"),
            WidthRequest = 10,
            HeightRequest = 10,
            TintColor = Colors.White,
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center,
        };

        var badge = new Border();
        badge.SetValue(VisualElement.StyleProperty, FindStaticResource("ItemRowBadge"));
        badge.SetValue(VisualElement.BackgroundProperty, FindStaticResource("LpAccentBrush"));
        badge.Content = icon;
        return badge;
    });

}
