/*
 * A MAUI content view whose constructor only loads its declared layout.
 */
using Microsoft.Maui.Controls;

namespace DraneTro.Mobile.Views.Payment;

public partial class PaymentTileView : ContentView
{
	public PaymentTileView()
	{
		// Named child elements stay unset until this call runs.
		InitializeComponent();
	}
}
