/*
 * Defines the payment record for local fiscal receipts and a local print service that handles
 * nothing. Every capability flag is false, and every print call completes at once with a
 * not-printed result.
 */
namespace DraneTro.Core.Services.Printing;

public sealed record LocalFiscalPayment(string Method, decimal Amount);

public sealed class NoLocalPrintService : ILocalPrintService
{
    public bool HandlesKitchenTickets => false;
    public bool HandlesPreChecks => false;
    public bool HandlesFiscalReceipts => false;

    public Task<bool> PrintPreCheckAsync(LocalPreCheck preCheck, CancellationToken ct = default)
        => Task.FromResult(false);

    public Task<LocalPrintOutcome> PrintKitchenTicketsAsync(LocalKitchenTicket ticket, CancellationToken ct = default)
        => Task.FromResult(LocalPrintOutcome.NothingPrinted);

    public Task<LocalFiscalOutcome> PrintFiscalReceiptAsync(LocalFiscalReceipt receipt, CancellationToken ct = default)
        => Task.FromResult(LocalFiscalOutcome.NotPrinted);
}
