using DraneTro.Contracts.Printer;

namespace DraneTro.Core.Services.Printing;

/// <summary>
/// The rule that decides whether receipts go to the fiscal printer.
///
/// It lives in one place because the question is asked more than once and the answers
/// must not be able to disagree. A fiscal printer only counts while it is active.
///
/// A fiscal printer that is switched off makes no law: with no active fiscal printer the
/// receipt takes the non-fiscal route.
/// </summary>
public static class FiscalReceiptMode
{
    /// <summary>
    /// True only when an active fiscal printer exists and the configured receipt printer, if it
    /// resolves, is one of them. An id that matches no printer falls back to the fiscal route.
    /// </summary>
    public static bool IsActive(IReadOnlyCollection<PrinterConfigDto> printers, Guid? receiptPrinterId)
    {
        // With no active fiscal printer the answer is false whatever the receipt setting says.
        if (!printers.Any(IsActiveFiscal))
            return false;

        // A null id and an id not in the list both leave routed null, and both count as fiscal.
        var routed = receiptPrinterId is { } id
            ? printers.FirstOrDefault(p => p.Id == id)
            : null;

        return routed is null || IsActiveFiscal(routed);
    }

    private static bool IsActiveFiscal(PrinterConfigDto? p) =>
        p is not null && p.Role == PrinterRole.Fiscal && p.IsActive;

    /// <summary>
    /// The active fiscal printer for order-scoped routing: the earliest created one, ties broken by id.
    /// </summary>
    public static PrinterConfigDto? PrimaryFiscalPrinter(IEnumerable<PrinterConfigDto> printers)
        => printers
            .Where(IsActiveFiscal)
            .OrderBy(p => p.CreatedAt)
            .ThenBy(p => p.Id)
            .FirstOrDefault();

    /// <summary>
    /// The receipt-printer settings value to write after a device is designated fiscal, or
    /// <c>null</c> when no change is needed. A setting that already points at an active fiscal
    /// printer stays; any other existing receipt printer is replaced by the new fiscal device.
    /// </summary>
    public static Guid? ReceiptPrinterAfterBecomingFiscal(
        IReadOnlyCollection<PrinterConfigDto> printers,
        Guid newFiscalPrinterId,
        string? receiptPrinterSetting)
    {
        // An unparsable setting, including an empty string, yields no existing receipt printer.
        var existingReceipt = Guid.TryParse(receiptPrinterSetting, out var id)
            ? printers.FirstOrDefault(p => p.Id == id)
            : null;

        // Unset, or pointing at a printer that has gone missing — repoint it. Never leave the
        // restaurant with no receipt printer just because an old setting went stale.
        if (receiptPrinterSetting is null or { Length: > 0 } && existingReceipt is null)
        {
            // Prefer an already active fiscal printer other than the new one, so a second fiscal
            // device does not take over the receipt route.
            var other = PrimaryFiscalPrinter(printers.Where(p => p.Id != newFiscalPrinterId));
            return other?.Id ?? newFiscalPrinterId;
        }

        // Null here means "write nothing"; any non-fiscal or inactive receipt printer is replaced.
        return existingReceipt is not null && IsActiveFiscal(existingReceipt)
            ? null
            : newFiscalPrinterId;
    }
}
