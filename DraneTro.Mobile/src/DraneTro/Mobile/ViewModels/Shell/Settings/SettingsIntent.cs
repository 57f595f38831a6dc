/*
 * Carries which settings page to open; the profile page is the fallback.
 */
using DraneTro.Mobile.ViewModels.Base;

namespace DraneTro.Mobile.ViewModels.Shell.Settings;

public class SettingsIntent : BaseIntent
{
    public SettingsPage Page { get; init; }
}
