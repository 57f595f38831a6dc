/*
 * Checks that TerminalFiscalReceipts prints a fiscal receipt at most once per order by recording
 * each attempt in a SqliteFiscalJournal kept in a temporary folder. The printer is a Till that
 * counts requests and answers from a function, so each test decides what the printer says and can
 * tell from the count whether it was asked at all. The last test checks how
 * LocalFiscalReceiptBuilder splits a set across tax rates.
 */
using DraneTro.Contracts.Order;
using DraneTro.Core.Services.Printing;
using DraneTro.Mobile.Infrastructure.Services.Printing;
using Microsoft.Extensions.Logging.Abstractions;

namespace DraneTro.Tests.Core;

/// <summary>
/// A terminal's fiscal receipt, printed once: TerminalFiscalReceipts over the device's SQLite fiscal journal.
/// </summary>
public class FiscalReceiptTests : IDisposable
{
    readonly string _folder = Directory.CreateTempSubdirectory("fiscal-journal-").FullName;

    /// <summary>A till's printer that counts the receipts it is asked for and answers as told.</summary>
    sealed class Till(Func<LocalFiscalOutcome> answer) : ILocalPrintService
    {
        public int Asked;
        /// <summary>
        /// TerminalFiscalReceipts reaches the journal through this property, and each test sets a
        /// SqliteFiscalJournal here.
        /// </summary>
        public IFiscalJournal Journal { get; init; } = NullFiscalJournal.Instance;
        public bool HandlesKitchenTickets => false;
        public bool HandlesPreChecks => false;
        public bool HandlesFiscalReceipts => true;
        public Task<LocalPrintOutcome> PrintKitchenTicketsAsync(LocalKitchenTicket ticket, CancellationToken ct = default)
            => Task.FromResult(LocalPrintOutcome.NothingPrinted);
        public Task<bool> PrintPreCheckAsync(LocalPreCheck preCheck, CancellationToken ct = default) => Task.FromResult(false);
        /// <summary>
        /// Counts the request before answering, so Asked shows how often the printer was actually
        /// reached.
        /// </summary>
        public Task<LocalFiscalOutcome> PrintFiscalReceiptAsync(LocalFiscalReceipt receipt, CancellationToken ct = default)
        {
            Asked++;
            return Task.FromResult(answer());
        }
    }

    static LocalFiscalReceipt Receipt() => new(7, DateTime.UtcNow, [new LocalFiscalLine("Soup", 0, 12m, 1m, 12m)], 12m, 0m, 12m, [], "Jan", null);

    /// <summary>
    /// A new instance on each call, all over the same folder, so what one records the next one
    /// reads.
    /// </summary>
    SqliteFiscalJournal Journal() => new(NullLogger<SqliteFiscalJournal>.Instance, _folder);

    [Fact]
    public async Task A_printed_receipt_is_not_printed_again_for_the_same_order()
    {
        var till = new Till(() => new LocalFiscalOutcome(true, "FN-1", null)) { Journal = Journal() };
        var receipts = new TerminalFiscalReceipts(till);
        var order = Guid.NewGuid();

        var first = await receipts.PrintAsync(order, null, Receipt);
        var second = await receipts.PrintAsync(order, null, Receipt);

        Assert.Equal((TerminalFiscalStatus.Printed, "FN-1"), (first.Status, first.FiscalNumber));
        // The repeat returns the number the journal kept from the first print, without asking the
        // printer.
        Assert.Equal((TerminalFiscalStatus.AlreadyPrinted, "FN-1"), (second.Status, second.FiscalNumber));
        Assert.Equal(1, till.Asked);
    }

    [Fact]
    public async Task An_attempt_cut_off_mid_print_blocks_the_order_until_a_cashier_settles_it()
    {
        var order = Guid.NewGuid();
        // The app stopped between recording the attempt and hearing from the printer.
        await Journal().BeginAsync(order, null, 12m);
        var till = new Till(() => new LocalFiscalOutcome(true, "FN-2", null)) { Journal = Journal() };
        var receipts = new TerminalFiscalReceipts(till);

        var blocked = await receipts.PrintAsync(order, null, Receipt);
        // Settling the attempt as printed stores the number the cashier typed, trimmed to FN-0;
        // the printer is never asked.
        await receipts.ResolveAsync(order, printed: true, " FN-0 ");
        var settled = await receipts.PrintAsync(order, null, Receipt);

        Assert.Equal(TerminalFiscalStatus.Blocked, blocked.Status);
        Assert.Equal((TerminalFiscalStatus.AlreadyPrinted, "FN-0"), (settled.Status, settled.FiscalNumber));
        Assert.Equal(0, till.Asked);
    }

    [Fact]
    public async Task A_refused_receipt_leaves_the_order_free_and_a_lost_answer_blocks_it()
    {
        // Queue.Dequeue serves the answers in order and would throw on a third request, so a third
        // call reaching the printer would fail the test.
        var answers = new Queue<LocalFiscalOutcome>([new(false, null, "Paper out"), new(false, null, "Timeout", Uncertain: true)]);
        var till = new Till(answers.Dequeue) { Journal = Journal() };
        var receipts = new TerminalFiscalReceipts(till);
        var order = Guid.NewGuid();

        var refused = await receipts.PrintAsync(order, null, Receipt);
        var lost = await receipts.PrintAsync(order, null, Receipt);
        var again = await receipts.PrintAsync(order, null, Receipt);

        // A certain refusal leaves the order free to try again; an uncertain timeout may have
        // printed, so the order stays blocked, also for the third call.
        Assert.Equal(TerminalFiscalStatus.NotPrintedHere, refused.Status);
        Assert.Equal(TerminalFiscalStatus.Blocked, lost.Status);
        Assert.Equal(TerminalFiscalStatus.Blocked, again.Status);
        Assert.Equal(2, till.Asked);
    }

    [Fact]
    public void A_sets_zero_rate_part_is_printed_in_its_own_untaxed_group()
    {
        // A 40 lunch at 8%, made of a 30 soup at 8% and a 10 water at 0%.
        var lunch = new OrderItemDto(Guid.NewGuid(), Guid.NewGuid(), "Lunch", 40m, null, 1, 40m, "Kitchen", null, OrderItemStatus.Pending, [],
            TaxRate: 8m, Components: [new(Guid.NewGuid(), "Soup", 1, "Kitchen", 0, UnitPrice: 30m, TaxRate: 8m),
                new(Guid.NewGuid(), "Water", 1, "Bar", 0, UnitPrice: 10m, TaxRate: 0m)]);
        var order = new OrderDto(Guid.NewGuid(), 8, null, null, null, null, null, OrderStatus.Completed, OrderType.DineIn, null, null, 40m, 0m, 0m, 40m,
            PaymentStatus.Paid, null, null, null, DateTime.UtcNow, null, [lunch], []);

        var receipt = LocalFiscalReceiptBuilder.From(order, true, "Cash", "Jan", null)!;

        // The lines follow the components' rates, not the set's own 8%: 10 at 0% under category 3,
        // and 30 at 8% under category 1.
        Assert.Equal([("Lunch (0%)", 3, 10m), ("Lunch (8%)", 1, 30m)], receipt.Items.Select(l => (l.Name, l.VatCategory, l.Total)));
    }

    public void Dispose()
    {
        Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
        Directory.Delete(_folder, recursive: true);
    }
}
