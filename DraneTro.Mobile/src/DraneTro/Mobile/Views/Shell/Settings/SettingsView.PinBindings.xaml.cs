/*
 * Creates typed bindings from SettingsViewModel to the settings view's PIN-change, PIN-saved and
 * printer-config values and commands. Each internal factory calls Typed with three parts: a getter
 * that returns the value and a success flag, an optional setter, and handler pairs that name the
 * object and property whose change notifications refresh the binding. Profile-backed bindings
 * watch both the view model's Profile property and the named property on Profile. That way, either
 * swapping the profile or editing it updates the target. Some factories copy Mode or Converter
 * from the supplied BindingExtension, and the others ignore it.
 */
using System;
using CommunityToolkit.Mvvm.Input;
using DraneTro.Mobile.Views.Base;
using DraneTro.Mobile.ViewModels.Shell.Settings;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Controls.Xaml;

namespace DraneTro.Mobile.Views.Shell.Settings;

public partial class SettingsView : BaseShellView<SettingsViewModel>, ISettingsView
{
    public SettingsView() : base()
    {
        this.InitializeComponent();
    }

    /// <summary>
    /// The handlers are used in the order given. In each pair, the function picks the notifying
    /// object from the view model and the string names the property on that object to observe.
    /// </summary>
    private static TypedBinding<SettingsViewModel, TProperty> Typed<TProperty>(
        Func<SettingsViewModel, (TProperty, bool)> getter,
        Action<SettingsViewModel, TProperty> setter,
        params Tuple<Func<SettingsViewModel, object>, string>[] handlers)
        => new TypedBinding<SettingsViewModel, TProperty>(getter, setter, handlers);

    /// <summary>
    /// The notifying source is the view model itself.
    /// </summary>
    private static Tuple<Func<SettingsViewModel, object>, string> OnViewModel(string property)
        => new Tuple<Func<SettingsViewModel, object>, string>(vm => vm, property);

    /// <summary>
    /// The notifying source is whatever Profile currently is. Pairing this with
    /// OnViewModel("Profile") keeps the watched object current when Profile is replaced.
    /// </summary>
    private static Tuple<Func<SettingsViewModel, object>, string> OnProfile(string property)
        => new Tuple<Func<SettingsViewModel, object>, string>(vm => vm.Profile, property);

    internal static BindingBase IsChangePinVisibleBinding(BindingExtension extension)
        => Typed<bool>(
            vm => (vm.IsChangePinVisible, true),
            (vm, value) => vm.IsChangePinVisible = value,
            OnViewModel("IsChangePinVisible"));

    internal static BindingBase PinBinding(BindingExtension extension)
    {
        // When Profile is null, the getter yields null but still reports success. The setter
        // silently drops any value written while Profile is null.
        var binding = Typed<string>(
            vm => (vm.Profile?.Pin, true),
            (vm, value) => { if (vm.Profile != null) vm.Profile.Pin = value; },
            OnViewModel("Profile"), OnProfile("Pin"));
        // Copying Mode lets the markup decide the direction, for example whether typed text is
        // written back to Profile.Pin.
        binding.Mode = extension.Mode;
        return binding;
    }

    internal static BindingBase PinConfirmBinding(BindingExtension extension)
    {
        var binding = Typed<string>(
            vm => (vm.Profile?.PinConfirm, true),
            (vm, value) => { if (vm.Profile != null) vm.Profile.PinConfirm = value; },
            OnViewModel("Profile"), OnProfile("PinConfirm"));
        binding.Mode = extension.Mode;
        return binding;
    }

    /// <summary>
    /// The first and second error-key bindings share one shape, but each call builds its own
    /// binding instance.
    /// </summary>
    internal static BindingBase PinErrorKeyFirstBinding(BindingExtension extension)
        => PinErrorKeyBinding(extension);

    internal static BindingBase PinErrorKeySecondBinding(BindingExtension extension)
        => PinErrorKeyBinding(extension);

    private static BindingBase PinErrorKeyBinding(BindingExtension extension)
    {
        var binding = Typed<string>(
            vm => (vm.Profile?.PinErrorKey, true),
            (vm, value) => { if (vm.Profile != null) vm.Profile.PinErrorKey = value; },
            OnViewModel("Profile"), OnProfile("PinErrorKey"));
        // This copies only the converter, not Mode, so the raw key reaches the target through
        // whatever conversion the markup supplied.
        binding.Converter = extension.Converter;
        return binding;
    }

    /// <summary>
    /// A null setter makes the binding read-only, which is the pattern used for every command
    /// binding here.
    /// </summary>
    internal static BindingBase CloseChangePinCommandBinding(BindingExtension extension)
        => Typed<IRelayCommand>(
            vm => (vm.CloseChangePinCommand, true),
            null,
            OnViewModel("CloseChangePinCommand"));

    internal static BindingBase PinSavingBinding(BindingExtension extension)
    {
        // Without a Profile, the value falls back to false, so the saving state reads as not
        // saving.
        var binding = Typed<bool>(
            vm => (vm.Profile?.PinSaving ?? false, true),
            (vm, value) => { if (vm.Profile != null) vm.Profile.PinSaving = value; },
            OnViewModel("Profile"), OnProfile("PinSaving"));
        binding.Converter = extension.Converter;
        return binding;
    }

    internal static BindingBase SavePinCommandBinding(BindingExtension extension)
        => Typed<IAsyncRelayCommand>(
            vm => (vm.SavePinCommand, true),
            null,
            OnViewModel("SavePinCommand"));

    /// <summary>
    /// This is read-only and reads false until a Profile exists. Unlike PinSaving, it takes neither
    /// Converter nor Mode from the extension.
    /// </summary>
    internal static BindingBase CanSavePinBinding(BindingExtension extension)
        => Typed<bool>(
            vm => (vm.Profile?.CanSavePin ?? false, true),
            null,
            OnViewModel("Profile"), OnProfile("CanSavePin"));

    internal static BindingBase IsPinSavedVisibleBinding(BindingExtension extension)
        => Typed<bool>(
            vm => (vm.IsPinSavedVisible, true),
            (vm, value) => vm.IsPinSavedVisible = value,
            OnViewModel("IsPinSavedVisible"));

    /// <summary>
    /// Like the PIN fields, writes are discarded while Profile is null.
    /// </summary>
    internal static BindingBase StaffIdBinding(BindingExtension extension)
        => Typed<string>(
            vm => (vm.Profile?.StaffId, true),
            (vm, value) => { if (vm.Profile != null) vm.Profile.StaffId = value; },
            OnViewModel("Profile"), OnProfile("StaffId"));

    internal static BindingBase ClosePinSavedCommandBinding(BindingExtension extension)
        => Typed<IRelayCommand>(
            vm => (vm.ClosePinSavedCommand, true),
            null,
            OnViewModel("ClosePinSavedCommand"));

    internal static BindingBase TryLockCommandBinding(BindingExtension extension)
        => Typed<IAsyncRelayCommand>(
            vm => (vm.TryLockCommand, true),
            null,
            OnViewModel("TryLockCommand"));

    /// <summary>
    /// The printer-config bindings use only view-model-level properties, so they do not depend on
    /// Profile being set.
    /// </summary>
    internal static BindingBase IsPrinterConfigVisibleBinding(BindingExtension extension)
        => Typed<bool>(
            vm => (vm.IsPrinterConfigVisible, true),
            (vm, value) => vm.IsPrinterConfigVisible = value,
            OnViewModel("IsPrinterConfigVisible"));

    internal static BindingBase PrinterConfigNameBinding(BindingExtension extension)
        => Typed<string>(
            vm => (vm.PrinterConfigName, true),
            (vm, value) => vm.PrinterConfigName = value,
            OnViewModel("PrinterConfigName"));
}
