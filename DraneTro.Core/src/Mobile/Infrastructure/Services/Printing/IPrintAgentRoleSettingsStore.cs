namespace DraneTro.Mobile.Infrastructure.Services.Printing;

/// <summary>
/// Device-owned Print Agent role settings. Mirrors
/// <see cref="DraneTro.Core.Services.Settings.IDeviceSettingsService"/>: one JSON blob in the
/// platform settings store, no entity pipeline involved.
/// </summary>
public interface IPrintAgentRoleSettingsStore
{
    /// <summary>Loads the settings; a missing or corrupt blob yields the defaults.</summary>
    PrintAgentRoleSettings Load();

    /// <summary>
    /// Saves the settings. Throws when the underlying store refuses the write, so the caller
    /// never reports a save that did not happen.
    /// </summary>
    void Save(PrintAgentRoleSettings settings);
}
