/*
 * Builds MAUI bindings for the settings view's edit-profile and change-password dialogs, each
 * factory returning a new Binding resolved against the element's binding context. Paths beginning
 * with "Profile." go through that context's Profile property. Because every call creates a fresh
 * Binding, separate elements never share one instance.
 */
using Microsoft.Maui.Controls;
using DraneTro.Mobile.ViewModels.Shell.Settings;
using DraneTro.Mobile.Views.Base;

namespace DraneTro.Mobile.Views.Shell.Settings;

public partial class SettingsView : BaseShellView<SettingsViewModel>, ISettingsView
{
    // Edit profile
    internal static BindingBase CloseEditProfileCommandBinding() =>
        new Binding("CloseEditProfileCommand");

    /// <summary>
    /// The caller's converter turns the EditSaving value into whatever the target property needs.
    /// </summary>
    internal static BindingBase EditSavingBinding(IValueConverter converter) =>
        new Binding("Profile.EditSaving", converter: converter);

    internal static BindingBase SaveProfileCommandBinding() =>
        new Binding("SaveProfileCommand");

    internal static BindingBase CanSaveEditBinding() =>
        new Binding("Profile.CanSaveEdit");

    // Change password
    internal static BindingBase IsChangePasswordVisibleBinding() =>
        new Binding("IsChangePasswordVisible");

    /// <summary>
    /// The caller picks the mode; with TwoWay, text typed into the field is written back to
    /// Profile.CurrentPw.
    /// </summary>
    internal static BindingBase CurrentPwBinding(BindingMode mode) =>
        new Binding("Profile.CurrentPw", mode);

    internal static BindingBase NewPwBinding(BindingMode mode) =>
        new Binding("Profile.NewPw", mode);

    internal static BindingBase ConfirmPwBinding(BindingMode mode) =>
        new Binding("Profile.ConfirmPw", mode);

    /// <summary>
    /// The converter receives the error key, not display text.
    /// </summary>
    internal static BindingBase PwErrorKeyBinding(IValueConverter converter) =>
        new Binding("Profile.PwErrorKey", converter: converter);

    internal static BindingBase CloseChangePasswordCommandBinding() =>
        new Binding("CloseChangePasswordCommand");

    internal static BindingBase PwSavingBinding(IValueConverter converter) =>
        new Binding("Profile.PwSaving", converter: converter);

    internal static BindingBase SavePasswordCommandBinding() =>
        new Binding("SavePasswordCommand");

    /// <summary>
    /// Path is read-only here, since no mode is passed.
    /// </summary>
    internal static BindingBase CanSavePasswordBinding() =>
        new Binding("Profile.CanSavePassword");
}
