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
