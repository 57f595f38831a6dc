using DraneTro.Mobile.ViewModels.Payment;

namespace DraneTro.Mobile.Views.Payment;

public partial class PaymentSheetView : ContentView
{
	private PaymentSheetViewModel? ViewModel => BindingContext as PaymentSheetViewModel;

	/// <summary>
	/// Layout comes from the XAML markup; InitializeComponent must run before any named element is
	/// touched. The parts built in code (status and card section, the method tiles, the saved NIP
	/// and the split line) go into their places in it.
	/// </summary>
	public PaymentSheetView()
	{
		InitializeComponent();
		StatusAndCardHost.Content = BuildStatusAndCardSection();

		SideTilesLayout.SetBinding(BindableLayout.ItemsSourceProperty, CreateSideTilesBinding());
		TileRowsLayout.SetBinding(BindableLayout.ItemsSourceProperty, CreateTileRowsBinding());
		TileRowsLayout.SetBinding(IsVisibleProperty, CreateHasGridTilesBinding());

		SavedNipLabel.SetBinding(IsVisibleProperty, CreateShowSavedNipBinding());
		SavedNipLabel.SetBinding(Label.TextProperty, CreateNipDisplayBinding());
		SplitLine.SetBinding(IsVisibleProperty, CreateSplitStartedBinding());
	}
}
