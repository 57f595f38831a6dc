/*
 * Declares immutable records that carry printer and print-agent settings, with data-annotation
 * attributes marking the fields a validator should require.
 */
using System.ComponentModel.DataAnnotations;
namespace DraneTro.Contracts.Printer;

/// <summary>
/// Both vendor fields are nullable, so one record can describe either printer role. Flags that are
/// left out default to active and non-default, and the encoding and paper settings default to null.
/// </summary>
public record UpdatePrinterConfigRequest(
    [Required] string Name,
    [Required] PrinterRole Role,
    FiscalPrinterVendor? FiscalVendor,
    KitchenPrinterVendor? KitchenVendor,
    [Required] ConnectionType ConnectionType,
    string? Host,
    int? Port,
    string? ComPort,
    int? BaudRate,
    string? StationName,
    bool IsDefault   = false,
    bool IsActive    = true,
    byte? CodePage   = null,
    int?  TextEncoding = null,
    int?  PaperWidthMm = null
);

/// <summary>
/// DeviceName may be omitted and is then null.
/// </summary>
public record SetAgentDeviceRequest(
    [Required] Guid DeviceId,
    string? DeviceName = null);

/// <summary>
/// KitchenPrinters must always be passed, but FiscalPrinters may be omitted and then stays null.
/// </summary>
public record AgentConfigDto(
    string AgentKey,
    int PollingIntervalSeconds,
    FiscalPrinterVendor? FiscalVendor,
    ConnectionType? FiscalConnectionType,
    string? FiscalHost,
    int? FiscalPort,
    string? FiscalComPort,
    int? FiscalBaudRate,
    List<KitchenPrinterConfigDto> KitchenPrinters,
    List<FiscalPrinterConfigDto>? FiscalPrinters = null);
