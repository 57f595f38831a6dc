/*
 * Immutable records exchanged with printer agents: heartbeat state, downloadable agent
 * configuration, pending command flags, posted scan results, agent listings and reported LAN
 * addresses with a port.
 */
namespace DraneTro.Contracts.Printer;

/// <summary>
/// Callers that omit DeviceName and IsActive get null and false.
/// </summary>
public record AgentHeartbeatDto(bool IsConnected, DateTime? LastSeenAt, string? DeviceName = null, bool IsActive = false);

public record AgentConfigDownloadDto(string BackendUrl, string AgentKey, Guid DeviceId, string DeviceName);

/// Pending commands for an ACTIVE agent.
public record AgentCommandsDto(bool ScanRequested, bool DisconnectRequested, bool IsActive = true);

/// `ResultJson` is the JSON-serialized scan result.
public record AgentScanResultRequest(string ResultJson);

public record PrinterAgentDto(Guid Id, string DeviceName, bool IsActive, bool IsOnline, DateTime? LastSeenAt);

public record AgentLanEndpointDto(
    Guid AgentId,
    string DeviceName,
    IReadOnlyList<string> Addresses,
    int Port,
    DateTime ReportedAt);
