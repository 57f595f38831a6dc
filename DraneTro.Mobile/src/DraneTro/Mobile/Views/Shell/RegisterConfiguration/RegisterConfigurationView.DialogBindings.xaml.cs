/*
 * Builds the MAUI bindings for the register configuration dialogs as static factories, each
 * returning a new Binding, so every target element gets its own instance. Paths starting with
 * "Config." resolve against the view model's Config object, while the row bindings resolve against
 * each order type row item.
 */
using Microsoft.Maui.Controls;
using DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration;
using DraneTro.Mobile.Views.Base;

namespace DraneTro.Mobile.Views.Shell.RegisterConfiguration;

public partial class RegisterConfigurationView : BaseShellView<RegisterConfigurationViewModel>, IRegisterConfigurationView
{
    // Order types dialog (source: RegisterConfigurationViewModel)
    internal static BindingBase OrderTypesDialogOpenBinding()
        => new Binding("Config.IsOrderTypesDialogOpen");

    /// <summary>
    /// Dismissing the dialog and the footer Cancel button bind the same close command.
    /// </summary>
    internal static BindingBase OrderTypesDialogDismissBinding()
        => new Binding("Config.CloseOrderTypesCommand", BindingMode.OneWay);

    /// <summary>
    /// One-way, because the view only reads the row collection and never replaces it.
    /// </summary>
    internal static BindingBase OrderTypeRowsBinding()
        => new Binding("Config.OrderTypeRows", BindingMode.OneWay);

    // Order type row (source: OrderTypeToggleRow)
    internal static BindingBase OrderTypeLabelBinding()
        => new Binding("Label", BindingMode.OneWay);

    internal static BindingBase OrderTypeNeedsOnlineOrderingBinding()
        => new Binding("NeedsOnlineOrdering", BindingMode.OneWay);

    /// <summary>
    /// No mode is given, so the target property's default mode applies; on a two-way toggle,
    /// flipping it writes back to the row's IsOn.
    /// </summary>
    internal static BindingBase OrderTypeIsOnBinding()
        => new Binding("IsOn");

    internal static BindingBase OrderTypeIsUnlockedBinding()
        => new Binding("IsUnlocked", BindingMode.OneWay);

    // Order types dialog footer (source: RegisterConfigurationViewModel)
    internal static BindingBase OrderTypesSaveFailedBinding()
        => new Binding("Config.OrderTypes.SaveFailed");

    internal static BindingBase OrderTypesCancelBinding()
        => new Binding("Config.CloseOrderTypesCommand", BindingMode.OneWay);

    internal static BindingBase SaveOrderTypesBinding()
        => new Binding("Config.SaveOrderTypesCommand", BindingMode.OneWay);

    /// <summary>
    /// Read-only flag, so the view never writes CanSave back.
    /// </summary>
    internal static BindingBase OrderTypesCanSaveBinding()
        => new Binding("Config.OrderTypes.CanSave", BindingMode.OneWay);

    // Payment methods dialog (source: RegisterConfigurationViewModel)
    internal static BindingBase PaymentMethodsDialogOpenBinding()
        => new Binding("Config.IsPaymentMethodsDialogOpen");

    /// <summary>
    /// Uses the same dialog pattern as order types, with its own close command.
    /// </summary>
    internal static BindingBase PaymentMethodsDialogDismissBinding()
        => new Binding("Config.ClosePaymentMethodsCommand", BindingMode.OneWay);
}
