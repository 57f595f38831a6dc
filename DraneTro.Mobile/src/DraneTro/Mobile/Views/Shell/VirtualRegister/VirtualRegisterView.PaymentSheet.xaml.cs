/*
 * Supplies the register view's workspace button column width and builds a payment sheet view. That
 * view's data comes from a "PaySheet" property on whatever binding context it inherits.
 */
#nullable disable
namespace DraneTro.Mobile.Views.Shell.VirtualRegister;

using global::System.Collections.ObjectModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Input;
using DraneTro.Mobile.ViewModels.Payment;
using DraneTro.Mobile.ViewModels.Shell.VirtualRegister;
using DraneTro.Mobile.Views.Base;
using DraneTro.Mobile.Views.Payment;

[XamlCompilation(XamlCompilationOptions.Skip)]
public partial class VirtualRegisterView : BaseShellView<VirtualRegisterViewModel>, IVirtualRegisterView
{
    protected override double WorkspaceButtonsColumnWidth => 120d;

    private static object CreatePaymentSheetView()
    {
        var paymentSheetView = new PaymentSheetView();
        // A fresh name scope keeps named elements inside the sheet from clashing with names in the
        // register view.
        NameScope.SetNameScope(paymentSheetView, new NameScope());
        // A binding set on BindingContext itself resolves against the parent's context.
        paymentSheetView.SetBinding(BindableObject.BindingContextProperty, new Binding("PaySheet"));
        return paymentSheetView;
    }
}
