/*
 * Immutable records for the agent's data: pending jobs, a generic response wrapper, agent
 * configuration with kitchen and fiscal printers, and command flags. Parameter defaults let
 * trailing fields be omitted.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace DraneTro.PrintAgent.Services;

// ==========================================
// AUXILIAR
// ==========================================
public record PendingJob(Guid Id, string Type, string Payload, Guid? PrinterConfigId = null);

/// <summary>
/// Data and Error are both nullable, so a response may carry either one, both or neither.
/// </summary>
public record ApiResponse<T>(T? Data, object? Error);

// ==========================================
// CONFIGURACIÓN
// ==========================================
public record AgentConfigDto(
    string AgentKey,
    int PollingIntervalSeconds,
    string FiscalVendor,
    string FiscalConnectionType,
    string? FiscalHost,
    int? FiscalPort,
    string? FiscalComPort,
    int? FiscalBaudRate,
    List<KitchenPrinterDto> KitchenPrinters,
    List<FiscalPrinterDto>? FiscalPrinters = null
);

/// <summary>
/// Its connection fields mirror AgentConfigDto's single Fiscal* fields, and PrinterConfigId is the
/// same kind of id a PendingJob may carry.
/// </summary>
public record FiscalPrinterDto(
    Guid PrinterConfigId,
    string Vendor,
    string ConnectionType,
    string? Host,
    int? Port,
    string? ComPort,
    int? BaudRate = null
);

// ==========================================
// ESTADO Y COMANDOS
// ==========================================
public record AgentCommandsDto(
    bool ScanRequested,
    bool DisconnectRequested = false,
    bool IsActive = true
);
