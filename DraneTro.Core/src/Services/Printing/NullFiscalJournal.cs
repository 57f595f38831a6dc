namespace DraneTro.Core.Services.Printing;

/// <summary>
/// Journal for a host that prints fiscally without a device journal behind it.
/// </summary>
/// <remarks>
/// It keeps nothing and refuses to open an attempt. <see cref="GetOpenAsync"/> always
/// returns null, so there is never an open attempt to recover.
/// </remarks>
public sealed class NullFiscalJournal : IFiscalJournal
{
    public static readonly NullFiscalJournal Instance = new();

    public Task<FiscalAttempt?> GetOpenAsync(Guid orderId) =>
        Task.FromResult<FiscalAttempt?>(null);

    /// <summary>
    /// Throws instead of returning a faulted task, so callers see the exception at the call itself.
    /// </summary>
    public Task<FiscalAttempt> BeginAsync(Guid orderId, Guid? receiptId, decimal total) =>
        throw new InvalidOperationException("This host does not print fiscal receipts.");

    /// <summary>
    /// The Mark methods accept any id and do nothing, since BeginAsync never hands one out.
    /// </summary>
    public Task MarkPrintedAsync(Guid attemptId, string fiscalNumber) => Task.CompletedTask;

    public Task MarkFailedAsync(Guid attemptId, string error) => Task.CompletedTask;

    public Task MarkUnknownAsync(Guid attemptId, string error) => Task.CompletedTask;

    public Task MarkReportedAsync(Guid attemptId) => Task.CompletedTask;
}
