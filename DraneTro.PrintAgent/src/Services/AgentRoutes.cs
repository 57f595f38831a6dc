namespace DraneTro.PrintAgent.Services;

/// <summary>Agent endpoints for the offline staff list and PIN attempt reports.</summary>
internal static class AgentRoutes
{
    /// <summary>
    /// Paths are relative, with no leading slash, to be joined onto the server base address.
    /// </summary>
    public const string OfflineStaffList = "api/printers/agent-offline-staff-list";
    public const string OfflinePinAttempts = "api/printers/agent-offline-pin-attempts";
}
