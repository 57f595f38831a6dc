/*
 * Builds a reusable template that produces a payment sheet view whose binding context is the
 * host's PaySheet value rather than the host's own context.
 */
using Microsoft.Maui.Controls;
using DraneTro.Mobile.ViewModels.Shell.OrderEntry;
using DraneTro.Mobile.Views.Payment;
using DraneTro.Mobile.Views.Base;

namespace DraneTro.Mobile.Views.Shell.OrderEntry;

public partial class OrderEntryView : BaseShellView<OrderEntryHostViewModel>, IOrderEntryView
{
    private static DataTemplate CreatePaySheetTemplate()
    {
        return new DataTemplate(() =>
        {
            var paySheet = new PaymentSheetView();
            // The path resolves against the inherited binding context, so the sheet follows
            // PaySheet changes.
            paySheet.SetBinding(BindableObject.BindingContextProperty, new Binding("PaySheet"));
            return paySheet;
        });
    }
}
