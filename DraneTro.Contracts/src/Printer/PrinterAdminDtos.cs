/*
 * Printer admin records: station-to-printer assignments with a nullable printer id, and per-device
 * print counts for autonomous terminals.
 */
namespace DraneTro.Contracts.Printer;

public record UpsertStationAssignmentRequest(string StationName, Guid? PrinterConfigId);

public record StationAssignmentDto(
    string StationName,
    Guid? PrinterConfigId
);

public record AutonomousTerminalDto(
    string DeviceId,
    DateTime LastPrintedAt,
    int TotalPrinted,
    int KitchenTickets,
    int PreChecks
);
