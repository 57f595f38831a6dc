// MAUI also has a ShellSection type: the app's own enum is meant wherever the name is written.
global using ShellSection = DraneTro.Mobile.ViewModels.Main.ShellSection;

namespace DraneTro.Mobile.ViewModels.Main;

/// <summary>
/// The value IShellResumeState, ILockableShell and IShellNavigator pass around; reordering would
/// change any stored numeric values.
/// </summary>
public enum ShellSection
{
    Workspace,
    VirtualRegister,
    OrderHistory,
    Settings,
    NewOrder,
    Kds,
    SettingsGeneral,
    SettingsPrinters,
    SettingsUnsentOrders,
    RegisterConfiguration
}
