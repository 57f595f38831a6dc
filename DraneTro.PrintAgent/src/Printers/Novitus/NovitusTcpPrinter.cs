using System.Diagnostics;
using System.Globalization;
using System.Net.Sockets;
using System.Security;
using System.Text;
using Microsoft.Extensions.Logging;
using DraneTro.PrintAgent.Models;

namespace DraneTro.PrintAgent.Printers.Novitus;

/// <summary>
/// Novitus fiscal printer over TCP/IP, XML command packets.
///
/// Each document is one <c>&lt;pakiet&gt;</c> sent over its own connection; the printer
/// answers with a packet of its own, which carries an <c>&lt;error&gt;</c> element when
/// the command was refused. Amounts are in PLN with two decimals, VAT rates are the
/// letters A–G, as on the Elzab and Posnet drivers.
/// </summary>
public class NovitusTcpPrinter(string host, int port, ILogger logger) : IFiscalPrinter
{
    private static readonly char[] VatLetters = ['A', 'B', 'C', 'D', 'E', 'F', 'G'];

    public async Task<PrintResult> PrintFiscalReceiptAsync(
        FiscalReceiptData receipt, OrgPrintProfile orgProfile, PrintFooter? footer, CancellationToken ct)
    {
        logger.LogInformation("FiscalReceipt #{Number} — {Items} item(s), total={Total} — Novitus {Host}:{Port}",
            receipt.OrderNumber, receipt.Items.Count, receipt.Total, host, port);

        // Discounts are refused before anything is sent, as on the Elzab driver.
        var unsupported = FiscalReceiptGuards.UnsupportedDiscountReason(receipt, "Novitus");
        if (unsupported != null) return PrintResult.Fail(unsupported);

        var xml = new StringBuilder("<paragon akcja=\"poczatek\" tryb=\"online\"></paragon>");
        foreach (var item in receipt.Items)
        {
            // A category outside 0–6 is clamped rather than refused: 9 prints as rate G and -1 as
            // rate A.
            var vat = VatLetters[Math.Clamp(item.VatCategory, 0, VatLetters.Length - 1)];
            // The name is cut to 40 characters before it is escaped, so the cut never splits an
            // entity such as &amp;. The escaped text may therefore run past 40.
            xml.Append($"<pozycja nazwa=\"{Esc(Cut(item.Name))}\" ilosc=\"{Num(item.Quantity)}\" jednostka=\"szt.\" " +
                       $"stawka=\"{vat}\" cena=\"{Num(item.UnitPrice)}\" akcja=\"sprzedaz\"></pozycja>");
        }
        foreach (var payment in receipt.Payments)
            xml.Append($"<platnosc typ=\"{PaymentType(payment.Method)}\" kwota=\"{Num(payment.Amount)}\"></platnosc>");
        // A blank cashier name prints as "Obsługa". Both names are escaped below.
        var cashier = string.IsNullOrWhiteSpace(receipt.CashierName) ? "Obsługa" : Cut(receipt.CashierName);
        // A blank NIP leaves the attribute out altogether instead of sending an empty one.
        var nip = string.IsNullOrWhiteSpace(receipt.CustomerNip) ? "" : $" nip=\"{Esc(receipt.CustomerNip)}\"";
        xml.Append($"<paragon akcja=\"zamknij\" kwota=\"{Num(receipt.Total)}\" kasjer=\"{Esc(cashier)}\"{nip}></paragon>");

        var footerLines = FooterLines(footer);
        // The footer goes in the same packet after the receipt is closed, so it shares the
        // receipt's one connection and reply.
        if (footerLines.Count > 0) xml.Append(NonFiscal(footerLines));

        return await SendAsync("FiscalReceipt", xml.ToString(), ct, fiscal: true);
    }

    public Task<PrintResult> PrintDailyReportAsync(FiscalDailyReportData report, OrgPrintProfile orgProfile, CancellationToken ct)
        => SendAsync("DailyReport", "<raport typ=\"dobowy\"></raport>", ct);

    public Task<PrintResult> PrintReturnProtocolAsync(ReturnProtocolData protocol, OrgPrintProfile orgProfile, CancellationToken ct)
        => SendAsync("ReturnProtocol", NonFiscal(ReturnProtocolFormatter.BuildLines(protocol).Select(l => l.Item1)), ct);

    public Task<PrintResult> PrintPreCheckAsync(PreCheckData preCheck, OrgPrintProfile orgProfile, PrintFooter footer, CancellationToken ct)
        => SendAsync("PreCheck", NonFiscal(PreCheckFormatter.BuildLines(preCheck, orgProfile).Select(l => l.Item1)), ct);

    /// <summary>A status query: nothing is printed.</summary>
    public Task<PrintResult> TestConnectionAsync(TestPrintData info, CancellationToken ct)
        => SendAsync("TestPrint", "<dle_pl></dle_pl>", ct);

    private async Task<PrintResult> SendAsync(string jobType, string body, CancellationToken ct, bool fiscal = false)
    {
        var sw = Stopwatch.StartNew();
        // These socket timeouts bind only synchronous calls. The async connect and read below are
        // bounded by their own 10 s cancellation.
        using var tcp = new TcpClient { ReceiveTimeout = 10_000, SendTimeout = 10_000 };
        var sent = false;
        try
        {
            // Linked to the caller's token, so either the caller or the 10 s limit ends the
            // connect.
            using var connect = CancellationTokenSource.CreateLinkedTokenSource(ct);
            connect.CancelAfter(10_000);
            await tcp.ConnectAsync(host, port, connect.Token);
            await using var stream = tcp.GetStream();

            var bytes = Encoding.UTF8.GetBytes("<pakiet>" + body + "</pakiet>");
            await stream.WriteAsync(bytes, ct);
            await stream.FlushAsync(ct);
            // Set only after the flush. A failure before it is a plain failure; after it, a
            // receipt may already be printing.
            sent = true;

            var reply = await ReadReplyAsync(stream, ct);
            var error = ErrorOf(reply);
            if (error is not null)
            {
                logger.LogError("{Type} — Novitus {Host}:{Port} refused: {Error}", jobType, host, port, error);
                return PrintResult.Fail($"Novitus: {error}");
            }

            logger.LogInformation("{Type} printed via Novitus TCP {Host}:{Port} in {Ms}ms", jobType, host, port, sw.ElapsedMilliseconds);
            return PrintResult.Ok();
        }
        catch (Exception ex) when (ex is not OperationCanceledException || !ct.IsCancellationRequested)
        {
            logger.LogError(ex, "{Type} — Novitus failed after {Ms}ms", jobType, sw.ElapsedMilliseconds);
            // Once a receipt has gone out, a lost reply leaves its printing unknown.
            return fiscal && sent
                ? PrintResult.Unknown("The connection failed during the receipt (" + ex.Message + ").")
                : PrintResult.Fail(ex.Message);
        }
    }

    private static async Task<string> ReadReplyAsync(NetworkStream stream, CancellationToken ct)
    {
        using var timeout = CancellationTokenSource.CreateLinkedTokenSource(ct);
        // The 10 s cover the whole reply, not each read.
        timeout.CancelAfter(TimeSpan.FromSeconds(10));
        var sb = new StringBuilder();
        var buffer = new byte[2048];
        // Reads until the closing tag arrives or the printer closes the connection. A reply cut
        // short comes back as it stands.
        while (!sb.ToString().Contains("</pakiet>", StringComparison.Ordinal))
        {
            var n = await stream.ReadAsync(buffer, timeout.Token);
            if (n == 0) break;
            sb.Append(Encoding.UTF8.GetString(buffer, 0, n));
        }
        return sb.ToString();
    }

    /// <summary>The refusal in a reply: the text of its error element, or null when there is none.</summary>
    private static string? ErrorOf(string reply)
    {
        // With no error element, a complete packet is success and anything without its closing tag
        // counts as no reply. "<pakiet><error>12</error></pakiet>" gives "12".
        var start = reply.IndexOf("<error", StringComparison.Ordinal);
        if (start < 0) return reply.Contains("</pakiet>", StringComparison.Ordinal) ? null : "no reply from printer";
        var open = reply.IndexOf('>', start);
        var close = reply.IndexOf("</error>", StringComparison.Ordinal);
        // When the element can't be delimited, the raw reply from "<error" onwards becomes the
        // message.
        return open > 0 && close > open ? reply[(open + 1)..close].Trim() : reply[start..];
    }

    private static string NonFiscal(IEnumerable<string> lines) =>
        "<wydruk_niefiskalny>" +
        string.Concat(lines.Select(l => $"<linia typ=\"linia\">{Esc(Cut(l))}</linia>")) +
        "</wydruk_niefiskalny>";

    private static List<string> FooterLines(PrintFooter? footer)
    {
        if (footer is null || footer.IsEmpty) return [];
        // Order footer blocks win over the general ones. Only when neither has blocks are the four
        // texts used, in this order, with blanks dropped.
        var blocks = footer.OrderFooterBlocks is { Count: > 0 } ? footer.OrderFooterBlocks : footer.FooterBlocks;
        if (blocks is { Count: > 0 }) return blocks.Select(b => b.Text).ToList();
        return new[] { footer.ThankYouText, footer.LoyaltyMessage, footer.PromotionalMessage, footer.CustomFooterText }
            .Where(s => !string.IsNullOrWhiteSpace(s)).Select(s => s!).ToList();
    }

    /// <summary>
    /// Matched case-insensitively. Any method not listed, an empty one included, is paid as cash.
    /// </summary>
    private static string PaymentType(string method) => method.ToLowerInvariant() switch
    {
        "card" or "creditcard" or "debitcard" or "mobilepayment" => "karta",
        "voucher" => "bon",
        "deferred" or "marketplace" => "kredyt",
        _ => "gotowka",
    };

    /// <summary>
    /// Invariant culture keeps the decimal point whatever the machine's culture: 12.5 gives
    /// "12.50".
    /// </summary>
    private static string Num(decimal value) => value.ToString("0.00", CultureInfo.InvariantCulture);

    private static string Cut(string s) => s.Length <= 40 ? s : s[..40];

    /// <summary>
    /// Escapes the XML-special characters, so a quote or ampersand in a name stays inside its
    /// attribute. A null input gives an empty string.
    /// </summary>
    private static string Esc(string s) => SecurityElement.Escape(s) ?? string.Empty;
}
