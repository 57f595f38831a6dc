namespace DraneTro.Contracts.Identity;


/// <summary>
/// EnabledByName and LastSyncAt are null when unknown or never synced.
/// </summary>
public record OfflineSignInDeviceDto(
    Guid Id,
    string DeviceId,
    string DeviceName,
    DateTime EnabledAt,
    string? EnabledByName,
    DateTime? LastSyncAt);
/// <summary>
/// Well-known device-binding identifiers for binding rows that were
/// not enrolled as a workstation.
/// </summary>
public static class OfflineSignInDeviceIds
{
    /// <summary>Desktop-agent installs, keyed by agentId.</summary>
    public const string AgentPrefix = "agent:";

    /// <summary>
    /// Format "N" gives 32 hex digits without hyphens, so ids look like "agent:" followed by 32
    /// characters.
    /// </summary>
    public static string ForAgent(Guid agentId) => AgentPrefix + agentId.ToString("N");
}
