namespace DraneTro.PrintAgent.Models;

/// <summary>The agent's verdict on the most recent offline-roster pull.</summary>
public enum OfflineRosterSyncResult
{
    /// <summary>
    /// Never means no pull has been tried yet.
    /// </summary>
    Never,
    Ok,
    Failed,
    NotEnabled,
}
