/*
 * Drives an Elzab fiscal printer over raw TCP. Each public operation opens its own connection,
 * sends a sequence of commands and maps the outcome to a PrintResult. Every command goes through
 * SendFrameAsync, which builds a checksummed frame and waits for one reply byte, with only ACK
 * counting as success. A fiscal receipt must go begin, items, optional buyer NIP, then
 * payment/close, and the non-fiscal footer comes only after that. Pre-checks, return protocols and
 * footers print as non-fiscal text between an opening and a closing command.
 */
using System.Diagnostics;
using System.Net.Sockets;
using System.Text;
using Microsoft.Extensions.Logging;
using DraneTro.PrintAgent.Models;

namespace DraneTro.PrintAgent.Printers.Elzab;

/// <summary>
/// Elzab Mini-F fiscal printer — raw TCP/IP frame protocol.
///
/// Wire format:  STX(0x02) + command(1) + data(ascii) + ETX(0x03) + XOR(command…ETX)
/// Responses: ACK(0x06) = success, NAK(0x15) = error.
///
/// Receipt sequence: Begin(1) → Line items(2) → Close/Payment(3).
/// Daily report: DayReport/raport dobowy(5).
/// </summary>
public class ElzabTcpPrinter(string host, int port, ILogger logger) : IFiscalPrinter
{
    private const byte STX = 0x02;
    private const byte ETX = 0x03;
    private const byte ACK = 0x06;
    private const byte NAK = 0x15;

    // ─── IFiscalPrinter ──────────────────────────────────────────────────────

    public async Task<PrintResult> PrintFiscalReceiptAsync(
        FiscalReceiptData receipt, OrgPrintProfile orgProfile, PrintFooter? footer, CancellationToken ct)
    {
        logger.LogInformation(
            "FiscalReceipt #{Number} — {Items} item(s), total={Total} — connecting to Elzab {Host}:{Port}",
            receipt.OrderNumber, receipt.Items.Count, receipt.Total, host, port);

        // Runs before any connection is opened, so a refused receipt sends nothing to the printer;
        // the guard's text becomes the failure message.
        var unsupported = FiscalReceiptGuards.UnsupportedDiscountReason(receipt, "Elzab");
        if (unsupported != null)
        {
            logger.LogError("FiscalReceipt #{Number} — refused: {Reason}", receipt.OrderNumber, unsupported);
            return PrintResult.Fail(unsupported);
        }

        var sw = Stopwatch.StartNew();
        using var tcp = new TcpClient { ReceiveTimeout = 10_000, SendTimeout = 10_000 };
        // Set once the begin command is acknowledged; from then on an exception means the printer
        // may hold a started receipt, so the catch block reports an unknown outcome instead of a
        // plain failure.
        var receiptOpened = false;
        try
        {
            await tcp.ConnectAsync(host, port, ct);
            await using var stream = tcp.GetStream();

            // 1. Begin receipt
            if (!await SendFrameAsync(stream, 0x01, "", ct))
                return PrintResult.Fail("Begin receipt NAK from Elzab printer");
            receiptOpened = true;

            // 2. Line items
            foreach (var item in receipt.Items)
            {
                // Only the first 40 characters of a name are sent; the log and error message still
                // use the full name.
                var name = item.Name.Length > 40 ? item.Name[..40] : item.Name;
                // VatCategory is clamped into the seven-letter table, so 0 maps to 'A' and 6 to
                // 'G', while out-of-range values such as 9 or -1 fall to 'G' or 'A' rather than
                // throwing.
                var vatLetter = VatLetters[Math.Clamp(item.VatCategory, 0, VatLetters.Length - 1)];
                // Qty scales by 1000 and Amt by 100, both rounded with Math.Round's default
                // to-even rule and sent as integers: quantity 1.5 gives "1500", price 79.99 gives
                // "7999", and 0.125 becomes 12.5, which rounds to "12".
                var qty = Qty(item.Quantity);
                var price = Amt(item.UnitPrice);
                // Fields are joined with semicolons as name;VAT;quantity;unit price;line total,
                // for example "Latte;A;2000;1250;2500" for two lattes at 12.50.
                var line = $"{name};{vatLetter};{qty};{price};{Amt(item.Total)}";
                if (!await SendFrameAsync(stream, 0x02, line, ct))
                {
                    logger.LogError("FiscalReceipt #{Number} — line item '{Name}' NAK", receipt.OrderNumber, item.Name);
                    await CancelAsync(stream, ct);
                    return PrintResult.Fail($"Line item '{item.Name}' rejected by printer");
                }
            }

            // 2b. Buyer NIP (if provided) — send before payment/close
            if (!string.IsNullOrWhiteSpace(receipt.CustomerNip))
            {
                // The NIP is sent with an "N" prefix under command 0x04; a NAK here is only
                // logged, and the receipt still goes on to payment.
                var nipCmd = "N" + receipt.CustomerNip;
                if (!await SendFrameAsync(stream, 0x04, nipCmd, ct))
                    logger.LogWarning("FiscalReceipt #{Number} — buyer NIP command NAK from Elzab (non-fatal)", receipt.OrderNumber);
            }

            // 3. Payment / close
            if (receipt.Payments.Count > 1)
                logger.LogWarning("FiscalReceipt #{Number} — Elzab protocol does not support multiple payment lines; using dominant method", receipt.OrderNumber);

            // Picks the largest payment; OrderByDescending is stable, so among equal amounts the
            // earliest listed wins. With no payments, a cash payment of the receipt total is
            // assumed.
            var dominant = receipt.Payments.Count > 0
                ? receipt.Payments.OrderByDescending(p => p.Amount).First()
                : new FiscalPayment { Method = "cash", Amount = receipt.Total };

            // PaymentCode lower-cases the method: cash gives 1, card-type and mobile methods give
            // 2, voucher gives 3, deferred or marketplace gives 4, and anything unrecognised falls
            // back to 1. The amount sent is always receipt.Total, not the chosen payment's own
            // amount.
            var code = PaymentCode(dominant.Method);
            if (!await SendFrameAsync(stream, 0x03, $"{code};{Amt(receipt.Total)}", ct))
            {
                logger.LogError("FiscalReceipt #{Number} — close/payment NAK", receipt.OrderNumber);
                await CancelAsync(stream, ct);
                return PrintResult.Fail("Payment rejected by printer");
            }

            // 4. Non-fiscal footer (plain text after receipt is closed)
            if (footer is not null && !footer.IsEmpty)
            {
                // The receipt is already closed at this point, so a footer exception is logged and
                // swallowed and the call still returns success.
                try
                {
                    await PrintNonFiscalFooterAsync(stream, footer, receipt.OrderNumber, ct);
                }
                catch (Exception ex)
                {
                    logger.LogWarning(ex, "FiscalReceipt #{Number} — non-fiscal footer failed (non-fatal)", receipt.OrderNumber);
                }
            }

            logger.LogInformation(
                "FiscalReceipt #{Number} printed OK via Elzab TCP {Host}:{Port} in {Ms}ms",
                receipt.OrderNumber, host, port, sw.ElapsedMilliseconds);

            return PrintResult.Ok();
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            logger.LogError(ex,
                "FiscalReceipt #{Number} — unhandled exception after {Ms}ms",
                receipt.OrderNumber, sw.ElapsedMilliseconds);
            // Once begin was acknowledged, a dropped connection leaves it unknown whether the
            // printer finished the receipt; before that nothing was started, so the error is a
            // plain failure. The filter excludes cancellation, which propagates to the caller.
            if (receiptOpened)
                return PrintResult.Unknown("The connection failed during the receipt (" + ex.Message + ").");
            return PrintResult.Fail(ex.Message);
        }
    }

    public async Task<PrintResult> PrintDailyReportAsync(
        FiscalDailyReportData report, OrgPrintProfile orgProfile, CancellationToken ct)
    {
        logger.LogInformation("DailyReport (raport dobowy) — connecting to Elzab {Host}:{Port}", host, port);
        var sw = Stopwatch.StartNew();
        using var tcp = new TcpClient { ReceiveTimeout = 10_000, SendTimeout = 10_000 };
        try
        {
            await tcp.ConnectAsync(host, port, ct);
            await using var stream = tcp.GetStream();

            // The daily report is one command with no data; the printer's single reply byte
            // decides the result.
            if (!await SendFrameAsync(stream, 0x05, "", ct))
            {
                logger.LogError("DailyReport — Elzab NAK");
                return PrintResult.Fail("Daily report rejected by Elzab printer");
            }

            logger.LogInformation("DailyReport printed OK via Elzab TCP {Host}:{Port} in {Ms}ms", host, port, sw.ElapsedMilliseconds);
            return PrintResult.Ok();
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            logger.LogError(ex, "DailyReport — unhandled exception after {Ms}ms", sw.ElapsedMilliseconds);
            return PrintResult.Fail(ex.Message);
        }
    }

    public async Task<PrintResult> PrintReturnProtocolAsync(
        ReturnProtocolData protocol, OrgPrintProfile? orgProfile, CancellationToken ct)
    {
        logger.LogInformation("ReturnProtocol order #{Number} — connecting to Elzab {Host}:{Port}",
            protocol.OriginalOrderNumber, host, port);
        var sw = Stopwatch.StartNew();
        using var tcp = new TcpClient { ReceiveTimeout = 10_000, SendTimeout = 10_000 };
        try
        {
            await tcp.ConnectAsync(host, port, ct);
            await using var stream = tcp.GetStream();

            // Command 0x26 opens the non-fiscal printout, each formatted line goes as 0x27 cut to
            // 40 characters, and 0x28 closes it; the second tuple element from the formatter is
            // not used on this printer.
            await SendFrameAsync(stream, 0x26, "", ct);
            foreach (var (line, _) in ReturnProtocolFormatter.BuildLines(protocol))
            {
                var trimmed = line.Length > 40 ? line[..40] : line;
                await SendFrameAsync(stream, 0x27, trimmed, ct);
            }
            await SendFrameAsync(stream, 0x28, "", ct);

            logger.LogInformation("ReturnProtocol order #{Number} printed via Elzab in {Ms}ms",
                protocol.OriginalOrderNumber, sw.ElapsedMilliseconds);
            return PrintResult.Ok();
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            logger.LogError(ex, "ReturnProtocol — unhandled exception after {Ms}ms", sw.ElapsedMilliseconds);
            return PrintResult.Fail(ex.Message);
        }
    }

    public async Task<PrintResult> PrintPreCheckAsync(
        PreCheckData preCheck, OrgPrintProfile orgProfile, PrintFooter? footer, CancellationToken ct)
    {
        logger.LogInformation("PreCheck order {Number} — connecting to Elzab {Host}:{Port} (non-fiscal)",
            preCheck.OrderNumber, host, port);
        var sw = Stopwatch.StartNew();
        using var tcp = new TcpClient { ReceiveTimeout = 10_000, SendTimeout = 10_000 };
        try
        {
            await tcp.ConnectAsync(host, port, ct);
            await using var stream = tcp.GetStream();

            await SendFrameAsync(stream, 0x26, "", ct);
            // Same non-fiscal sequence as the return protocol, with lines built from the pre-check
            // and organisation profile.
            foreach (var (line, _) in PreCheckFormatter.BuildLines(preCheck, orgProfile))
            {
                var trimmed = line.Length > 40 ? line[..40] : line;
                await SendFrameAsync(stream, 0x27, trimmed, ct);
            }
            await SendFrameAsync(stream, 0x28, "", ct);

            logger.LogInformation("PreCheck order {Number} printed via Elzab in {Ms}ms",
                preCheck.OrderNumber, sw.ElapsedMilliseconds);
            return PrintResult.Ok();
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            logger.LogError(ex, "PreCheck — unhandled exception after {Ms}ms", sw.ElapsedMilliseconds);
            return PrintResult.Fail(ex.Message);
        }
    }

    public async Task<PrintResult> TestConnectionAsync(TestPrintData info, CancellationToken ct)
    {
        logger.LogInformation("TestPrint — connecting to Elzab {Host}:{Port}", host, port);
        var sw = Stopwatch.StartNew();
        using var tcp = new TcpClient { ReceiveTimeout = 10_000, SendTimeout = 10_000 };
        try
        {
            // A test passes only when the printer ACKs the status command; connection errors
            // become failures.
            await tcp.ConnectAsync(host, port, ct);
            await using var stream = tcp.GetStream();

            // Non-destructive status query (command 0x40). Does not print.
            if (!await SendFrameAsync(stream, 0x40, "", ct))
            {
                logger.LogWarning("TestPrint — status NAK from Elzab");
                return PrintResult.Fail("Status query rejected by Elzab printer");
            }

            logger.LogInformation("TestPrint Elzab {Host}:{Port} OK in {Ms}ms", host, port, sw.ElapsedMilliseconds);
            return PrintResult.Ok();
        }
        catch (Exception ex)
        {
            logger.LogError(ex, "TestPrint — failed after {Ms}ms", sw.ElapsedMilliseconds);
            return PrintResult.Fail(ex.Message);
        }
    }

    // ─── Protocol helpers ─────────────────────────────────────────────────────

    /// <summary>
    /// Print footer blocks as non-fiscal text lines after the receipt is closed.
    /// </summary>
    private async Task PrintNonFiscalFooterAsync(
        NetworkStream stream, PrintFooter footer, int orderNumber, CancellationToken ct)
    {
        // Plain lines without alignment/size codes (not supported in text mode).
        var lines = new List<string>();
        // Order-level blocks are added first and branch blocks after them, so when both lists are
        // set, both print, with order-level lines on top.
        AddBlockLinesElzab(footer.OrderFooterBlocks, lines);
        AddBlockLinesElzab(footer.FooterBlocks, lines);

        // Fallback to legacy fields only when no new blocks were set.
        if (lines.Count == 0)
        {
            // Legacy fields print only when neither block list has entries, in fixed order and
            // each cut to 40 characters; QrCodeUrl is not among them, so a footer holding only a
            // QR link prints nothing.
            if (!string.IsNullOrWhiteSpace(footer.ThankYouText))
                lines.Add(TruncateForElzab(footer.ThankYouText));
            if (!string.IsNullOrWhiteSpace(footer.LoyaltyMessage))
                lines.Add(TruncateForElzab(footer.LoyaltyMessage));
            if (!string.IsNullOrWhiteSpace(footer.PromotionalMessage))
                lines.Add(TruncateForElzab(footer.PromotionalMessage));
            if (!string.IsNullOrWhiteSpace(footer.CustomFooterText))
                lines.Add(TruncateForElzab(footer.CustomFooterText));
        }

        // With no lines, the opening and closing commands are not sent at all.
        if (lines.Count == 0) return;

        logger.LogDebug("FiscalReceipt #{Number} — printing {Count} non-fiscal footer line(s)", orderNumber, lines.Count);
        await SendFrameAsync(stream, 0x26, "", ct);   // Begin non-fiscal printout
        foreach (var line in lines)
            await SendFrameAsync(stream, 0x27, line, ct);
        await SendFrameAsync(stream, 0x28, "", ct);   // Close non-fiscal printout
    }

    private static async Task<bool> SendFrameAsync(
        NetworkStream stream, byte command, string data, CancellationToken ct)
    {
        // Encoding.ASCII turns every character outside 7-bit ASCII, such as Polish letters, into
        // '?'.
        var payload = Encoding.ASCII.GetBytes(data);

        // STX + command + data + ETX
        var frame = new byte[1 + 1 + payload.Length + 1 + 1];
        // The frame is the payload plus four bytes (STX, command, ETX and checksum); data starts
        // at index 2, and ETX sits second from the end.
        frame[0] = STX;
        frame[1] = command;
        payload.CopyTo(frame, 2);
        frame[^2] = ETX;

        // XOR of all bytes from command through ETX (inclusive)
        byte xor = 0;
        // The checksum XORs the command through ETX and skips STX: the empty begin frame 02 01 03
        // gets 0x01 ^ 0x03 = 0x02 as its last byte.
        for (var i = 1; i < frame.Length - 1; i++) xor ^= frame[i];
        frame[^1] = xor;

        await stream.WriteAsync(frame, ct);
        await stream.FlushAsync(ct);

        var resp = new byte[1];
        // Exactly one reply byte is read per command; a zero-byte read means the stream closed,
        // and it counts as failure.
        var read = await stream.ReadAsync(resp, ct);
        return read > 0 && resp[0] == ACK;
    }

    private static async Task CancelAsync(NetworkStream stream, CancellationToken ct)
    {
        // Sends command 0xFF with no data and ignores both its reply and any exception, so the
        // caller's own failure result is what gets returned.
        try { await SendFrameAsync(stream, 0xFF, "", ct); } catch { /* best-effort */ }
    }

    // ─── Elzab protocol conversions ───────────────────────────────────────────

    /// <summary>PLN decimal → Elzab grosze string: PLN 79.99 → "7999"</summary>
    private static string Amt(decimal pln) => ((long)Math.Round(pln * 100)).ToString();

    /// <summary>Quantity decimal → Elzab thousandths string: 1 piece → "1000"</summary>
    private static string Qty(decimal qty) => ((long)Math.Round(qty * 1000)).ToString();

    /// <summary>
    /// Map our payment method names to Elzab codes:
    ///   1 = gotówka (cash)  2 = metoda2 (card)  3 = metoda3 (voucher)  4 = metoda4 (deferred)
    /// </summary>
    private static string PaymentCode(string method) => method.ToLower() switch
    {
        "cash" => "1",
        "card" or "creditcard" or "debitcard" or "mobilepayment" => "2",
        "voucher" => "3",
        "deferred" or "marketplace" => "4",
        _ => "1"
    };

    /// <summary>
    /// Elzab VAT category letters A–G.
    /// Index: 0=A, 1=B, 2=C, 3=D, 4=E, 5=F, 6=G
    /// </summary>
    private static readonly char[] VatLetters = ['A', 'B', 'C', 'D', 'E', 'F', 'G'];

    /// <summary>
    /// Adds each block's text cut to 40 characters, dropping alignment and font size; a block with
    /// empty text still adds an empty line.
    /// </summary>
    private static void AddBlockLinesElzab(List<FooterBlock>? blocks, List<string> lines)
    {
        if (blocks is null || blocks.Count == 0) return;
        foreach (var b in blocks)
            lines.Add(b.Text.Length > 40 ? b.Text[..40] : b.Text);
    }

    /// <summary>
    /// Same 40-character cut used for the legacy footer fields; strings of 40 or fewer characters
    /// come back unchanged.
    /// </summary>
    internal static string TruncateForElzab(string s) => s.Length <= 40 ? s : s[..40];
}
