/*
 * PIN login page code-behind that can cancel the hardware back press, depending on its view model.
 */
using DraneTro.Mobile.ViewModels.Auth.PinLogin;

namespace DraneTro.Mobile.Views.Auth.PinLogin;

public partial class PinLoginPage : IPinLoginPage
{
    public PinLoginPage()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Returning true consumes the press when a PinLoginViewModel is bound with BlocksBack set;
    /// only otherwise is the base handler called.
    /// </summary>
    protected override bool OnBackButtonPressed()
        => BindingContext is PinLoginViewModel vm && vm.BlocksBack || base.OnBackButtonPressed();
}
