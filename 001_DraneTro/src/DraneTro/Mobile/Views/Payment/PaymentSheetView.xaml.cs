namespace DraneTro.Mobile.Views.Payment;

public partial class PaymentSheetView : ContentView
{
	/// <summary>
	/// Layout comes from the XAML markup; InitializeComponent must run before any named element is
	/// touched.
	/// </summary>
	public PaymentSheetView()
	{
		InitializeComponent();
	}
}
