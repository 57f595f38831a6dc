/*
 * Constructs the order-entry view, logging each construction step around the XAML load, and passes
 * disappearance on to its host view model.
 */
using DraneTro.Mobile.ViewModels.Shell.OrderEntry;
using DraneTro.Mobile.Views.Base;
using Microsoft.Maui.Controls;

namespace DraneTro.Mobile.Views.Shell.OrderEntry;

public partial class OrderEntryView : BaseShellView<OrderEntryHostViewModel>, IOrderEntryView
{
    public OrderEntryView()
    {
        ConfigureIdleActivitySource();
        OrderEntryHandoffLog.Write("OrderEntryView: constructing");
        // This stopwatch value goes to the next Write call, so the pair brackets only
        // InitializeComponent.
        var t0 = OrderEntryHandoffLog.Stopwatch();
        InitializeComponent();
        OrderEntryHandoffLog.Write("OrderEntryView.InitializeComponent", t0);
        OrderEntryHandoffLog.Write("OrderEntryView: constructed");
    }

    protected override void OnDisappearingCore()
    {
        // Nothing happens here when no view model is set.
        ViewModel?.HandleAppDisappearing();
    }
}
