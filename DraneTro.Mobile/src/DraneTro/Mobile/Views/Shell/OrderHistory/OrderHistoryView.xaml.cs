/*
 * Code-behind for the order-history shell view: it loads its XAML layout and sets KeepsInHost to
 * true for the base view.
 */
using DraneTro.Mobile.ViewModels.Shell.OrderHistory;
using DraneTro.Mobile.Views.Base;

namespace DraneTro.Mobile.Views.Shell.OrderHistory;

public partial class OrderHistoryView : BaseShellView<OrderHistoryViewModel>, IOrderHistoryView
{
    public OrderHistoryView()
    {
        // Builds the controls declared in the XAML.
        InitializeComponent();
    }

    protected override bool KeepsInHost => true;
}
