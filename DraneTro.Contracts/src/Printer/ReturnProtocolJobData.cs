/*
 * Immutable return protocol print-job payload: the original sale's identifiers and dates, the
 * return's kind, reason, total and per-item lines.
 */
namespace DraneTro.Contracts.Printer;

public record ReturnProtocolJobData(
    int    OriginalOrderNumber,
    string OriginalReceiptNumber,
    string DeviceUniqueNumber,
    DateTime SaleDate,
    DateTime ReturnDate,
    ReturnProtocolKind Kind,
    string Reason,
    decimal TotalReturnValue,
    List<ReturnProtocolLine> Lines,
    string? CashierName = null);

/// <summary>
/// One returned item: its name, returned quantity and the value returned for it.
/// </summary>
public record ReturnProtocolLine(string Name, int Quantity, decimal ReturnValue);
