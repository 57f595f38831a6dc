/*
 * Carries a stored printer configuration outward, adding its id, organization, active flag,
 * creation time and optional agent device details to the creation fields.
 */
namespace DraneTro.Contracts.Printer;

/// <summary>
/// CodePage, TextEncoding and PaperWidthMm come last with null defaults, so positional construction
/// may leave them out.
/// </summary>
public record PrinterConfigDto(
    Guid Id,
    Guid OrganizationId,
    string Name,
    PrinterRole Role,
    FiscalPrinterVendor? FiscalVendor,
    KitchenPrinterVendor? KitchenVendor,
    ConnectionType ConnectionType,
    string? Host,
    int? Port,
    string? ComPort,
    int? BaudRate,
    string? StationName,
    bool IsDefault,
    bool IsActive,
    Guid? DesignatedAgentDeviceId,
    string? AgentDeviceName,
    string? AgentKey,
    DateTime CreatedAt,
    byte? CodePage = null,
    int? TextEncoding = null,
    int? PaperWidthMm = null);
