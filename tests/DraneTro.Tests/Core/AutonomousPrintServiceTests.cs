/*
 * Drives AutonomousPrintService over real TCP against loopback peers: an EscPosSink as the grill
 * printer, port 1 for the bar printer and a PosnetPeer as the fiscal printer. Each Service() call
 * builds a new service over the same settings store and journal folder, so whatever the journal
 * records outlives a single instance. DisposeAsync closes the sink and removes the journal folder.
 */
using DraneTro.Contracts.Printer;
using DraneTro.Core.Services.Printing;
using DraneTro.Devices;
using DraneTro.Lib.Services;
using DraneTro.Mobile.Infrastructure.Services.Printing;
using Microsoft.Extensions.Logging.Abstractions;

namespace DraneTro.Tests.Core;

/// <summary>Printing from this device to its own printers, the device stand-ins on loopback: kitchen tickets per
/// station, and a fiscal receipt that the device's journal lets print once.</summary>
public sealed class AutonomousPrintServiceTests : IAsyncDisposable
{
    /// <summary>
    /// Upper bound for a print job to reach a loopback peer.
    /// </summary>
    static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

    readonly EscPosSink _kitchen = new();
    readonly AutonomousPrintSettingsStore _settings = new(new MemoryStorage());
    readonly string _folder = Directory.CreateTempSubdirectory("journal").FullName;

    /// <summary>
    /// Only the TCP transport is registered, which is the only kind the targets below use.
    /// </summary>
    AutonomousPrintService Service() => new(_settings,
        new PrinterTransportFactory([new TcpPrinterTransport(NullLoggerFactory.Instance)], NullLogger<PrinterTransportFactory>.Instance),
        new FiscalPrinterFactory(NullLoggerFactory.Instance), null!,
        new SqliteFiscalJournal(NullLogger<SqliteFiscalJournal>.Instance, _folder), NullLogger<AutonomousPrintService>.Instance);

    /// <summary>
    /// Maps Grill and Bar to two printers; the bar one points at loopback port 1, where the print
    /// is expected to fail, and barServerConfig decides whether that printer also has a server
    /// configuration.
    /// </summary>
    void Kitchen(Guid? barServerConfig) => _settings.Save(new AutonomousPrintSettings(
        Enabled: true,
        EnabledDocuments: LocallyPrintedDocuments.KitchenOrder,
        Printers:
        [
            new LocalPrinterTarget("grill", "Grill printer", PrinterTransportKind.Tcp, Host: "127.0.0.1", Port: _kitchen.Port),
            new LocalPrinterTarget("bar", "Bar printer", PrinterTransportKind.Tcp, barServerConfig, Host: "127.0.0.1", Port: 1),
        ],
        StationToPrinterId: new Dictionary<string, string> { ["Grill"] = "grill", ["Bar"] = "bar" }));

    /// <summary>
    /// Table T4's ticket: one steak for the grill station and two lemonades for the bar.
    /// </summary>
    static LocalKitchenTicket Ticket() => new(12, "T4", DateTime.UtcNow, "Anna",
    [
        new LocalKitchenTicketItem("Steak", 1, ["rare"], "grill", ""),
        new LocalKitchenTicketItem("Lemonade", 2, [], "Bar", ""),
    ]);

    [Fact]
    public async Task Each_station_gets_its_ticket_and_one_whose_printer_fails_is_left_to_the_shared_agent()
    {
        Kitchen(barServerConfig: Guid.NewGuid());

        var outcome = await Service().PrintKitchenTicketsAsync(Ticket());

        Assert.True(_kitchen.Jobs.TryTake(out var job, Wait));
        Assert.Contains("1x Steak", EscPosSink.TextOf(job));
        Assert.DoesNotContain("Lemonade", EscPosSink.TextOf(job));
        // The bar printer has a server configuration, so its failure is only listed under
        // FailedStations and needs no staff attention.
        Assert.Equal((LocallyPrintedDocuments.None, false), (outcome.Printed, outcome.RequiresAttention));
        Assert.Equal(["Bar"], outcome.FailedStations);
    }

    [Fact]
    public async Task A_failed_printer_paired_with_this_device_only_needs_staff_attention()
    {
        Kitchen(barServerConfig: null);

        var outcome = await Service().PrintKitchenTicketsAsync(Ticket());

        // With no server configuration behind the bar printer, its failure is flagged for staff.
        Assert.True(outcome.RequiresAttention);
    }

    [Fact]
    public async Task A_fiscal_receipt_prints_once_however_often_the_order_is_paid_again()
    {
        await using var posnet = new PosnetPeer();
        _settings.Save(new AutonomousPrintSettings(Enabled: true, EnabledDocuments: LocallyPrintedDocuments.FiscalReceipt,
            FiscalPrinter: new FiscalPrinterTarget(FiscalPrinterVendor.Posnet, "127.0.0.1", posnet.Port)));
        var receipts = new TerminalFiscalReceipts(Service());
        var order = Guid.NewGuid();
        LocalFiscalReceipt Receipt() => new(17, DateTime.UtcNow, [new LocalFiscalLine("Pierogi", 1, 25m, 2, 50m)], 50m, 0m, 50m,
            [new LocalFiscalPayment("Cash", 50m)], "Anna", null);

        var first = await receipts.PrintAsync(order, null, Receipt);
        var again = await receipts.PrintAsync(order, null, Receipt);

        Assert.Equal((TerminalFiscalStatus.Printed, TerminalFiscalStatus.AlreadyPrinted), (first.Status, again.Status));
        Assert.True(posnet.Documents.TryTake(out var commands, Wait));
        // VAT category 1 goes out as vg=B, the unit price with two decimals, and quantity 2 as
        // il=2.
        Assert.Contains("$prnlinadd#in=Pierogi#pr=25.00#vg=B#il=2;", commands);
        // Only one document arrives: the journal stops the second payment before anything is sent
        // to the printer.
        Assert.False(posnet.Documents.TryTake(out _, TimeSpan.FromMilliseconds(300)));
    }

    public async ValueTask DisposeAsync()
    {
        await _kitchen.DisposeAsync();
        // Pooled SQLite connections keep the journal file open, which would make the folder delete
        // fail.
        Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
        Directory.Delete(_folder, recursive: true);
    }
}
