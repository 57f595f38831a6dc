/*
 * Immutable record payloads for a fiscal report print job and for the fiscal day's status; they
 * hold data only.
 */
namespace DraneTro.Contracts.Printer;

public record FiscalReportJobData(DateTime RequestedAtLocal, string? CashierName = null);

public record FiscalDayStatusDto(
    bool HasFiscalPrinter,
    bool RequiresClose,
    bool IsDayOpen,
    DateOnly? OpenDayLocal,
    DateTime? LastReportAt,
    string? LastReportNumber);
