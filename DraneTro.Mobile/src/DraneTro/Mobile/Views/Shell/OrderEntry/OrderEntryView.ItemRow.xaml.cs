/*
 * Builds in code the DataTemplate for one sellable item row in the order entry item list. Each
 * time the template is used it creates a new Grid with four rows and three columns. The left
 * column stacks the picture, a placeholder and two badge layers over rows 0 and 1. The text
 * columns hold the name, description, price and tags, and a divider and a transparent full-row
 * button sit over everything. Every binding is a path string resolved against the row's item, and
 * styles, converters and template selectors are fetched by key through LookupResource.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using DraneTro.Mobile.Controls;
using DraneTro.Mobile.Controls.TintedImage;
using DraneTro.Mobile.ViewModels.Shell.OrderEntry;
using DraneTro.Mobile.Views.Base;

namespace DraneTro.Mobile.Views.Shell.OrderEntry;

/// <summary>
/// Host shell view for Order Entry workflow.
/// Backend for <see cref="IOrderEntryView"/>.
/// </summary>
public partial class OrderEntryView : BaseShellView<OrderEntryHostViewModel>, IOrderEntryView
{
    private OrderEntryHostViewModel? _context;

    /// <summary>
    /// Builds the row template for a sellable item in the item list.
    /// </summary>
    private DataTemplate CreateItemRowTemplate()
    {
        // The factory lambda runs once per row instance, so every control, span and binding below
        // belongs to a single row and is never shared between rows.
        return new DataTemplate(() =>
        {
            // Column 0 is a fixed 48 wide to match the 48x48 badge overlay, column 1 takes the
            // remaining width and column 2 fits the price. Row 0 holds the name, row 1 the
            // description, row 2 the price and tags, and row 3 the divider.
            var row = new Grid
            {
                Style = (Style)LookupResource("ItemRow"),
                ColumnDefinitions =
                {
                    new ColumnDefinition(new GridLength(48)),
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Auto)
                },
                RowDefinitions =
                {
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Auto)
                }
            };

            // Item picture
            var imageBorder = new Border
            {
                Style = (Style)LookupResource("ItemRowImg"),
                VerticalOptions = LayoutOptions.Start
            };
            Grid.SetRowSpan(imageBorder, 2);
            var image = new Image { Aspect = Aspect.AspectFill };
            // Image and placeholder both bind to HasImage, the placeholder through
            // InverseBoolConverter, so only one of the two is visible at a time.
            image.SetBinding(Image.SourceProperty, "ImageUrl");
            image.SetBinding(VisualElement.IsVisibleProperty, "HasImage");
            imageBorder.Content = image;
            row.Children.Add(imageBorder);

            // Placeholder when the item has no picture
            var placeholder = new TintedImage
            {
                Source = ImageSource.FromFile("image_icon.png"),
                WidthRequest = 20,
                HeightRequest = 20,
                Opacity = 0.3,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Start,
                Margin = new Thickness(0, 14, 0, 0)
            };
            Grid.SetRowSpan(placeholder, 2);
            placeholder.SetBinding(VisualElement.IsVisibleProperty, "HasImage",
                converter: (IValueConverter)LookupResource("InverseBoolConverter"));
            // SetAppTheme picks the light or dark tint resource and switches it when the app theme
            // changes.
            placeholder.SetAppTheme(TintedImage.TintColorProperty,
                LookupResource("LpMutedLight"), LookupResource("LpMutedDark"));
            row.Children.Add(placeholder);

            // Corner badges over the picture
            var cornerBadges = new Grid
            {
                WidthRequest = 48,
                HeightRequest = 48,
                VerticalOptions = LayoutOptions.Start
            };
            Grid.SetRowSpan(cornerBadges, 2);
            // This Grid has no row or column definitions, so every badge lands in its single cell
            // and they overlap inside the 48x48 square.
            cornerBadges.SetBinding(BindableLayout.ItemsSourceProperty, "CornerBadges");
            cornerBadges.SetValue(BindableLayout.ItemTemplateSelectorProperty, LookupResource("ItemBadgeTemplates"));
            row.Children.Add(cornerBadges);

            // Badges along the bottom of the picture
            var bottomBadges = new HorizontalStackLayout
            {
                HeightRequest = 16,
                Spacing = 2,
                Margin = new Thickness(-3, 35, 0, 0),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start
            };
            // A top margin of 35 plus a height of 16 puts this strip across the bottom edge of the
            // 48-high picture (35 + 16 = 51), and the -3 left margin pushes it slightly past the
            // left edge.
            Grid.SetRowSpan(bottomBadges, 2);
            bottomBadges.SetBinding(BindableLayout.ItemsSourceProperty, "BottomBadges");
            bottomBadges.SetValue(BindableLayout.ItemTemplateSelectorProperty, LookupResource("ItemBadgeTemplates"));
            row.Children.Add(bottomBadges);

            // Name
            var nameLabel = new Label { Style = (Style)LookupResource("ItemRowName") };
            // Spanning columns 1 and 2 lets the name use the price column's width, since the price
            // only occupies row 2.
            Grid.SetColumn(nameLabel, 1);
            Grid.SetColumnSpan(nameLabel, 2);
            nameLabel.SetBinding(Label.TextProperty, "Name");
            row.Children.Add(nameLabel);

            // Description
            var descriptionLabel = new Label
            {
                Margin = new Thickness(0, 3, 0, 0),
                Style = (Style)LookupResource("ItemRowDesc")
            };
            Grid.SetRow(descriptionLabel, 1);
            Grid.SetColumn(descriptionLabel, 1);
            Grid.SetColumnSpan(descriptionLabel, 2);
            descriptionLabel.SetBinding(Label.TextProperty, "Description");
            // When HasDescription is false the label is hidden and takes no layout space, so the
            // Auto-sized row 1 collapses.
            descriptionLabel.SetBinding(VisualElement.IsVisibleProperty, "HasDescription");
            row.Children.Add(descriptionLabel);

            // Measure and price
            var measureSpan = new Span { Style = (Style)LookupResource("ItemRowMeasureSpan") };
            measureSpan.SetBinding(Span.TextProperty, "MeasureLabel");
            // The spans read as the measure text, a literal space, then the price text, all in one
            // label with separate styles.
            var separatorSpan = new Span
            {
                Text = " ",
                Style = (Style)LookupResource("ItemRowMeasureSpan")
            };
            var priceSpan = new Span { Style = (Style)LookupResource("ItemRowPriceSpan") };
            priceSpan.SetBinding(Span.TextProperty, "PriceLabel");

            var formattedPrice = new FormattedString();
            formattedPrice.Spans.Add(measureSpan);
            formattedPrice.Spans.Add(separatorSpan);
            formattedPrice.Spans.Add(priceSpan);

            var priceLabel = new Label
            {
                Margin = new Thickness(8, 8, 0, 0),
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Start,
                FormattedText = formattedPrice
            };
            // The price shares row 2 with the tags. Tags start at column 0 and span columns 0 and
            // 1, so they also run under the picture column, while the price stays at the right in
            // column 2.
            Grid.SetRow(priceLabel, 2);
            Grid.SetColumn(priceLabel, 2);
            row.Children.Add(priceLabel);

            // Tags
            var tags = new WrapLayout { Margin = new Thickness(0, 8, 0, 0) };
            Grid.SetRow(tags, 2);
            Grid.SetColumnSpan(tags, 2);
            tags.SetValue(WrapLayout.HorizontalSpacingProperty, 4d);
            tags.SetValue(WrapLayout.VerticalSpacingProperty, 4d);
            // Hiding the tag layout when HasTags is false also drops its 8-unit top margin from
            // the row height.
            tags.SetBinding(VisualElement.IsVisibleProperty, "HasTags");
            tags.SetBinding(BindableLayout.ItemsSourceProperty, "Tags");
            tags.SetValue(BindableLayout.ItemTemplateSelectorProperty, LookupResource("ItemTagTemplates"));
            row.Children.Add(tags);

            // Divider
            var divider = new BoxView
            {
                HeightRequest = 1,
                Margin = new Thickness(-20, 10, -20, -10)
            };
            Grid.SetRow(divider, 3);
            Grid.SetColumnSpan(divider, 3);
            divider.SetAppTheme(BoxView.ColorProperty,
                LookupResource("LpBorderLight"), LookupResource("LpBorderDark"));
            row.Children.Add(divider);

            // Whole-row tap target
            var addButton = new Button
            {
                Margin = new Thickness(-20, -10),
                BackgroundColor = Colors.Transparent
            };
            // Added last, the button sits above every other child and receives taps anywhere in
            // the row. Its -20,-10 margin matches the divider's overhang, and its transparent
            // background leaves the content visible. Tapping runs the item's AddCommand.
            Grid.SetRowSpan(addButton, 4);
            Grid.SetColumnSpan(addButton, 3);
            addButton.SetBinding(Button.CommandProperty, "AddCommand");
            row.Children.Add(addButton);

            return row;
        });
    }

}
