/*
 * Builds in code the per-item template for an order item list: a themed card with a thumbnail
 * column and a name-and-measure column, with a transparent button laid over it that runs the
 * item's AddCommand. Resources are looked up through a fallback chain that throws on a miss.
 * Because the lookups run inside the template factory, a missing key fails when an item view is
 * created, not when the template is returned.
 */
using System.Collections.Generic;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using DraneTro.Mobile.Controls.TintedImage;

namespace DraneTro.Mobile.Views.Shell.OrderEntry;

public partial class OrderEntryView
{
    private sealed partial class en
    {
        internal object lkq()
        {
            // The factory runs once for each item view the list creates, so each item gets its own
            // element tree and nothing is shared between items.
            return new DataTemplate(() =>
            {
                // Content ignores input, and CascadeInputTransparent extends that to every child,
                // so nothing inside the card takes a tap meant for the overlaid button.
                var content = new Grid
                {
                    ColumnDefinitions =
                    {
                        new ColumnDefinition(new GridLength(60.0, GridUnitType.Absolute)),
                        new ColumnDefinition(GridLength.Star)
                    },
                    ColumnSpacing = 12.0,
                    InputTransparent = true,
                    CascadeInputTransparent = true
                };

                var card = new Border
                {
                    Style = (Style)FindResource("ItemCard"),
                    InputTransparent = true
                };

                var thumbnail = new Grid();
                Grid.SetColumn(thumbnail, 0);
                // The thumbnail background switches between the light and dark resource as the app
                // theme changes.
                thumbnail.SetAppTheme(VisualElement.BackgroundColorProperty, FindResource("LpBgCard2Light"), FindResource("LpBgCard2Dark"));

                var image = new Image { Aspect = Aspect.AspectFill };
                image.SetBinding(Image.SourceProperty, "ImageUrl");
                image.SetBinding(VisualElement.IsVisibleProperty, "HasImage");
                thumbnail.Children.Add(image);

                var placeholder = new TintedImage
                {
                    Source = ImageSource.FromFile("image_icon.png"),
                    WidthRequest = 20.0,
                    HeightRequest = 20.0,
                    Opacity = 0.3,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center
                };
                // Visibility is HasImage passed through InverseBoolConverter, against the image's
                // plain HasImage binding, so the icon stands in when there is no image.
                placeholder.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasImage", converter: (IValueConverter)FindResource("InverseBoolConverter")));
                placeholder.SetAppTheme(TintedImage.TintColorProperty, FindResource("LpMutedLight"), FindResource("LpMutedDark"));
                thumbnail.Children.Add(placeholder);
                content.Children.Add(thumbnail);

                // The 14-unit right margin keeps text off the card's right edge.
                var details = new VerticalStackLayout
                {
                    Spacing = 2.0,
                    VerticalOptions = LayoutOptions.Center,
                    Margin = new Thickness(0.0, 0.0, 14.0, 0.0)
                };
                Grid.SetColumn(details, 1);

                var nameLabel = new Label
                {
                    FontFamily = "InterSemiBold",
                    FontSize = 18.0,
                    LineBreakMode = LineBreakMode.TailTruncation,
                    MaxLines = 1
                };
                nameLabel.SetBinding(Label.TextProperty, "Name");
                nameLabel.SetAppTheme(Label.TextColorProperty, FindResource("LpTextLight"), FindResource("LpTextDark"));
                details.Children.Add(nameLabel);

                var measureLabel = new Label();
                measureLabel.SetBinding(Label.TextProperty, "MeasureLabel");
                // Locally set FontSize and alignment take precedence over any values the MutedText
                // style sets.
                measureLabel.Style = (Style)FindResource("MutedText");
                measureLabel.FontSize = 12.0;
                measureLabel.HorizontalTextAlignment = TextAlignment.Start;
                measureLabel.SetBinding(VisualElement.IsVisibleProperty, "HasMeasure");
                details.Children.Add(measureLabel);
                content.Children.Add(details);

                card.Content = content;

                // Root is a single-cell grid; the button is added after the card, so it is drawn
                // on top and covers the whole card.
                var root = new Grid();
                root.Children.Add(card);

                // A transparent background keeps the card visible beneath the full-size button.
                var addButton = new Button { BackgroundColor = Colors.Transparent };
                addButton.SetBinding(Button.CommandProperty, "AddCommand");
                root.Children.Add(addButton);

                return root;
            });
        }

        private object FindResource(string key)
        {
            // Dictionaries are searched in order: resourceDictionary, then __root's resources,
            // then application resources. The first match wins, so a key in an earlier dictionary
            // shadows later ones, and a null source is skipped.
            if (resourceDictionary != null && resourceDictionary.TryGetValue(key, out var value))
                return value;
            if (__root != null && __root.Resources.TryGetValue(key, out value))
                return value;
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            // Reached only when no source holds the key.
            throw new KeyNotFoundException($"Static resource '{key}' was not found.");
        }
    }
}
