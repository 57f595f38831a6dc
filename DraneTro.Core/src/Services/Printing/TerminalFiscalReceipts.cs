namespace DraneTro.Core.Services.Printing;

/// <summary>
/// How the activation point's attached fiscal printer ended up with a terminal's order – the
/// result of putting the receipt in front of the cashier.
/// </summary>
public sealed record TerminalFiscalResult(
    TerminalFiscalStatus Status,
    string? FiscalNumber = null,
    Guid? AttemptId = null,
    Guid? ReceiptId = null)
{
    /// <summary>
    /// Whether a receipt is now on paper: printed by this call, or printed by an earlier attempt
    /// that still awaits its report. An attempt whose outcome is unknown does not count.
    /// </summary>
    public bool OnPaper => Status is TerminalFiscalStatus.Printed or TerminalFiscalStatus.AlreadyPrinted;
}

/// <summary>
/// Fiscal printing for a terminal's sale, executed by the activation point.
/// 
/// A terminal knows nothing about a printer – it sends what it sells and how it is paid. This
/// finishes the job on the side the physical till is plugged into, and only there.
/// 
/// Every question is about the attempt recorded in the fiscal journal: a sale printed already is
/// remembered rather than sent to the printer a second time, and an attempt whose outcome is
/// unknown blocks another one until a cashier settles it.
/// </summary>
public sealed class TerminalFiscalReceipts
{
    private readonly ILocalPrintService printer;

    public TerminalFiscalReceipts(ILocalPrintService printer) => this.printer = printer;

    private IFiscalJournal Journal => printer.Journal;

    /// <summary>
    /// The open attempt for the order, or none when this activation point does not handle fiscal
    /// receipts.
    /// </summary>
    public Task<FiscalAttempt?> OpenAttemptAsync(Guid orderId) =>
        printer.HandlesFiscalReceipts ? Journal.GetOpenAsync(orderId) : Task.FromResult<FiscalAttempt?>(null);

    /// <summary>
    /// Puts a receipt in front of the cashier, once.
    /// 
    /// The journal settles the question before the printer is asked: an attempt already on
    /// paper, or one the cashier has to look at, is answered for rather than printed again.
    /// The receipt is built only once it is certain that it will be printed.
    /// </summary>
    public async Task<TerminalFiscalResult> PrintAsync(Guid orderId, Guid? receiptId, Func<LocalFiscalReceipt?> build, CancellationToken ct = default)
    {
        if (!printer.HandlesFiscalReceipts)
            return new(TerminalFiscalStatus.NotPrintedHere);

        // The journal is read before anything is built or printed, so a repeated call for the same
        // order never reaches the printer while an attempt is open.
        var existing = await Journal.GetOpenAsync(orderId);
        if (existing is not null && existing.AwaitsReport)
            return new(TerminalFiscalStatus.AlreadyPrinted, existing.FiscalNumber, existing.Id, existing.ReceiptId);
        // An uncertain attempt returns Blocked rather than printing again; only ResolveAsync can
        // close it.
        if (existing is not null && existing.IsUncertain)
            return new(TerminalFiscalStatus.Blocked, AttemptId: existing.Id, ReceiptId: existing.ReceiptId);

        // Built only after the journal checks, so a receipt is never constructed for an order that
        // will not print; a null receipt means nothing is recorded in the journal.
        var receipt = build();
        if (receipt is null)
            return new(TerminalFiscalStatus.NotPrintedHere);

        // The attempt is recorded before the printer is called, so a crash mid-print still leaves
        // an open attempt that the next call finds.
        var attempt = await Journal.BeginAsync(orderId, receiptId, receipt.Total);

        LocalFiscalOutcome outcome;
        try
        {
            outcome = await printer.PrintFiscalReceiptAsync(receipt, ct);
        }
        catch (Exception ex)
        {
            // Something lost contact mid-print. The printer may have the receipt either way, so
            // it stays uncertain and closed to another attempt until it is checked.
            await Journal.MarkUnknownAsync(attempt.Id, ex.Message);
            // The result carries the caller's receiptId, not the one stored on the attempt; the
            // two agree only if BeginAsync kept it unchanged.
            return new(TerminalFiscalStatus.Blocked, AttemptId: attempt.Id, ReceiptId: receiptId);
        }

        if (outcome.Printed)
        {
            await Journal.MarkPrintedAsync(attempt.Id, outcome.FiscalNumber);
            return new(TerminalFiscalStatus.Printed, outcome.FiscalNumber, attempt.Id, receiptId);
        }
        // Uncertain without Printed is treated like a lost connection: the attempt stays open and
        // blocks the order.
        if (outcome.Uncertain)
        {
            await Journal.MarkUnknownAsync(attempt.Id, outcome.Error);
            return new(TerminalFiscalStatus.Blocked, AttemptId: attempt.Id, ReceiptId: receiptId);
        }

        // Refused or absent. Either way it is recorded, and nothing is held back.
        await Journal.MarkFailedAsync(attempt.Id, outcome.Error);
        // A failed attempt is closed, so the next call for this order may begin a new one.
        return new(TerminalFiscalStatus.NotPrintedHere);
    }

    /// <summary>The receipt left the building on the activation point's till.</summary>
    public Task ReportedAsync(Guid attemptId) => Journal.MarkReportedAsync(attemptId);

    /// <summary>
    /// A cashier decided what the printer did with an attempt whose outcome was not known.
    ///
    /// Only an open, uncertain attempt is settled; anything else is left alone.
    /// </summary>
    public async Task ResolveAsync(Guid orderId, bool printed, string? fiscalNumber)
    {
        // Only the open attempt is considered; an order with no open attempt, or one already
        // printed, is left unchanged.
        var attempt = await Journal.GetOpenAsync(orderId);
        if (attempt is null || !attempt.IsUncertain)
            return;

        // A blank or whitespace-only fiscal number is stored as null, and any other is trimmed.
        if (printed)
            await Journal.MarkPrintedAsync(attempt.Id, string.IsNullOrWhiteSpace(fiscalNumber) ? null : fiscalNumber.Trim());
        else
            await Journal.MarkFailedAsync(attempt.Id, "Confirmed not printed after checking the device.");
    }
}
