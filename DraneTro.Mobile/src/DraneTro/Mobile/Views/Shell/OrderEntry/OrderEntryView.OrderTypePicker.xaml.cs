/*
 * Builds in code the modal dialog in which the user picks an order type on the order entry view.
 * CreateOrderTypePickerTemplate stacks a scrim, a dismiss button and a dialog surface. The surface
 * holds a translated title, a bindable list of order types and a cancel button, and
 * CreateOrderTypeItemTemplate supplies each list entry. The picker's binding context must expose
 * ShownOrderTypes and CloseOrderTypePickerCommand, and each order type must expose IsSelected,
 * Label and SelectCommand. Styles and brushes are fetched by key through LookupResource.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;
using DraneTro.Mobile.Localization;
using DraneTro.Mobile.ViewModels.Shell;
using DraneTro.Mobile.ViewModels.Shell.OrderEntry;
using DraneTro.Mobile.Views.Base;

namespace DraneTro.Mobile.Views.Shell.OrderEntry;

public partial class OrderEntryView : BaseShellView<OrderEntryHostViewModel>, IOrderEntryView
{
    private DataTemplate CreateOrderTypePickerTemplate()
    {
        return new DataTemplate(() =>
        {
            var scrim = new Grid { Style = LookupResource("DialogScrim") as Style };

            // The dismiss button is added to the scrim before the surface, so the surface draws
            // above it and the button only shows around the dialog.
            var dismissButton = new Button { Style = LookupResource("DialogDismiss") as Style };
            scrim.Children.Add(dismissButton);

            var surface = new Border { Style = LookupResource("DialogSurface") as Style };

            var content = new VerticalStackLayout { Spacing = 14d };

            var title = new Label
            {
                Style = LookupResource("CardTitle") as Style,
                FontSize = 20d,
                HorizontalTextAlignment = TextAlignment.Start
            };
            title.SetBinding(Label.TextProperty, Translate("orders.new.orderType"));
            content.Children.Add(title);

            var orderTypes = new VerticalStackLayout { Spacing = 8d };
            // One card is built from the item template for each entry in ShownOrderTypes, and the
            // list is rebuilt when that source changes.
            orderTypes.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("ShownOrderTypes"));
            BindableLayout.SetItemTemplate(orderTypes, CreateOrderTypeItemTemplate());
            content.Children.Add(orderTypes);

            var cancelButton = new Button { Style = LookupResource("DialogBtnOutline") as Style };
            cancelButton.SetBinding(Button.TextProperty, Translate("common.cancel"));
            cancelButton.SetBinding(Button.CommandProperty, new Binding("CloseOrderTypePickerCommand"));
            content.Children.Add(cancelButton);

            surface.Content = content;
            scrim.Children.Add(surface);
            return scrim;
        });
    }

    private DataTemplate CreateOrderTypeItemTemplate()
    {
        return new DataTemplate(() =>
        {
            // The card takes no input so that taps reach the transparent select button laid over
            // it in the same cell.
            var card = new Border
            {
                Style = LookupResource("Card") as Style,
                Padding = new Thickness(14d, 12d),
                InputTransparent = true
            };

            // While the item's IsSelected matches "True", the card gets the accent stroke at
            // thickness 2. The setters revert when it stops matching.
            var selectedTrigger = new DataTrigger(typeof(Border))
            {
                Binding = new Binding("IsSelected"),
                Value = "True"
            };
            selectedTrigger.Setters.Add(new Setter { Property = Border.StrokeProperty, Value = LookupResource("LpAccentBrush") });
            selectedTrigger.Setters.Add(new Setter { Property = Border.StrokeThicknessProperty, Value = 2d });
            card.Triggers.Add(selectedTrigger);

            // The fixed 24-unit first column keeps every name at the same indent whether or not
            // its check mark is visible.
            var row = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition(new GridLength(24d, GridUnitType.Absolute)),
                    new ColumnDefinition(GridLength.Star)
                },
                ColumnSpacing = 8d,
                InputTransparent = true,
                CascadeInputTransparent = true
            };

            var checkMark = new Label
            {
                Text = "✓",
                FontSize = 16d,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(checkMark, 0);
            checkMark.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsSelected"));
            checkMark.SetAppTheme(Label.TextColorProperty, LookupResource("LpAccentLight"), LookupResource("LpAccentDark"));
            row.Children.Add(checkMark);

            var name = new Label
            {
                Style = LookupResource("FormLabel") as Style,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(name, 1);
            name.SetBinding(Label.TextProperty, new Binding("Label"));
            row.Children.Add(name);

            card.Content = row;

            // The transparent button covers the whole card and is the only element in the item
            // that runs SelectCommand.
            var selectButton = new Button { BackgroundColor = Colors.Transparent };
            selectButton.SetBinding(Button.CommandProperty, new Binding("SelectCommand"));

            // Both children sit in the grid's single cell, and the later one is drawn on top.
            var item = new Grid();
            item.Children.Add(card);
            item.Children.Add(selectButton);
            return item;
        });
    }

    /// <summary>
    /// Lets elements built in code use the same localized text binding that TrExtension gives in
    /// XAML. ProvideValue is called directly, with no service provider.
    /// </summary>
    private static BindingBase Translate(string key)
    {
        var extension = new TrExtension { Key = key };
        return ((IMarkupExtension<BindingBase>)extension).ProvideValue(null);
    }
}
