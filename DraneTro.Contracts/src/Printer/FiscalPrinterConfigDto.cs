/*
 * Connection settings for a fiscal printer; the vendor and every address field (host, port, COM
 * port, baud rate) are nullable.
 */
using System;

namespace DraneTro.Contracts.Printer;

public record FiscalPrinterConfigDto(
    Guid PrinterConfigId,
    FiscalPrinterVendor? Vendor,
    ConnectionType ConnectionType,
    string? Host,
    int? Port,
    string? ComPort,
    int? BaudRate);
