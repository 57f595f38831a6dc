/*
 * Three drawer menu values; Main is the default, being value zero.
 */
namespace DraneTro.Mobile.ViewModels.Main;

public enum DrawerMenu
{
    Main,
    Register,
    Settings
}
