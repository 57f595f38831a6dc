/*
 * Builds new MAUI bindings on each call, so no two targets share one Binding object. Each path is
 * resolved against the target's BindingContext: the check and group bindings expect a row item,
 * and the confirm and pay-sheet bindings expect the VirtualRegisterViewModel.
 */
using Microsoft.Maui.Controls;
using DraneTro.Mobile.ViewModels.Payment;
using DraneTro.Mobile.ViewModels.Shell.VirtualRegister;
using DraneTro.Mobile.Views.Base;

namespace DraneTro.Mobile.Views.Shell.VirtualRegister;

public partial class VirtualRegisterView : BaseShellView<VirtualRegisterViewModel>, IVirtualRegisterView
{
    internal static BindingBase CreateCheckExpandedBinding()
    {
        // OneWay mode means changes on the target never write IsExpanded back to the row.
        return new Binding(nameof(OpenCheckRow.IsExpanded), BindingMode.OneWay);
    }

    internal static BindingBase CreateCheckPayErrorBinding(IValueConverter converter = null)
    {
        // No mode is given, so the target property's default mode applies; a null converter passes
        // PayError through unchanged.
        return new Binding(nameof(OpenCheckRow.PayError), converter: converter);
    }

    internal static BindingBase CreateGroupSinglePayErrorBinding(IValueConverter converter = null)
    {
        // The dotted path reads PayError from the group's Single row and re-resolves when Single
        // is replaced.
        return new Binding($"{nameof(CheckGroupRow.Single)}.{nameof(OpenCheckRow.PayError)}", converter: converter);
    }

    internal static BindingBase CreateConfirmVisibleBinding()
    {
        return new Binding(nameof(VirtualRegisterViewModel.ConfirmVisible));
    }

    internal static BindingBase CreateConfirmMessageBinding()
    {
        return new Binding(nameof(VirtualRegisterViewModel.ConfirmMessage));
    }

    internal static BindingBase CreateConfirmNoCommandBinding()
    {
        return new Binding(nameof(VirtualRegisterViewModel.ConfirmNoCommand), BindingMode.OneWay);
    }

    internal static BindingBase CreateConfirmButtonTextBinding()
    {
        return new Binding(nameof(VirtualRegisterViewModel.ConfirmButtonText));
    }

    internal static BindingBase CreateConfirmYesCommandBinding()
    {
        return new Binding(nameof(VirtualRegisterViewModel.ConfirmYesCommand), BindingMode.OneWay);
    }

    internal static BindingBase CreatePaySheetOpenBinding()
    {
        // Follows IsAnyOpen through PaySheet, so replacing the sheet object also updates the
        // target.
        return new Binding($"{nameof(VirtualRegisterViewModel.PaySheet)}.{nameof(PaymentSheetViewModel.IsAnyOpen)}", BindingMode.OneWay);
    }

    internal static BindingBase CreatePaySheetBinding()
    {
        return new Binding(nameof(VirtualRegisterViewModel.PaySheet), BindingMode.OneWay);
    }
}
