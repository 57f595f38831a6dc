/*
 * Connection and output settings for a named kitchen station's printer; the last four parameters
 * default to null, so callers may omit them.
 */
namespace DraneTro.Contracts.Printer;

public record KitchenPrinterConfigDto(
    string StationName,
    KitchenPrinterVendor Vendor,
    ConnectionType ConnectionType,
    string? Host,
    int? Port,
    string? ComPort,
    int? BaudRate = null,
    byte? CodePage = null,
    int? TextEncoding = null,
    int? PaperWidthMm = null);
