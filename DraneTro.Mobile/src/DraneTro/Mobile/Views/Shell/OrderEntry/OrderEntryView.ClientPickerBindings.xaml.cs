/*
 * Builds compiled, typed bindings that connect the order-entry view to properties of
 * OrderEntryViewModel. Each factory takes the markup's BindingExtension and returns a TypedBinding
 * with three parts: a getter, an optional setter, and a list of property-change handlers. Most
 * bindings are read-only and watch a single property on the view model. The email and submit-error
 * bindings instead reach through the nested ClientPicker object and can write back to it. Because
 * every factory is static and keeps no state, each one can be called for any number of view
 * instances.
 */
namespace DraneTro.Mobile.Views.Shell.OrderEntry;

using Microsoft.Maui.Controls.Xaml;
using DraneTro.Core.ViewModels.OrderEntry;

public partial class OrderEntryView : global::DraneTro.Mobile.Views.Base.BaseShellView<global::DraneTro.Mobile.ViewModels.Shell.OrderEntry.OrderEntryHostViewModel>, global::DraneTro.Mobile.Views.Shell.OrderEntry.IOrderEntryView {
    /// <summary>
    /// This binding works two ways for the client email field. The handler list holds two entries,
    /// so the binding listens for "ClientPicker" on the view model and for "FormEmail" on the
    /// current picker. If the picker object is replaced, the binding reads the value again from the
    /// new one. When ClientPicker is null, the getter yields null and the null-conditional
    /// assignment in the setter writes nothing. Of the extension's settings, only Mode is copied;
    /// the others are not applied to this binding.
    /// </summary>
    internal static global::Microsoft.Maui.Controls.BindingBase ayq(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension) {
        // The setter is static, so it captures nothing. It receives the source and the new value
        // from the binding at the moment of writing.
        global::System.Action<OrderEntryViewModel, string> propertySetter = static (source, value) => source.ClientPicker?.FormEmail = value;
        return new global::Microsoft.Maui.Controls.Internals.TypedBinding<OrderEntryViewModel, string>(static source => (source.ClientPicker?.FormEmail, true), propertySetter, [new(static source => source, "ClientPicker"), new(static source => source.ClientPicker, "FormEmail")]) { Mode = extension.Mode };
    }

    /// <summary>
    /// The setter is null, so values flow only from the view model to the view. The single handler
    /// listens for a change notification named "HasClientEmailError" on the view model itself.
    /// </summary>
    internal static global::Microsoft.Maui.Controls.BindingBase ayr(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension) => new global::Microsoft.Maui.Controls.Internals.TypedBinding<OrderEntryViewModel, bool>(static source => (source.HasClientEmailError, true), null, [new(static source => source, "HasClientEmailError")]);

    internal static global::Microsoft.Maui.Controls.BindingBase ays(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension) => new global::Microsoft.Maui.Controls.Internals.TypedBinding<OrderEntryViewModel, bool>(static source => (source.ShowClientContactHint, true), null, [new(static source => source, "ShowClientContactHint")]);

    internal static global::Microsoft.Maui.Controls.BindingBase ayt(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension) => new global::Microsoft.Maui.Controls.Internals.TypedBinding<OrderEntryViewModel, bool>(static source => (source.HasNewClientCardHint, true), null, [new(static source => source, "HasNewClientCardHint")]);

    internal static global::Microsoft.Maui.Controls.BindingBase ayu(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension) => new global::Microsoft.Maui.Controls.Internals.TypedBinding<OrderEntryViewModel, string>(static source => (source.NewClientCardHint, true), null, [new(static source => source, "NewClientCardHint")]);

    /// <summary>
    /// This binding follows the same two-level path as ayw. Here, however, the extension's
    /// Converter is copied, so the markup can turn SubmitError into another target type. The
    /// extension's Mode is not copied.
    /// </summary>
    internal static global::Microsoft.Maui.Controls.BindingBase ayv(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension) {
        global::System.Action<OrderEntryViewModel, string> propertySetter = static (source, value) => source.ClientPicker?.SubmitError = value;
        return new global::Microsoft.Maui.Controls.Internals.TypedBinding<OrderEntryViewModel, string>(static source => (source.ClientPicker?.SubmitError, true), propertySetter, [new(static source => source, "ClientPicker"), new(static source => source.ClientPicker, "SubmitError")]) { Converter = extension.Converter };
    }

    /// <summary>
    /// This binding has the same getter, setter and handlers as ayv. It does not read the extension
    /// at all, so no converter or mode from the markup reaches it.
    /// </summary>
    internal static global::Microsoft.Maui.Controls.BindingBase ayw(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension) => new global::Microsoft.Maui.Controls.Internals.TypedBinding<OrderEntryViewModel, string>(static source => (source.ClientPicker?.SubmitError, true), static (source, value) => source.ClientPicker?.SubmitError = value, [new(static source => source, "ClientPicker"), new(static source => source.ClientPicker, "SubmitError")]);

    /// <summary>
    /// The next several factories expose the staged client's details for display. Each one is
    /// read-only and reacts only when its named property is raised on the view model.
    /// </summary>
    internal static global::Microsoft.Maui.Controls.BindingBase ayx(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension) => new global::Microsoft.Maui.Controls.Internals.TypedBinding<OrderEntryViewModel, bool>(static source => (source.IsClientAttachedMode, true), null, [new(static source => source, "IsClientAttachedMode")]);

    internal static global::Microsoft.Maui.Controls.BindingBase ayy(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension) => new global::Microsoft.Maui.Controls.Internals.TypedBinding<OrderEntryViewModel, string>(static source => (source.StagedClientName, true), null, [new(static source => source, "StagedClientName")]);

    internal static global::Microsoft.Maui.Controls.BindingBase ayz(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension) => new global::Microsoft.Maui.Controls.Internals.TypedBinding<OrderEntryViewModel, string>(static source => (source.StagedClientPhoneDisplay, true), null, [new(static source => source, "StagedClientPhoneDisplay")]);

    /// <summary>
    /// HasStagedClientPhone is bound separately from StagedClientPhoneDisplay. The view can
    /// therefore toggle visibility without testing the display string itself.
    /// </summary>
    internal static global::Microsoft.Maui.Controls.BindingBase aza(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension) => new global::Microsoft.Maui.Controls.Internals.TypedBinding<OrderEntryViewModel, bool>(static source => (source.HasStagedClientPhone, true), null, [new(static source => source, "HasStagedClientPhone")]);

    internal static global::Microsoft.Maui.Controls.BindingBase azb(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension) => new global::Microsoft.Maui.Controls.Internals.TypedBinding<OrderEntryViewModel, bool>(static source => (source.StagedClientHasCard, true), null, [new(static source => source, "StagedClientHasCard")]);

    internal static global::Microsoft.Maui.Controls.BindingBase azc(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension) => new global::Microsoft.Maui.Controls.Internals.TypedBinding<OrderEntryViewModel, string>(static source => (source.StagedClientCardName, true), null, [new(static source => source, "StagedClientCardName")]);

    /// <summary>
    /// This binding exposes the command object rather than calling it. The target control invokes
    /// it and checks its CanExecute state.
    /// </summary>
    internal static global::Microsoft.Maui.Controls.BindingBase azd(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension) => new global::Microsoft.Maui.Controls.Internals.TypedBinding<OrderEntryViewModel, global::CommunityToolkit.Mvvm.Input.IRelayCommand>(static source => (source.DetachClientCommand, true), null, [new(static source => source, "DetachClientCommand")]);

    internal static global::Microsoft.Maui.Controls.BindingBase aze(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension) => new global::Microsoft.Maui.Controls.Internals.TypedBinding<OrderEntryViewModel, string>(static source => (source.ClientSaveWarning, true), null, [new(static source => source, "ClientSaveWarning")]);

    internal static global::Microsoft.Maui.Controls.BindingBase azf(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension) => new global::Microsoft.Maui.Controls.Internals.TypedBinding<OrderEntryViewModel, bool>(static source => (source.HasClientSaveWarning, true), null, [new(static source => source, "HasClientSaveWarning")]);

    internal static global::Microsoft.Maui.Controls.BindingBase azg(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension) => new global::Microsoft.Maui.Controls.Internals.TypedBinding<OrderEntryViewModel, bool>(static source => (source.IsAddressListVisible, true), null, [new(static source => source, "IsAddressListVisible")]);

    internal static global::Microsoft.Maui.Controls.BindingBase azh(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension) => new global::Microsoft.Maui.Controls.Internals.TypedBinding<OrderEntryViewModel, bool>(static source => (source.HasNoAddresses, true), null, [new(static source => source, "HasNoAddresses")]);

    /// <summary>
    /// The handler fires only when the ClientAddresses property itself is replaced. Rows added to
    /// or removed from the same collection are reported through the collection's own
    /// CollectionChanged events, not through this binding.
    /// </summary>
    internal static global::Microsoft.Maui.Controls.BindingBase azi(global::Microsoft.Maui.Controls.Xaml.BindingExtension extension) => new global::Microsoft.Maui.Controls.Internals.TypedBinding<OrderEntryViewModel, global::System.Collections.ObjectModel.ObservableCollection<ClientAddressRow>>(static source => (source.ClientAddresses, true), null, [new(static source => source, "ClientAddresses")]);
}
