/*
 * Supplies static factories of typed bindings for the order entry view's dialogs, each built by
 * Binding.Create from a lambda over a view model property rather than a string path. The manual
 * price, remove line and tab rename factories expect an OrderEntryViewModel as source, while the
 * payment sheet factories expect an OrderEntryHostViewModel. When PaySheet is null, the open-state
 * binding yields false through its fallback and null values, so anything bound to it reads as
 * closed.
 */
namespace DraneTro.Mobile.Views.Shell.OrderEntry;

using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using DraneTro.Core.ViewModels.OrderEntry;
using DraneTro.Mobile.Views.Base;
using DraneTro.Mobile.ViewModels.Shell.OrderEntry;

public partial class OrderEntryView : BaseShellView<OrderEntryHostViewModel>, IOrderEntryView
{
    // Manual price dialog
    internal static BindingBase ManualPriceTitleBinding() =>
        Binding.Create(static (OrderEntryViewModel vm) => vm.ManualPriceTitle);

    /// <summary>
    /// The caller picks the mode, so an entry can push typed text back into ManualPriceText with
    /// TwoWay, for example; factories without a mode argument use the target property's default
    /// mode.
    /// </summary>
    internal static BindingBase ManualPriceTextBinding(BindingMode mode) =>
        Binding.Create(static (OrderEntryViewModel vm) => vm.ManualPriceText, mode);

    internal static BindingBase CancelManualPriceCommandBinding() =>
        Binding.Create(static (OrderEntryViewModel vm) => vm.CancelManualPriceCommand);

    internal static BindingBase ConfirmManualPriceCommandBinding() =>
        Binding.Create(static (OrderEntryViewModel vm) => vm.ConfirmManualPriceCommand);

    /// <summary>
    /// Passes CanConfirmManualPrice through as the view model reports it; the binding itself does
    /// no check.
    /// </summary>
    internal static BindingBase CanConfirmManualPriceBinding() =>
        Binding.Create(static (OrderEntryViewModel vm) => vm.CanConfirmManualPrice);

    // Remove line confirmation
    internal static BindingBase IsRemoveLineConfirmOpenBinding() =>
        Binding.Create(static (OrderEntryViewModel vm) => vm.IsRemoveLineConfirmOpen);

    internal static BindingBase RemoveLineNameBinding() =>
        Binding.Create(static (OrderEntryViewModel vm) => vm.RemoveLineName);

    internal static BindingBase CancelRemoveLineCommandBinding() =>
        Binding.Create(static (OrderEntryViewModel vm) => vm.CancelRemoveLineCommand);

    internal static BindingBase ConfirmRemoveLineCommandBinding() =>
        Binding.Create(static (OrderEntryViewModel vm) => vm.ConfirmRemoveLineCommand);

    // Tab rename dialog
    internal static BindingBase TabRenameOpenBinding() =>
        Binding.Create(static (OrderEntryViewModel vm) => vm.TabRenameOpen);

    /// <summary>
    /// As with the manual price text, the mode is left to the caller.
    /// </summary>
    internal static BindingBase TabRenameTextBinding(BindingMode mode) =>
        Binding.Create(static (OrderEntryViewModel vm) => vm.TabRenameText, mode);

    internal static BindingBase CancelTabRenameCommandBinding() =>
        Binding.Create(static (OrderEntryViewModel vm) => vm.CancelTabRenameCommand);

    internal static BindingBase ConfirmTabRenameCommandBinding() =>
        Binding.Create(static (OrderEntryViewModel vm) => vm.ConfirmTabRenameCommand);

    internal static BindingBase CanConfirmTabRenameBinding() =>
        Binding.Create(static (OrderEntryViewModel vm) => vm.CanConfirmTabRename);

    // Payment sheet
    internal static BindingBase PaySheetIsAnyOpenBinding() =>
        Binding.Create(
            static (OrderEntryHostViewModel vm) => vm.PaySheet?.IsAnyOpen,
            fallbackValue: false,
            targetNullValue: false);

    /// <summary>
    /// The target receives the PaySheet object itself, or null when none is set, since this binding
    /// has no fallback or null value, unlike the open-state one.
    /// </summary>
    internal static BindingBase PaySheetBinding() =>
        Binding.Create(static (OrderEntryHostViewModel vm) => vm.PaySheet);
}
