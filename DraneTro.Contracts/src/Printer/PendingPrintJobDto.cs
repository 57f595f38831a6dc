/*
 * Immutable record carrying a print job's id, type, string payload and an optional printer
 * configuration id.
 */
namespace DraneTro.Contracts.Printer;

public record PendingPrintJobDto(
    Guid Id,
    PrintJobType Type,
    string Payload,
    Guid? PrinterConfigId = null);
