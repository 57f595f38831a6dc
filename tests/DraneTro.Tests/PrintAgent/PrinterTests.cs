using System.Net;
using System.Net.Sockets;
using DraneTro.Contracts.Order;
using DraneTro.Core.Services.Printing;
using DraneTro.Devices;
using DraneTro.PrintAgent.Models;
using DraneTro.PrintAgent.Printers;
using DraneTro.PrintAgent.Printers.Posnet;
using DraneTro.PrintAgent.Services;
using Microsoft.Extensions.Logging.Abstractions;

namespace DraneTro.Tests.PrintAgent;

/// <summary>The agent's printers, as its PrinterFactory builds them from the agent config, against the device stand-ins.</summary>
public class PrinterTests
{
    /// <summary>
    /// Upper bound for waiting on a peer to hand over what it received.
    /// </summary>
    static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);
    readonly PrinterFactory _factory = new(NullLoggerFactory.Instance);

    static AgentConfigDto Fiscal(string vendor, int port) =>
        new("key", 3, vendor, "TcpIp", "127.0.0.1", port, null, null, []);

    /// <summary>
    /// Line totals add up to the receipt total: 2 × 25.00 = 50.00 plus 1 × 12.00 gives 62.00. The
    /// 62.00 card payment covers it exactly.
    /// </summary>
    static FiscalReceiptData Receipt() => new()
    {
        OrderNumber = 17, Total = 62m, SubTotal = 62m, CashierName = "Anna", CustomerNip = "5260000005",
        Items =
        [
            new() { Name = "Pierogi", VatCategory = 1, UnitPrice = 25m, Quantity = 2, Total = 50m },
            new() { Name = "Kompot", VatCategory = 0, UnitPrice = 12m, Quantity = 1, Total = 12m },
        ],
        Payments = [new() { Method = "Card", Amount = 62m }],
    };

    [Fact]
    public async Task A_kitchen_ticket_reaches_the_escpos_printer_with_its_lines_and_a_cut()
    {
        await using var sink = new EscPosSink();
        // Empty fiscal settings and a single EscPos kitchen printer on the sink's port, with code
        // page 18.
        var config = new AgentConfigDto("key", 3, "", "", null, null, null, null,
            [new KitchenPrinterDto("Kitchen", "EscPos", "TcpIp", "127.0.0.1", sink.Port, null, CodePage: 18)]);
        var printer = Assert.Single(_factory.CreateKitchenPrinters(config));
        var order = new KitchenOrderData
        {
            OrderNumber = 42, TableName = "5", StationName = "Kitchen", SubmittedAt = DateTime.Now,
            Items = [new() { Name = "Pierogi ruskie", Quantity = 2, Modifiers = ["extra cream"], Note = "no onion" }],
        };

        var result = await printer.PrintKitchenOrderAsync(order, new OrgPrintProfile(), CancellationToken.None);

        Assert.True(result.Success, result.ErrorMessage);
        Assert.True(sink.Jobs.TryTake(out var job, Wait));
        // The job opens with ESC @ to initialise the printer and ESC t to select a code page. The
        // configured number 18 is its fifth byte.
        Assert.Equal(new byte[] { 0x1B, (byte)'@', 0x1B, (byte)'t', 18 }, job[..5]);
        // The job ends with GS V 0, the cut command.
        Assert.Equal(new byte[] { 0x1D, (byte)'V', 0 }, job[^3..]);
        // Trailing spaces are trimmed because lines such as the order header are padded to the
        // paper width.
        var lines = EscPosSink.TextOf(job).Split('\n').Select(l => l.TrimEnd()).ToList();
        Assert.Contains("KITCHEN", lines);
        // The order line starts with the number and ends with the submission time as HH:mm.
        Assert.Contains(lines, l => l.StartsWith("Order #42") && l.EndsWith(order.SubmittedAt.ToString("HH:mm")));
        Assert.Contains("Table: 5", lines);
        Assert.Contains("2x Pierogi ruskie", lines);
        // Modifiers are indented with "+" and the note with "!", under the item line.
        Assert.Contains("  + extra cream", lines);
        Assert.Contains("  ! no onion", lines);
    }

    [Fact]
    public async Task A_fiscal_receipt_prints_on_the_posnet_printer_line_by_line_and_closes()
    {
        await using var peer = new PosnetPeer();
        // CreateFiscalPrinter returns a nullable printer, and the null-forgiving operator assumes
        // the Posnet config produced one.
        var printer = _factory.CreateFiscalPrinter(Fiscal("Posnet", peer.Port))!;

        var result = await printer.PrintFiscalReceiptAsync(Receipt(), new OrgPrintProfile(),
            new PrintFooter { ThankYouText = "Dziękujemy" }, CancellationToken.None);

        Assert.True(result.Success, result.ErrorMessage);
        Assert.True(peer.Documents.TryTake(out var commands, Wait));
        // The printer sends the commands in this order. They cover the buyer's NIP header, opening
        // the document, the cashier, one line per item, the card total, closing, the footer's
        // thank-you text and an end command. VatCategory 1 goes out as vg=B and 0 as vg=A.
        Assert.Equal(
        [
            "$prninvcust#tg0=1#tr0=Sprzedaż detaliczna#tg1=4#tr1=5260000005;",
            "$prinvopen#tp=2;",
            "$injoper#in=Anna#pr=0#filespr=0#trfiskal=0;",
            "$prnlinadd#in=Pierogi#pr=25.00#vg=B#il=2;",
            "$prnlinadd#in=Kompot#pr=12.00#vg=A#il=1;",
            "$prnkwtot7#kwttyp=1#kwtzam=62.00;",
            "$prnfprintend#vatReceipt=0;",
            "$prnnline#tx=Dziękujemy#fa=1;",
            "$prnnlast;",
        ], commands);
    }

    [Fact]
    public async Task A_fiscal_receipt_prints_on_the_elzab_printer_with_its_vat_letters_in_frames_that_pass_their_xor_check()
    {
        await using var peer = new ElzabPeer();
        var printer = _factory.CreateFiscalPrinter(Fiscal("Elzab", peer.Port))!;
        // Its lines as the app's receipt builder makes them from an 8 % and a 23 % item.
        static OrderItemDto Item(string name, decimal price, int quantity, decimal rate) =>
            new(Guid.NewGuid(), Guid.NewGuid(), name, price, null, quantity, price * quantity, "Kitchen", null, OrderItemStatus.Pending, [], TaxRate: rate);
        // A completed, paid order with Pierogi at 8 % (2 × 25.00) and Kompot at 23 % (1 × 12.00),
        // 62.00 in all.
        var order = new OrderDto(Guid.NewGuid(), 17, null, null, null, null, null, OrderStatus.Completed, OrderType.DineIn, null, null, 62m, 0m, 0m, 62m,
            PaymentStatus.Paid, null, null, null, DateTime.UtcNow, null, [Item("Pierogi", 25m, 2, 8m), Item("Kompot", 12m, 1, 23m)], []);
        var receipt = Receipt();
        // Only the items are replaced, with the lines LocalFiscalReceiptBuilder derives from the
        // order. The NIP, cashier and payment still come from Receipt().
        receipt.Items = [.. LocalFiscalReceiptBuilder.From(order, true, "Card", "Anna", null)!.Items.Select(l => new FiscalItem
            { Name = l.Name, VatCategory = l.VatCategory, UnitPrice = l.UnitPrice, Quantity = l.Quantity, Total = l.Total })];

        var result = await printer.PrintFiscalReceiptAsync(receipt, new OrgPrintProfile(), new PrintFooter(), CancellationToken.None);

        Assert.True(result.Success, result.ErrorMessage);
        Assert.True(peer.Documents.TryTake(out var frames, Wait));
        // Every frame the peer received passed its XOR check.
        Assert.All(frames, f => Assert.True(f.XorOk));
        // Quantities go out in thousandths and amounts in hundredths: Pierogi's quantity 2 becomes
        // 2000, price 25.00 becomes 2500 and total 50.00 becomes 5000. The 8 % line carries B and
        // the 23 % line carries A, and 6200 is the 62.00 payment.
        Assert.Equal(
        [
            (0x01, ""), (0x02, "Pierogi;B;2000;2500;5000"), (0x02, "Kompot;A;1000;1200;1200"),
            (0x04, "N5260000005"), (0x03, "2;6200"),
        ], frames.Select(f => ((int)f.Command, f.Data)));
    }

    [Fact]
    public async Task A_daily_report_returns_the_number_the_printer_gives_it()
    {
        // The peer reports 41 as its last report number, and the printer returns the next number,
        // 42.
        await using var peer = new PosnetPeer(lastReportNumber: 41);
        var printer = _factory.CreateFiscalPrinter(Fiscal("Posnet", peer.Port))!;

        var result = await printer.PrintDailyReportAsync(new FiscalDailyReportData(), new OrgPrintProfile(), CancellationToken.None);

        Assert.True(result.Success, result.ErrorMessage);
        Assert.Equal("42", result.FiscalNumber);
    }

    [Fact]
    public async Task A_posnet_daily_report_the_printer_hangs_up_on_without_a_reply_is_not_taken_as_printed()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var printer = _factory.CreateFiscalPrinter(Fiscal("Posnet", ((IPEndPoint)listener.LocalEndpoint).Port))!;
        // Accepts one connection, reads a single chunk of the command, then closes without
        // replying.
        var hangUp = Task.Run(async () =>
        {
            using var client = await listener.AcceptTcpClientAsync();
            await client.GetStream().ReadAsync(new byte[64]);
        });

        var result = await printer.PrintDailyReportAsync(new FiscalDailyReportData(), new OrgPrintProfile(), CancellationToken.None);
        // The hang-up task is awaited before the listener stops, so the accept has finished.
        await hangUp;
        listener.Stop();

        // No reply from the printer counts as a failed report.
        Assert.False(result.Success);
    }

    [Fact]
    public void Posnet_reads_only_error_code_zero_as_success()
    {
        Assert.False(PosnetProtocol.IsError("#er=0;"));
        // Code "01" still counts as an error, so only an exact zero means success.
        Assert.True(PosnetProtocol.IsError("#er=01#et=paper;"));
        Assert.True(PosnetProtocol.IsError("#er=3#et=no receipt;"));
    }
}
