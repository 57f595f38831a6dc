/*
 * Builds the order-entry shell view from a host view model by passing it to the base view, then
 * loading the view's declared components.
 */
using Microsoft.Maui.Layouts;
using DraneTro.Mobile.ViewModels.Shell.OrderEntry;
using DraneTro.Mobile.ViewModels.Shell.Workspace;
using DraneTro.Mobile.Views.Base;
using DraneTro.Mobile.Views.Shell.HostRail;
using DraneTro.Mobile.Views.Shell.Workspace;

namespace DraneTro.Mobile.Views.Shell.OrderEntry;

public partial class OrderEntryView
    : BaseShellView<OrderEntryHostViewModel>, IOrderEntryView
{
    public OrderEntryView(OrderEntryHostViewModel hostedViewModel)
        : base(hostedViewModel)
    {
        // Runs after the base constructor has already received the view model.
        this.InitializeComponent();
    }
}
