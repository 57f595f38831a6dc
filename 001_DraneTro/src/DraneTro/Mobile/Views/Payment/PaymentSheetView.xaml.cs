using DraneTro.Mobile.ViewModels.Payment;

namespace DraneTro.Mobile.Views.Payment;

public partial class PaymentSheetView : ContentView
{
	private PaymentSheetViewModel? ViewModel => BindingContext as PaymentSheetViewModel;

	/// <summary>
	/// Layout comes from the XAML markup; InitializeComponent must run before any named element is
	/// touched.
	/// </summary>
	public PaymentSheetView()
	{
		InitializeComponent();
	}
}
