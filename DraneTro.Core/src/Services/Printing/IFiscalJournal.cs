namespace DraneTro.Core.Services.Printing;

/// <summary>
/// The device's record of fiscal print attempts, written before and after each print so an
/// interrupted print is never repeated blindly.
/// </summary>
public interface IFiscalJournal
{
    /// <summary>The attempt for the order whose outcome is not settled yet, if any.</summary>
    Task<FiscalAttempt?> GetOpenAsync(Guid orderId);
    Task<FiscalAttempt> BeginAsync(Guid orderId, Guid? receiptId, decimal total);
    Task MarkPrintedAsync(Guid attemptId, string? fiscalNumber);
    Task MarkFailedAsync(Guid attemptId, string? error);
    Task MarkUnknownAsync(Guid attemptId, string? error);
    Task MarkReportedAsync(Guid attemptId);
}
