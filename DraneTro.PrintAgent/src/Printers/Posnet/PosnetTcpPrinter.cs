/*
 * Drives a Posnet printer over TCP by opening a new PosnetProtocol connection for every public
 * call, sending named commands with alternating parameter name and value arguments, and disposing
 * the connection in a finally block. Non-fiscal printouts (test page, pre-check, return protocol
 * and footer) are streams of prnnline calls closed by one prnnlast. The fiscal receipt follows a
 * fixed order: customer data, prinvopen, operator, sale lines, payments, prnfprintend, then the
 * footer. If a checked step fails after the receipt is opened, prncancel is sent. Failures come
 * back as PrintResult rather than exceptions, except that every method but TestConnectionAsync
 * lets OperationCanceledException reach the caller. Calls share no state besides the host, port
 * and logger.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using DraneTro.PrintAgent.Models;

namespace DraneTro.PrintAgent.Printers.Posnet;

/// <summary>
/// Posnet printer driver over TCP/IP.
///
/// Implements <see cref="IFiscalPrinter"/> using Posnet's instruction protocol.
/// All methods return <see cref="PrintResult"/>.
/// </summary>
public class PosnetTcpPrinter : IFiscalPrinter
{
    /// <summary>
    /// Host and port are used for every new connection, written to every log line and printed on
    /// the test page.
    /// </summary>
    private readonly string  _host;
    private readonly int     _port;
    private readonly ILogger _logger;

    /// <summary>
    /// Only stores the settings, without validating them. No connection is made until a print
    /// method runs.
    /// </summary>
    public PosnetTcpPrinter(string host, int port, ILogger logger)
    {
        _host   = host;
        _port   = port;
        _logger = logger;
    }

    // ── TestConnectionAsync ───────────────────────────────────────────────────

    public async Task<PrintResult> TestConnectionAsync(TestPrintData info, CancellationToken ct)
    {
        _logger.LogInformation(
            "TestPrint — connecting to POSNET {Host}:{Port}", _host, _port);

        // The elapsed milliseconds appear in both the success and the failure log entries.
        var sw    = Stopwatch.StartNew();
        // Each call owns its own protocol instance. Every method passes the same 1250 argument
        // through unchanged.
        var proto = new PosnetProtocol(_host, _port, _logger, 1250);

        // This catch has no filter, so any exception, including OperationCanceledException from a
        // cancelled token, becomes a failed result here. The other print methods let cancellation
        // propagate.
        try
        {
            await proto.ConnectAsync(ct);

            // ── Handshake: verify device is ready via prnstate ────────────
            var stateResponse = await proto.SendAsync("prnstate");
            // prnstate serves as the readiness check, and an error reply aborts before any line is
            // printed. Only IsError is applied here, not the stricter StepFailed rule that also
            // requires an #er= marker.
            if (PosnetProtocol.IsError(stateResponse))
            {
                _logger.LogWarning(
                    "TestPrint — prnstate error: {Error}",
                    PosnetProtocol.GetError(stateResponse));
                return PrintResult.Fail($"prnstate: {PosnetProtocol.GetError(stateResponse)}");
            }
            _logger.LogDebug("TestPrint — prnstate OK: {State}", stateResponse);

            // ── Print test lines ──────────────────────────────────────────
            var testedAt = (info?.TestedAt is { } at && at != default ? at : DateTime.UtcNow).ToLocalTime();
            // Each tuple pairs the text with its fa alignment code. The title, timestamp and final
            // status line are centred and the detail lines are left-aligned. Null fields of info
            // fall back to the host or to fixed defaults.
            var lines = new[]
            {
                ("DraneTro - Test Print",                 "1"),
                (testedAt.ToString("yyyy-MM-dd HH:mm:ss"), "1"),
                ("----------------------------------------", "0"),
                ("Printer: " + (info?.PrinterName ?? _host), "0"),
                ("Vendor:  " + (info?.Vendor ?? "Posnet"),  "0"),
                ("Conn:    " + (info?.ConnectionType ?? "TcpIp"), "0"),
                ("Host:    " + _host + ":" + _port,          "0"),
                ("Agent:   " + (info?.AgentDeviceName ?? "—"), "0"),
                ("----------------------------------------", "0"),
                ("CONNECTION OK",                        "1"),
            };

            foreach (var (text, style) in lines)
            {
                var safeText = TruncateLine(text);  // enforce 40-char limit
                // prnnline replies are not inspected, so only a thrown exception stops the test
                // page part-way.
                await proto.SendAsync("prnnline", "tx", safeText, "fa", style);
            }
            // Sent once, after all lines, so the whole test page forms a single non-fiscal block.
            await proto.SendAsync("prnnlast");

            _logger.LogInformation(
                "TestPrint sent to POSNET {Host}:{Port} in {Ms}ms",
                _host, _port, sw.ElapsedMilliseconds);

            return PrintResult.Ok();
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "TestPrint — failed after {Ms}ms", sw.ElapsedMilliseconds);
            // Even cancellation ends up here, so callers of this method always receive a
            // PrintResult.
            return PrintResult.Fail(ex.Message);
        }
        finally
        {
            // Runs on every exit path, including the early return after a prnstate error.
            if (proto != null) await proto.DisposeAsync();
        }
    }
    
    // ── PrintNonFiscalFooterAsync ─────────────────────────────────────────────
    // Prints configured footer blocks as a non-fiscal POSNET block
    // after the fiscal section (prnfprintend) has been closed. Silently skips
    // if all footer fields are empty.
    //
    // prnnline: tx = text (always), fa = 0/1/2 (0=Left, 1=Center, 2=Right)
    // prnnlast: flushes the non-fiscal block
    // ─────────────────────────────────────────────────────────────────────────

    private async Task PrintNonFiscalFooterAsync(
        PosnetProtocol proto, PrintFooter footer, int orderNumber)
    {
        // The second element holds the fa alignment code that is sent with each line.
        var lines = new List<(string text, string tx)>();

        // Typed OrderFooterBlocks first, then legacy FooterBlocks
        AddBlocks(footer.OrderFooterBlocks, lines);
        // Both typed lists are appended when present. For example, two order blocks and one legacy
        // block give three lines in that order, and the flat fields below are then ignored.
        AddBlocks(footer.FooterBlocks, lines);

        // Last resort: flat legacy text fields
        if (lines.Count == 0)
        {
            // Blank or whitespace-only fields are skipped. Non-empty ones are cut to their first
            // 40 characters by Clean.
            if (!string.IsNullOrWhiteSpace(footer.ThankYouText))
                lines.Add((Clean(footer.ThankYouText), "1")); // centred
            if (!string.IsNullOrWhiteSpace(footer.LoyaltyMessage))
                lines.Add((Clean(footer.LoyaltyMessage), "0")); // left
            if (!string.IsNullOrWhiteSpace(footer.PromotionalMessage))
                lines.Add((Clean(footer.PromotionalMessage), "0")); // left
            if (!string.IsNullOrWhiteSpace(footer.CustomFooterText))
                lines.Add((Clean(footer.CustomFooterText), "0")); // left
        }

        if (lines.Count == 0)
            return; // nothing to print — silent skip

        _logger.LogDebug(
            "FiscalReceipt #{Number} — printing {Count} non-fiscal footer line(s)",
            orderNumber, lines.Count);

        // Replies are not checked. An exception here propagates into the catch of
        // PrintFiscalReceiptAsync, which then returns a failure even though the fiscal receipt was
        // already closed and printed.
        foreach (var (text, fa) in lines)
            await proto.SendAsync("prnnline", "tx", text, "fa", fa);

        await proto.SendAsync("prnnlast");
    }

    // ── Response helpers ──────────────────────────────────────────────────────

    /// <summary>
    /// Returns true if the response indicates a failure: either an explicit error marker,
    /// or no "#er=" result marker in the response.
    /// </summary>
    private static bool StepFailed(string response)
        => PosnetProtocol.IsError(response)
           || !response.Contains("#er=", StringComparison.Ordinal);

    /// <summary>
    /// Best-effort cancel — any error while cancelling is swallowed.
    /// </summary>
    private static async Task CancelAsync(PosnetProtocol proto)
    {
        // Callers use this only while a fiscal receipt is open. They return their own failure
        // result whether or not prncancel succeeds.
        try { await proto.SendAsync("prncancel"); }
        catch
        {
            // Cancel was attempted; there is nothing more we can do here.
        }
    }
    
    // ── Helpers ───────────────────────────────────────────────────────────────

    /// <summary>VAT group letter from the zero-based category, clamped to A–G as on the Elzab driver.</summary>
    internal static string VatGroup(int vatCategory) => ((char)('A' + Math.Clamp(vatCategory, 0, 6))).ToString();

    /// <summary>Truncates to the 40-char Posnet line limit.</summary>
    internal static string TruncateLine(string text) => text.Length <= 40 ? text : text[..40];

    /// <summary>Adds one (text, fa) entry per footer block, truncated to 40 chars.</summary>
    private static void AddBlocks(List<FooterBlock>? blocks, List<(string, string)> lines)
    {
        // A null or empty list adds nothing, which leaves the fallback decision to the caller's
        // line count.
        if (blocks == null || blocks.Count == 0) return;
        foreach (var b in blocks)
        {
            // Uses the same cut as TruncateLine, so a 52-character block keeps only its first 40
            // characters.
            var text = b.Text.Length > 40 ? b.Text[..40] : b.Text;
            // Any alignment other than Center or Right, including Left, maps to "0".
            var fa = b.Alignment switch
            {
                FooterBlockAlignment.Center => "1",
                FooterBlockAlignment.Right => "2",
                _ => "0"
            };
            lines.Add((text, fa));
        }
    }

    /// <summary>Truncates to the 40-char Posnet line limit.</summary>
    internal static string Clean(string s) => s.Length <= 40 ? s : s[..40];

    // ── PrintPreCheckAsync ────────────────────────────────────────────────────
    public async Task<PrintResult> PrintPreCheckAsync
        (PreCheckData preCheck, OrgPrintProfile orgProfile,
        PrintFooter footer, CancellationToken ct)
    {
        _logger.LogInformation(
            "PreCheck order {Number} — connecting to POSNET {Host}:{Port} (non-fiscal)",
            preCheck.OrderNumber, _host, _port);

        var sw = Stopwatch.StartNew();
        var proto  = new PosnetProtocol(_host, _port, _logger, 1250);

        try
        {
            await proto.ConnectAsync(ct);

            // PreCheckFormatter decides the text and alignment. This loop only truncates each line
            // and sends it, with fa converted to its string form.
            foreach (var (text, fa) in PreCheckFormatter.BuildLines(preCheck, orgProfile))
            {
                // Replies are not checked, so the result is Ok whenever no exception is thrown.
                var safeText = text.Length > 40 ? text[..40] : text;
                await proto.SendAsync(
                    "prnnline",
                    "tx", safeText,
                    "fa", fa.ToString());
            }

            await proto.SendAsync("prnnlast");

            _logger.LogInformation(
                "PreCheck order {Number} printed via POSNET in {Ms}ms",
                preCheck.OrderNumber, sw.ElapsedMilliseconds);

            return PrintResult.Ok();
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            // The filter excludes OperationCanceledException, which therefore reaches the caller,
            // though the connection is still disposed in the finally block.
            _logger.LogError(ex,
                "PreCheck — unhandled exception after {Ms}ms",
                sw.ElapsedMilliseconds);
            return PrintResult.Fail(ex.Message);
        }
        finally
        {
            if (proto != null) await proto.DisposeAsync();
        }
    }
    
    // ── PrintReturnProtocolAsync ──────────────────────────────────────────────
    //
    // Prints a non-fiscal return protocol via prnnline / prnnlast only.
    // Return protocols are not fiscal receipts.
    //
    // prnnline: tx = text (always), fa = 0/1/2 (0=Left, 1=Center, 2=Right)
    // ─────────────────────────────────────────────────────────────────────────

    public async Task<PrintResult> PrintReturnProtocolAsync
        (ReturnProtocolData protocol, OrgPrintProfile orgProfile, CancellationToken ct)
    {
        _logger.LogInformation(
            "ReturnProtocol order #{Number} — connecting to POSNET {Host}:{Port}",
            protocol.OriginalOrderNumber, _host, _port);

        var sw    = Stopwatch.StartNew();
        var proto = new PosnetProtocol(_host, _port, _logger, 1250);

        try
        {
            await proto.ConnectAsync(ct);

            // ReturnProtocolFormatter supplies the text and fa. Each line gets the same
            // 40-character cut, and its reply is not checked.
            foreach (var (text, fa) in ReturnProtocolFormatter.BuildLines(protocol))
            {
                var safeText = text.Length > 40 ? text[..40] : text;
                await proto.SendAsync(
                    "prnnline",
                    "tx", safeText,
                    "fa", fa.ToString());
            }

            await proto.SendAsync("prnnlast");

            _logger.LogInformation(
                "ReturnProtocol order #{Number} printed via POSNET in {Ms}ms",
                protocol.OriginalOrderNumber, sw.ElapsedMilliseconds);

            return PrintResult.Ok();
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            _logger.LogError(ex,
                "ReturnProtocol — unhandled exception after {Ms}ms",
                sw.ElapsedMilliseconds);
            return PrintResult.Fail(ex.Message);
        }
        finally
        {
            if (proto != null) await proto.DisposeAsync();
        }
    }

    // ── PrintDailyReportAsync ─────────────────────────────────────────────────
    //
    // Triggers the printer's own daily report (raport dobowy):
    // fires dailyrep and retrieves the report number.
    // Report lines are printed by the device itself — we do not compose them.
    // ─────────────────────────────────────────────────────────────────────────

    public async Task<PrintResult> PrintDailyReportAsync
        (FiscalDailyReportData report, OrgPrintProfile orgProfile, CancellationToken ct)
    {
        _logger.LogInformation(
            "DailyReport (raport dobowy) — connecting to POSNET {Host}:{Port}",
            _host, _port);

        var sw    = Stopwatch.StartNew();
        var proto = new PosnetProtocol(_host, _port, _logger, 1250);

        try
        {
            await proto.ConnectAsync(ct);

            // dailyrep is the only command sent, because the device composes and prints the report
            // itself.
            var raportResponse = await proto.SendAsync("dailyrep");

            // Only IsError is applied here, so a reply with no error marker counts as success even
            // without an #er= marker.
            if (PosnetProtocol.IsError(raportResponse))
            {
                _logger.LogError(
                    "DailyReport — dailyrep failed: {Error}",
                    PosnetProtocol.GetError(raportResponse));

                return PrintResult.Fail($"dailyrep failed: {PosnetProtocol.GetError(raportResponse)}");
            }

            // nr may be absent. The value, possibly null, is passed into PrintResult.Ok as is,
            // while the log shows a placeholder instead.
            var raportNr = PosnetProtocol.GetField(raportResponse, "nr");

            _logger.LogInformation(
                "DailyReport printed OK via POSNET TCP {Host}:{Port} in {Ms}ms — report nr: {Nr}",
                _host, _port, sw.ElapsedMilliseconds, raportNr ?? "(not returned)");

            return PrintResult.Ok(raportNr);
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            _logger.LogError(ex,
                "DailyReport — unhandled exception after {Ms}ms", sw.ElapsedMilliseconds);
            return PrintResult.Fail(ex.Message);
        }
        finally
        {
            if (proto != null) await proto.DisposeAsync();
        }
    }
    
    // ── PrintFiscalReceiptAsync ───────────────────────────────────────────────

    public async Task<PrintResult> PrintFiscalReceiptAsync(
        FiscalReceiptData   receipt,
        OrgPrintProfile     orgProfile,
        PrintFooter         footer,
        CancellationToken   ct)
    {
        _logger.LogInformation(
            "FiscalReceipt #{Number} — connecting to POSNET {Host}:{Port}",
            receipt.OrderNumber, _host, _port);

        var sw         = Stopwatch.StartNew();
        var proto      = new PosnetProtocol(_host, _port, _logger, 1250);
        // True only between a successful prinvopen and either a cancel or a successful
        // prnfprintend. The catch block uses it to decide whether prncancel is needed.
        var fiscalOpen = false;

        try
        {
            await proto.ConnectAsync(ct);

            // ── Step 1: Customer data (prninvcust) — before prinvopen ───────
            // The receipt model carries the buyer's NIP only, no buyer name.
            string? customerName = null;
            var customerNip  = receipt.CustomerNip;
            // customerName is null here, so the block runs only for a non-blank NIP, and tr0 then
            // carries the fixed fallback text.
            if (!string.IsNullOrWhiteSpace(customerName) ||
                !string.IsNullOrWhiteSpace(customerNip))
            {
                // Sent before prinvopen. Its reply is not checked, so a rejected buyer record does
                // not stop the receipt.
                await proto.SendAsync("prninvcust",
                    "tg0",  "1",
                    "tr0",  string.IsNullOrWhiteSpace(customerName) ? "Sprzedaż detaliczna" : TruncateLine(customerName),
                    "tg1",  "4",   // NIP
                    "tr1",  TruncateLine(customerNip ?? ""));
            }

            // ── Step 2: Open the fiscal receipt (mode 2 = receipt) ───────────
            var openResponse = await proto.SendAsync("prinvopen", "tp", "2");
            // StepFailed also treats a reply lacking #er= as a failure. No receipt is open yet, so
            // no cancel is sent.
            if (StepFailed(openResponse))
            {
                _logger.LogError(
                    "FiscalReceipt #{Number} — prinvopen failed: {Error}",
                    receipt.OrderNumber, PosnetProtocol.GetError(openResponse));
                return PrintResult.Fail($"prinvopen: {PosnetProtocol.GetError(openResponse)}");
            }
            fiscalOpen = true;

            // ── Step 3: Cashier (operator) ───────────────────────────────────
            var cashier = string.IsNullOrWhiteSpace(receipt.CashierName)
                ? "Obsługa"
                : TruncateLine(receipt.CashierName!);

            // The injoper reply is not checked. A blank cashier name falls back to the fixed
            // operator label above.
            await proto.SendAsync("injoper",
                "in",     cashier,      // operator number or name
                "pr",     "0",          // password (none)
                "filespr", "0",         // sign-on mode (0=immediately)
                "trfiskal", "0");       // no sales report on sign-on

            // ── Step 4: Sale lines (prnlinadd) ───────────────────────────────
            foreach (var item in receipt.Items)
            {
                // Parameters alternate name and value. Prices and quantity use invariant culture,
                // so the decimal separator is always a dot; for example, 12.5 becomes "12.50".
                var p = new List<string>
                {
                    "in",    TruncateLine(item.Name),                                          // item name
                    "pr",    item.UnitPrice.ToString("0.00", CultureInfo.InvariantCulture),    // unit price
                    "vg",    VatGroup(item.VatCategory),                                       // VAT group (A–G)
                    "il",    item.Quantity.ToString(CultureInfo.InvariantCulture)              // quantity
                };

                if (item.LineDiscounts != null)
                {
                    foreach (var discount in item.LineDiscounts)
                    {
                        // Each discount appends another fundpln pair, so two discounts put the key
                        // into one command twice.
                        p.Add("fundpln"); // nominal discount amount
                        p.Add(discount.Amount.ToString("0.00", CultureInfo.InvariantCulture));
                    }
                }

                var lineResponse = await proto.SendAsync("prnlinadd", p.ToArray());
                if (StepFailed(lineResponse))
                {
                    _logger.LogError(
                        "FiscalReceipt #{Number} — prnlinadd failed: {Error}",
                        receipt.OrderNumber, PosnetProtocol.GetError(lineResponse));
                    // The receipt is open at this point, so it is cancelled before the failure is
                    // returned. The remaining sale lines are never sent.
                    await CancelAsync(proto);
                    fiscalOpen = false;
                    return PrintResult.Fail($"prnlinadd: {PosnetProtocol.GetError(lineResponse)}");
                }
            }

            // ── Step 5: Payment methods (prnkwtot7) ──────────────────────────
            if (receipt.Payments?.Count > 0)
            {
                // A null or empty payment list skips this step entirely. The non-cash sum is only
                // logged and feeds no command.
                var nonCashTotal = receipt.Payments
                    .Where(p => !p.Method.Equals("cash", StringComparison.OrdinalIgnoreCase))
                    .Sum(p => p.Amount);

                _logger.LogDebug(
                    "FiscalReceipt #{Number} — non-cash payments total {Amount}",
                    receipt.OrderNumber, nonCashTotal);

                foreach (var payment in receipt.Payments)
                {
                    // The comparison ignores case, so "Cash" and "CASH" both map to kwttyp 3, and
                    // every other method is sent as 1. prnkwtot7 replies are not checked.
                    var isCash = payment.Method.Equals("cash", StringComparison.OrdinalIgnoreCase);

                    await proto.SendAsync("prnkwtot7",
                        "kwttyp",   isCash ? "3" : "1",   // 3 = cash, 1 = card
                        "kwtzam",   payment.Amount.ToString("0.00", CultureInfo.InvariantCulture));
                }
            }

            // ── Step 6: Close fiscal receipt and print ───────────────────────
            var endResponse = await proto.SendAsync("prnfprintend", "vatReceipt", "0");
            // A failed prnfprintend leaves the receipt open, so it is cancelled before returning.
            if (StepFailed(endResponse))
            {
                _logger.LogError(
                    "FiscalReceipt #{Number} — prnfprintend failed: {Error}",
                    receipt.OrderNumber, PosnetProtocol.GetError(endResponse));
                await CancelAsync(proto);
                fiscalOpen = false;
                return PrintResult.Fail($"prnfprintend: {PosnetProtocol.GetError(endResponse)}");
            }
            // Cleared before the footer runs, so a footer exception does not send prncancel for a
            // receipt that is already closed.
            fiscalOpen = false;

            // ── Step 7: Non-fiscal footer — AFTER prnfprintend ───────────────
            await PrintNonFiscalFooterAsync(proto, footer, receipt.OrderNumber);

            _logger.LogInformation(
                "FiscalReceipt #{Number} printed OK via POSNET TCP in {Ms}ms",
                receipt.OrderNumber, sw.ElapsedMilliseconds);

            return PrintResult.Ok();
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            _logger.LogError(ex,
                "FiscalReceipt #{Number} — unhandled exception after {Ms}ms",
                receipt.OrderNumber, sw.ElapsedMilliseconds);
            // Only an open receipt is cancelled. OperationCanceledException skips this catch, so
            // cancelling mid-receipt sends no prncancel before the connection is disposed.
            if (fiscalOpen) await CancelAsync(proto);
            return PrintResult.Fail(ex.Message);
        }
        finally
        {
            // Disposal follows any cancel above and runs on every exit path, including the early
            // returns after failed steps.
            if (proto != null) await proto.DisposeAsync();
        }
    }
}
