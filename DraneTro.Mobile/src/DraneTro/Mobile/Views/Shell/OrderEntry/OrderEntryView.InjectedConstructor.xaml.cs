namespace DraneTro.Mobile.Views.Shell.OrderEntry;

using DraneTro.Mobile.ViewModels.Shell.OrderEntry;
using DraneTro.Mobile.Views.Base;

/// <summary>Comanda entry View.</summary>
public partial class OrderEntryView : BaseShellView<OrderEntryHostViewModel>, IOrderEntryView
{
	/// <summary>Initializes a new instance of the <see cref="OrderEntryView"/> class.</summary>
	/// <param name="viewModel">View model.</param>
	public OrderEntryView(OrderEntryHostViewModel viewModel) : base(viewModel)
	{
		// Loads the XAML, including the TabTemplate resource; its StaticResource lookups of styles
		// and colors resolve here.
		InitializeComponent();
	}
}
