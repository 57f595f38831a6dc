using System.Diagnostics;
using System.Net.Sockets;
using System.Text;
using Microsoft.Extensions.Logging;
using DraneTro.PrintAgent.Models;

namespace DraneTro.PrintAgent.Printers.EscPos;

/// <summary>
/// Generic ESC/POS kitchen printer over a raw TCP connection to the given host and port.
/// The agent opens the outbound connection for each job.
///
/// Ticket construction and send logic live here, so subclasses that use another
/// transport produce identical receipt bytes.
/// </summary>
public class EscPosTcpKitchenPrinter : IKitchenPrinter
{
    private readonly string           _host;
    private readonly int              _port;
    private readonly byte?            _codePage;
    private readonly ILogger          _logger;

    /// <summary>
    /// Protected so transport subclasses render with the same encoding and paper width as this
    /// class.
    /// </summary>
    protected readonly Encoding       _encoding;
    protected readonly int?           _paperWidthMm;

    public string StationName { get; }

    public EscPosTcpKitchenPrinter(string stationName, string host, int port, byte? codePage, ILogger<EscPosTcpKitchenPrinter> logger,
                             int? textEncoding = null, int? paperWidthMm = null)
        : this(stationName, host, port, codePage, (ILogger)logger, textEncoding, paperWidthMm) { }

    // Shared core for subclasses that keep their own logging category while reusing
    // the exact same receipt rendering and connection/send logic.
    protected EscPosTcpKitchenPrinter(string stationName, string host, int port, byte? codePage, ILogger logger,
                                int? textEncoding, int? paperWidthMm)
    {
        StationName   = stationName;
        _host         = host;
        _port         = port;
        _codePage     = codePage;
        // Encoding is resolved once at construction and reused for every ticket and log line.
        _encoding     = EscPosBytes.ResolveEncoding(textEncoding);
        _paperWidthMm = paperWidthMm;
        _logger       = logger;
    }

    public async Task<PrintResult> PrintKitchenOrderAsync(KitchenOrderData order, OrgPrintProfile? orgProfile, CancellationToken ct)
    {
        _logger.LogInformation(
            "KitchenOrder #{Number} — {Items} item(s), station={Station} — ESC/POS TCP {Host}:{Port}",
            order.OrderNumber, order.Items.Count, StationName, _host, _port);

        var ticket = EscPosKitchenFormatter.Format(order, orgProfile, _encoding, _paperWidthMm);
        return await SendAsync(ticket, "KitchenOrder", ct);
    }

    public virtual async Task<PrintResult> PrintInvoiceAsync(InvoicePrintoutData invoice, CancellationToken ct)
    {
        var ticket = EscPosInvoiceFormatter.Format(invoice, _encoding, _paperWidthMm);
        return await SendAsync(ticket, "Invoice", ct);
    }

    public async Task<PrintResult> PrintPreCheckAsync(PreCheckData preCheck, OrgPrintProfile? orgProfile, PrintFooter? footer, CancellationToken ct)
    {
        _logger.LogInformation(
            "PreCheck order={Order} table={Table} — ESC/POS TCP {Host}:{Port}",
            preCheck.OrderNumber, preCheck.TableName, _host, _port);

        var ticket = EscPosPreCheckFormatter.Format(preCheck, orgProfile, _encoding, footer, _paperWidthMm);
        return await SendAsync(ticket, "PreCheck", ct);
    }

    public async Task<PrintResult> TestConnectionAsync(TestPrintData? info, CancellationToken ct)
    {
        _logger.LogInformation("TestPrint — ESC/POS TCP {Host}:{Port}", _host, _port);
        // Host and port from the test payload take precedence, then its COM port, then this
        // printer's own endpoint.
        var connStr = info?.Host is not null ? $"{info.Host}:{info.Port}" : info?.ComPort ?? $"{_host}:{_port}";
        var lines = new List<string>
        {
            "Printer: " + (info?.PrinterName    ?? StationName),
            "Vendor:  " + (info?.Vendor         ?? "EscPos"),
            "Conn:    " + (info?.ConnectionType ?? "TcpIp"),
            "Host:    " + connStr,
        };
        if (info?.StationName is { Length: > 0 } st) lines.Add("Station: " + st);
        lines.Add("Agent:   " + (info?.AgentDeviceName ?? "—"));

        // The code page is passed to the test ticket builder here and PrepareForPrinter inserts
        // its selection again before sending.
        var ticket = EscPosBytes.BuildTestTicket(info, lines, _encoding, _codePage, EscPosBytes.CharsPerLine(_paperWidthMm));
        return await SendAsync(ticket, "TestPrint", ct);
    }

    // Log/diagnostics label for the transport; subclasses may override it.
    protected virtual string Label => "ESC/POS TCP";

    /// <summary>
    /// Final byte fix-up applied to a rendered ticket just before it is sent.
    /// When a code page is configured, its selection command is inserted after the
    /// two-byte init sequence; otherwise the ticket passes through unchanged.
    /// </summary>
    protected virtual byte[] PrepareForPrinter(byte[] ticket)
    {
        if (_codePage is not null)
        {
            // Tickets shorter than the init sequence get the code-page command prepended instead
            // of split.
            if (ticket.Length < 2)
                return [..EscPosBytes.SelectCodePage(_codePage.Value), ..ticket];
            // Assumes the ticket starts with a two-byte init command; the code-page selection must
            // follow it because init resets printer settings.
            return [..ticket[..2], ..EscPosBytes.SelectCodePage(_codePage.Value), ..ticket[2..]];
        }
        return ticket;
    }

    /// <summary>Connects, writes the ticket under a 10 s budget and logs success/failure.</summary>
    private async Task<PrintResult> SendAsync(byte[] ticket, string jobType, CancellationToken ct)
    {
        // Logs the decoded ticket text before the code-page fix-up, so the log shows what was
        // rendered, not the bytes sent.
        _logger.LogInformation("{Label} {Host}:{Port} [{Type}] encoding={Encoding} codePage={CodePage} ticket text:\n{Text}",
            Label, _host, _port, jobType, _encoding.WebName, _codePage?.ToString() ?? "none", EscPosBytes.DecodeTextForLog(ticket, _encoding));

        var data = PrepareForPrinter(ticket);

        var sw = Stopwatch.StartNew();
        _logger.LogDebug("{Label} {Host}:{Port} [{Type}] — connecting, {Bytes} bytes to send", Label, _host, _port, jobType, data.Length);

        try
        {
            // A fresh connection per job keeps the client stateless. Timeouts guard
            // against printer power-off / paper-jam hangs so the job reports a clean
            // error instead of blocking indefinitely.
            using var tcp = new TcpClient { SendTimeout = 10_000 };
            using var cts = CancellationTokenSource.CreateLinkedTokenSource(ct);
            // The 10 s limit applies only to connecting; writes are bounded by SendTimeout and the
            // caller's token, not this linked one.
            cts.CancelAfter(10_000);
            await tcp.ConnectAsync(_host, _port, cts.Token);
            _logger.LogDebug("{Label} {Host}:{Port} — connected in {Ms}ms", Label, _host, _port, sw.ElapsedMilliseconds);

            var stream = tcp.GetStream();
            // Uses the caller's token; once connected, the linked 10 s timeout no longer cancels
            // the write.
            await stream.WriteAsync(data, ct);
            await stream.FlushAsync(ct);

            _logger.LogInformation("{Label} {Host}:{Port} [{Type}] — {Bytes} bytes sent in {Ms}ms", Label, _host, _port, jobType, data.Length, sw.ElapsedMilliseconds);
            return PrintResult.Ok();
        }
        catch (Exception ex) when (ex is not OperationCanceledException || !ct.IsCancellationRequested)
        {
            _logger.LogError(ex, "{Label} {Host}:{Port} [{Type}] — send failed after {Ms}ms", Label, _host, _port, jobType, sw.ElapsedMilliseconds);
            return PrintResult.Fail($"{Label} {_host}:{_port} — {ex.Message}");
        }
    }
}
