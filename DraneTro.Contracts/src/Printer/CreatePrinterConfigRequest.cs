/*
 * Defines the input for creating a printer configuration, with DataAnnotations attributes marking
 * Name, Role and ConnectionType as required.
 */
using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Printer;

/// <summary>
/// Trailing parameters have defaults, so callers may leave out IsDefault, CodePage, TextEncoding
/// and PaperWidthMm.
/// </summary>
public record CreatePrinterConfigRequest(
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
    bool IsDefault = false,
    byte? CodePage = null,
    int? TextEncoding = null,
    int? PaperWidthMm = null);
