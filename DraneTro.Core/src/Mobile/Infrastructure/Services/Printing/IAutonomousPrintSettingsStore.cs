namespace DraneTro.Mobile.Infrastructure.Services.Printing;

/// <summary>
/// Device-owned settings for the zero-infrastructure print path (printing from this device
/// with no agent and no server). Mirrors <see cref="IPrintAgentRoleSettingsStore"/>: one JSON
/// blob in the platform settings store.
/// </summary>
public interface IAutonomousPrintSettingsStore
{
    /// <summary>Loads the settings; missing or corrupt storage yields the defaults.</summary>
    AutonomousPrintSettings Load();

    /// <summary>
    /// Saves the settings. Throws when the underlying store refuses the write.
    /// </summary>
    void Save(AutonomousPrintSettings settings);
}
