using DraneTro.Contracts.Printer;
 
namespace DraneTro.Core.Services.Printing;
 
/// <summary>
/// One line of a kitchen ticket as the terminal sees it locally. Kept
/// separate from the API's DTO so the printing code isn't coupled to the
/// HTTP client.
/// </summary>
public sealed record LocalKitchenTicketItem(
    string Name,
    int Quantity,
    IReadOnlyList<string> Modifiers,
    string Station,
    string Note,
    int? Course = null);
 
/// <summary>
/// What actually reached paper. <see cref="RequiresAttention"/> means at
/// least one wanted document, mostly the kitchen slip, did not - the caller
/// should surface that rather than assume all is well, because the order WAS
/// sent and the POS told the diner it had been.
/// </summary>
public sealed record LocalPrintOutcome(
    LocallyPrintedDocuments Printed,
    IReadOnlyList<string> FailedStations,
    bool RequiresAttention)
{
    /// <summary>
    /// The shared "nothing printed" result has no failed stations and RequiresAttention set to
    /// false, so returning it never raises a warning for staff. It therefore means that nothing
    /// failed, not that something went wrong; a caller whose printing actually failed has to build
    /// its own outcome with the failed stations listed and the flag set. One static instance can be
    /// shared safely because its station list is an empty array.
    /// </summary>
    public static readonly LocalPrintOutcome NothingPrinted =
        new(LocallyPrintedDocuments.None, Array.Empty<string>(), false);
}
 
/// <summary>
/// Printing that happens next to the printer rather than on the server - so
/// a cashless terminal still gets its kitchen ticket when the network dies,
/// and so the server does not need to know where each printer is.
/// </summary>
public interface ILocalPrintService
{
    /// <summary>
    /// Whether this installation can print kitchen tickets itself.
    /// </summary>
    bool HandlesKitchenTickets { get; }
 
    /// <summary>
    /// Prints every kitchen ticket a send should produce. Quiet about its own
    /// failures: a missing or offline kitchen printer must not block the
    /// diner's order.
    /// </summary>
    Task<LocalPrintOutcome> PrintKitchenTicketsAsync(LocalKitchenTicket ticket, CancellationToken ct = default);

    /// <summary>
    /// Whether this installation can print pre-check slips itself.
    /// </summary>
    bool HandlesPreChecks { get; }
 
    /// <summary>Prints one guest check. False when nothing is wired.</summary>
    Task<bool> PrintPreCheckAsync(LocalPreCheck preCheck, CancellationToken ct = default);
 
    /// <summary>
    /// Whether this installation can punch a legal receipt itself. Read it
    /// BEFORE building the receipt.
    /// </summary>
    bool HandlesFiscalReceipts { get; }
 
    /// <summary>
    /// Prints the legal receipt next to the cash unit and reports the numbers
    /// it came back with - the caller stamps them onto the order.
    /// </summary>
    Task<LocalFiscalOutcome> PrintFiscalReceiptAsync(LocalFiscalReceipt receipt, CancellationToken ct = default);
 
    /// <summary>
    /// Fiscal journal reads and re-punch. Defaults to the no-op journal;
    /// services that keep a journal override this.
    /// </summary>
    IFiscalJournal Journal => NullFiscalJournal.Instance;
}
