/*
 * Gives the order entry view a constructor that passes its host view model to the base shell view,
 * then loads the XAML layout.
 */
using DraneTro.Core.Models.Cart;
using DraneTro.Mobile.ViewModels.Shell.OrderEntry;
using DraneTro.Mobile.Views.Base;

namespace DraneTro.Mobile.Views.Shell.OrderEntry;

public partial class OrderEntryView : BaseShellView<OrderEntryHostViewModel>, IOrderEntryView
{
    public OrderEntryView(OrderEntryHostViewModel viewModel) : base(viewModel)
    {
        // Runs after the base constructor, so the view model is passed in before the XAML controls
        // are created.
        InitializeComponent();
    }
}
