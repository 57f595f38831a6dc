/*
 * Creates the payment sheet view and loads its XAML-defined layout.
 */
using DraneTro.Mobile.ViewModels.Payment;

namespace DraneTro.Mobile.Views.Payment;

public partial class PaymentSheetView : ContentView
{
    public PaymentSheetView()
    {
        // Must run first so named XAML elements exist before use.
        this.InitializeComponent();
    }
}
