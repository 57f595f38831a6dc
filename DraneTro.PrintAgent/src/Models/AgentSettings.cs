using System;
using System.Text.Json;

namespace DraneTro.PrintAgent.Models;

public class AgentSettings
{
    public string BackendUrl { get; set; } = string.Empty;
    public string ServerInput { get; set; } = string.Empty;
    public string AgentKey { get; set; } = string.Empty;
    /// <summary>
    /// Stays Guid.Empty until set.
    /// </summary>
    public Guid DeviceId { get; set; }
    public string DeviceName { get; set; } = string.Empty;
}

/// <summary>One staff card snapshot for offline login.</summary>
public sealed record OfflineRosterEntry(string StaffId, string Name, DateTime ExpiresAtUtc);

/// <summary>Full staff credential for offline mode:
/// the PIN verifier plus enough of the user info payload to open a session
/// without the server.</summary>
public sealed record OfflinePinEntry(
    string StaffId,
    string Name,
    DateTime ExpiresAtUtc,
    string PinHash,
    JsonElement User,
    int ServerFailedAttempts);
