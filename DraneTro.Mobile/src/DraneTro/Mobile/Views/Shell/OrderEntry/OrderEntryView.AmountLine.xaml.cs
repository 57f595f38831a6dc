/*
 * Builds in code a two-column row with a bound caption on the left and a converter-formatted
 * amount on the right, both small muted text that follows the light or dark app theme.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using DraneTro.Mobile.ViewModels.Shell.OrderEntry;
using DraneTro.Mobile.Views.Base;

namespace DraneTro.Mobile.Views.Shell.OrderEntry
{
    public partial class OrderEntryView : BaseShellView<OrderEntryHostViewModel>, IOrderEntryView
    {
        private Grid CreateAmountLineTemplate()
        {
            // The star column takes all leftover width and the auto column fits the amount, so
            // amounts stay right-aligned whatever the caption length.
            var grid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Auto)
                }
            };

            var captionLabel = new Label { FontSize = 12 };
            Grid.SetColumn(captionLabel, 0);
            // Paths resolve against the row's BindingContext, which this method never sets, so
            // callers must supply an item exposing Label and Amount.
            captionLabel.SetBinding(Label.TextProperty, "Label");
            captionLabel.SetAppTheme(Label.TextColorProperty, LookupResource("LpMutedLight"), LookupResource("LpMutedDark"));
            grid.Children.Add(captionLabel);

            var amountLabel = new Label { FontSize = 12 };
            Grid.SetColumn(amountLabel, 1);
            // The direct cast throws InvalidCastException if the resource isn't an
            // IValueConverter.
            amountLabel.SetBinding(Label.TextProperty, new Binding("Amount", converter: (IValueConverter)LookupResource("PriceConverter")));
            amountLabel.SetAppTheme(Label.TextColorProperty, LookupResource("LpMutedLight"), LookupResource("LpMutedDark"));
            grid.Children.Add(amountLabel);

            return grid;
        }

    }
}
