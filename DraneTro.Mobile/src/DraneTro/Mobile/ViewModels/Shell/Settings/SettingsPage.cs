/*
 * Four settings pages; an unset value defaults to Profile, numbered zero.
 */
namespace DraneTro.Mobile.ViewModels.Shell.Settings;

public enum SettingsPage
{
    Profile,
    General,
    Printers,
    UnsentOrders
}
