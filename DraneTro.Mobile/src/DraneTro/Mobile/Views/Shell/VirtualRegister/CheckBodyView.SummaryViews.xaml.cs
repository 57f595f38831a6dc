/*
 * Builds the check's summary parts in code: the tax-line list, the total, the customer NIP and a
 * guest counter. Each static factory returns a detached view with no source of its own, so its
 * bindings resolve against the BindingContext it inherits where it is placed. The paths are member
 * names of OpenCheckRow. Amounts pass through whatever converter the caller supplies.
 */
using Microsoft.Maui.Controls;
using DraneTro.Mobile.ViewModels.Shell.VirtualRegister;

namespace DraneTro.Mobile.Views.Shell.VirtualRegister;

public partial class CheckBodyView : ContentView
{
    internal static View CreateTaxLinesView(IValueConverter amountConverter)
    {
        var layout = new VerticalStackLayout();
        // Each item in TaxLines gets its own row from the template below, and inside that row the
        // bindings resolve against the item (a CheckSummaryLine), not the check.
        layout.SetBinding(BindableLayout.ItemsSourceProperty, new Binding(nameof(OpenCheckRow.TaxLines)));
        BindableLayout.SetItemTemplate(layout, new DataTemplate(() =>
        {
            var label = new Label();
            label.SetBinding(Label.TextProperty, new Binding(nameof(CheckSummaryLine.Label)));

            var amount = new Label { HorizontalTextAlignment = TextAlignment.End };
            amount.SetBinding(Label.TextProperty, new Binding(nameof(CheckSummaryLine.Amount), converter: amountConverter));

            // The star column takes the leftover width for the label, and the auto column fits the
            // amount, so amounts line up on the right edge.
            var row = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Auto),
                },
            };
            row.Add(label, 0, 0);
            row.Add(amount, 1, 0);
            return row;
        }));
        return layout;
    }

    internal static View CreateTotalView(IValueConverter amountConverter)
    {
        var total = new Label { HorizontalTextAlignment = TextAlignment.End };
        total.SetBinding(Label.TextProperty, new Binding(nameof(OpenCheckRow.DisplayTotal), converter: amountConverter));
        return total;
    }

    internal static View CreateCustomerNipView()
    {
        var nip = new Label();
        // Text stays bound even when HasNip hides the label.
        nip.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(OpenCheckRow.HasNip)));
        nip.SetBinding(Label.TextProperty, new Binding(nameof(OpenCheckRow.CustomerNip)));
        return nip;
    }

    internal static View CreateGuestsView()
    {
        var layout = new HorizontalStackLayout();
        // ShowGuests hides the whole counter, while CanEditGuests only disables the two buttons
        // and leaves the count visible.
        layout.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(OpenCheckRow.ShowGuests)));

        var down = new Button { Text = "-" };
        down.SetBinding(Button.CommandProperty, new Binding(nameof(OpenCheckRow.GuestsDownCommand)));
        down.SetBinding(VisualElement.IsEnabledProperty, new Binding(nameof(OpenCheckRow.CanEditGuests)));

        var guests = new Label { VerticalTextAlignment = TextAlignment.Center };
        guests.SetBinding(Label.TextProperty, new Binding(nameof(OpenCheckRow.Guests)));

        var up = new Button { Text = "+" };
        up.SetBinding(Button.CommandProperty, new Binding(nameof(OpenCheckRow.GuestsUpCommand)));
        up.SetBinding(VisualElement.IsEnabledProperty, new Binding(nameof(OpenCheckRow.CanEditGuests)));

        layout.Add(down);
        layout.Add(guests);
        layout.Add(up);
        return layout;
    }
}
