/*
 * Creates compiled, lambda-based bindings from a SettingsViewModel source to profile fields, app
 * details, the details-panel flag and the edit, password and PIN commands. Each static factory
 * returns a new binding object on every call.
 */
using Microsoft.Maui.Controls;
using DraneTro.Mobile.ViewModels.Shell.Settings;

namespace DraneTro.Mobile.Views.Shell.Settings;

public partial class SettingsView
{
    /// <summary>
    /// The null-conditional access yields null when Profile is null instead of throwing; every
    /// Profile?. factory below behaves the same way.
    /// </summary>
    internal static BindingBase CreateProfileLastNameBinding() =>
        Binding.Create(static (SettingsViewModel source) => source.Profile?.LastName);

    internal static BindingBase CreateProfileStaffIdBinding() =>
        Binding.Create(static (SettingsViewModel source) => source.Profile?.StaffId);

    /// <summary>
    /// Static lambdas cannot capture state, so the value depends only on the source they are given.
    /// </summary>
    internal static BindingBase CreateIsProfileDetailsOpenBinding1() =>
        Binding.Create(static (SettingsViewModel source) => source.IsProfileDetailsOpen);

    /// <summary>
    /// The explicit ICommand return type makes the binding's value type ICommand rather than the
    /// property's declared type.
    /// </summary>
    internal static BindingBase CreateOpenEditProfileCommandBinding() =>
        Binding.Create(static System.Windows.Input.ICommand (SettingsViewModel source) => source.OpenEditProfileCommand);

    /// <summary>
    /// This factory has the same path as CreateIsProfileDetailsOpenBinding1 but returns a separate
    /// binding instance.
    /// </summary>
    internal static BindingBase CreateIsProfileDetailsOpenBinding2() =>
        Binding.Create(static (SettingsViewModel source) => source.IsProfileDetailsOpen);

    internal static BindingBase CreateIsProfileDetailsOpenBinding3() =>
        Binding.Create(static (SettingsViewModel source) => source.IsProfileDetailsOpen);

    internal static BindingBase CreateProfileUserNameBinding() =>
        Binding.Create(static (SettingsViewModel source) => source.Profile?.UserName);

    internal static BindingBase CreateProfileEmailBinding() =>
        Binding.Create(static (SettingsViewModel source) => source.Profile?.Email);

    internal static BindingBase CreateProfileRoleNameBinding() =>
        Binding.Create(static (SettingsViewModel source) => source.Profile?.RoleName);

    internal static BindingBase CreateOpenChangePasswordCommandBinding() =>
        Binding.Create(static System.Windows.Input.ICommand (SettingsViewModel source) => source.OpenChangePasswordCommand);

    internal static BindingBase CreateOpenChangePinCommandBinding() =>
        Binding.Create(static System.Windows.Input.ICommand (SettingsViewModel source) => source.OpenChangePinCommand);

    /// <summary>
    /// From here on, the mode is set to OneWay, so target changes never write back. The factories
    /// above pass no mode and use the target property's default.
    /// </summary>
    internal static BindingBase CreateIsProfilePageBinding() =>
        Binding.Create(static (SettingsViewModel source) => source.IsProfilePage, BindingMode.OneWay);

    internal static BindingBase CreateUserNameBinding() =>
        Binding.Create(static (SettingsViewModel source) => source.UserName, BindingMode.OneWay);

    internal static BindingBase CreateOrganizationSlugBinding() =>
        Binding.Create(static (SettingsViewModel source) => source.OrganizationSlug, BindingMode.OneWay);

    internal static BindingBase CreateAppVersionBinding() =>
        Binding.Create(static (SettingsViewModel source) => source.AppVersion, BindingMode.OneWay);

    internal static BindingBase CreateDeviceIdBinding() =>
        Binding.Create(static (SettingsViewModel source) => source.DeviceId, BindingMode.OneWay);

    /// <summary>
    /// ServerUrl is passed through as read, with no formatting.
    /// </summary>
    internal static BindingBase CreateServerUrlBinding() =>
        Binding.Create(static (SettingsViewModel source) => source.ServerUrl, BindingMode.OneWay);
}
