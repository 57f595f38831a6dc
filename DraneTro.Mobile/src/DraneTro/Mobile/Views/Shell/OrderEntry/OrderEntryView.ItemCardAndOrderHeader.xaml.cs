/*
 * Builds two parts of the order entry screen in code: a data template that draws each catalog item
 * as a card, and a header showing the order's discounted total with two view switches. Every card
 * element binds to a CatalogItemRow. The header takes the host's Order as its own binding context,
 * so its bindings and those of its children resolve against OrderEntryViewModel. The tag chips
 * come from the "ItemTagTemplates" resource, read through LookupResource.
 */
namespace DraneTro.Mobile.Views.Shell.OrderEntry;

using global::System.Threading.Tasks;
using DraneTro.Core.ViewModels.OrderEntry;
using DraneTro.Mobile.Views.Shell.Workspace;

using CommunityToolkit.Maui.Converters;
using Microsoft.Maui.Controls;
using DraneTro.Mobile.ViewModels.Shell.OrderEntry;
using DraneTro.Mobile.Views.Base;


public partial class OrderEntryView : BaseShellView<OrderEntryHostViewModel>,
    IOrderEntryView
{
    private DataTemplate CreateCatalogItemTemplate()
    {
        // The factory lambda runs for each realized item, so every card gets its own controls and
        // its own tap recognizer.
        return new DataTemplate(() =>
        {
            var card = new Grid();

            var tags = new HorizontalStackLayout();
            tags.SetBinding(BindableLayout.ItemsSourceProperty, static (CatalogItemRow row) => row.Tags);
            // Each tag drawn as its chip, as in the list row.
            tags.SetValue(BindableLayout.ItemTemplateSelectorProperty, LookupResource("ItemTagTemplates"));

            var tap = new TapGestureRecognizer();
            // The card tap and addButton both bind AddCommand, so a tap anywhere on the card does
            // the same as pressing the button.
            tap.SetBinding(TapGestureRecognizer.CommandProperty, static (CatalogItemRow row) => row.AddCommand);
            card.GestureRecognizers.Add(tap);

            var image = new Image();
            image.SetBinding(Image.SourceProperty, static (CatalogItemRow row) => row.ImageUrl);
            image.SetBinding(VisualElement.IsVisibleProperty, static (CatalogItemRow row) => row.HasImage);

            var placeholder = new BoxView();
            // The inverted binding shows the placeholder only when HasImage is false, so exactly
            // one of image and placeholder is visible for any row.
            placeholder.SetBinding(VisualElement.IsVisibleProperty, static (CatalogItemRow row) => row.HasImage,
                converter: new InvertedBoolConverter());

            var name = new Label();
            name.SetBinding(Label.TextProperty, static (CatalogItemRow row) => row.Name);

            var measure = new Label();
            measure.SetBinding(Label.TextProperty, static (CatalogItemRow row) => row.MeasureLabel);
            measure.SetBinding(VisualElement.IsVisibleProperty, static (CatalogItemRow row) => row.HasMeasure);

            var addButton = new Button();
            addButton.SetBinding(Button.CommandProperty, static (CatalogItemRow row) => row.AddCommand);

            var content = new VerticalStackLayout
            {
                tags,
                image,
                placeholder,
                name,
                measure,
                addButton,
            };
            card.Children.Add(content);
            return card;
        });
    }

    private static View CreateOrderHeader(IValueConverter totalConverter)
    {
        var header = new VerticalStackLayout();
        // A BindingContext binding resolves against the inherited host context, so the header's
        // context becomes host.Order. The IsVisible binding below and all child bindings then
        // evaluate against the order.
        header.SetBinding(BindableObject.BindingContextProperty, static (OrderEntryHostViewModel host) => host.Order);
        header.SetBinding(VisualElement.IsVisibleProperty, static (OrderEntryViewModel order) => order.IsHeaderVisible);

        var total = new Label();
        // The caller supplies totalConverter, and it alone decides how DiscountedTotal is turned
        // into label text.
        total.SetBinding(Label.TextProperty, static (OrderEntryViewModel order) => order.DiscountedTotal,
            converter: totalConverter);

        var searchSwitch = new Grid();
        searchSwitch.SetBinding(VisualElement.IsVisibleProperty, static (OrderEntryViewModel order) => order.IsViewSwitchVisible);

        var searchIndicator = new BoxView();
        searchIndicator.SetBinding(VisualElement.IsVisibleProperty, static (OrderEntryViewModel order) => order.IsSearchView);

        var searchButton = new Button();
        var searchIcon = new Label();
        // The source binding makes the icon's color follow searchButton's TextColor, so any color
        // change on the button carries over to the icon.
        searchIcon.SetBinding(Label.TextColorProperty, static (Button button) => button.TextColor,
            source: searchButton);
        searchButton.SetBinding(Button.CommandProperty, static (OrderEntryViewModel order) => order.ToggleSearchCommand);

        // Grid children without a row or column share one cell and are drawn in the order they are
        // added: indicator at the back, then button, then icon on top.
        searchSwitch.Children.Add(searchIndicator);
        searchSwitch.Children.Add(searchButton);
        searchSwitch.Children.Add(searchIcon);

        var menuSwitch = new Grid();
        menuSwitch.SetBinding(VisualElement.IsVisibleProperty, static (OrderEntryViewModel order) => order.IsViewSwitchVisible);

        var menuButton = new Button();
        menuButton.SetBinding(Button.CommandProperty, static (OrderEntryViewModel order) => order.ShowMenuCommand);

        var menuIndicator = new BoxView();
        menuIndicator.SetBinding(VisualElement.IsVisibleProperty, static (OrderEntryViewModel order) => order.IsMenuView);

        // The indicator is added before the button so it sits beneath it, matching the layering of
        // the search switch.
        menuSwitch.Children.Add(menuIndicator);
        menuSwitch.Children.Add(menuButton);

        // Both switches bind to IsViewSwitchVisible, so they always show or hide together beneath
        // the total.
        header.Children.Add(total);
        header.Children.Add(searchSwitch);
        header.Children.Add(menuSwitch);
        return header;
    }
}
