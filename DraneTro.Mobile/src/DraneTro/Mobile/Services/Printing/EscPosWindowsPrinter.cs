/*
 * Sends ESC/POS jobs to a Windows printer queue through the winspool API. Each public print method
 * has an agent formatter build the ticket bytes, using the encoding and paper width fixed at
 * construction, and passes them to SendRaw. SendRaw may splice in a code-page select command, logs
 * the decoded ticket, and then runs the spooler calls in order: open printer, start document,
 * start page, write, end page, end document, close. Spooler failures come back as Fail results
 * rather than exceptions. The work runs synchronously, and each method returns an already
 * completed task.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;
using Microsoft.Extensions.Logging;
using DraneTro.PrintAgent.Models;
using DraneTro.PrintAgent.Printers;
using DraneTro.PrintAgent.Printers.EscPos;

namespace DraneTro.Mobile.Services.Printing;

/// <summary>
/// ESC/POS for a Windows **USB** printer — sends raw bytes into the printer's own print queue
/// (Settings → Printers), which drives the device through the installed driver. Built on
/// <see cref="EscPosBytes"/> and the agent's ESC/POS formatters.
/// </summary>
[System.Runtime.Versioning.SupportedOSPlatform("windows")]
public class EscPosWindowsPrinter : IKitchenPrinter
{
    /// <summary>
    /// Mirrors the Win32 DOC_INFO_1 structure that StartDocPrinter takes at level 1, so the
    /// sequential layout and wide-string marshalling must stay as they are.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct DocInfo
    {
        [MarshalAs(UnmanagedType.LPWStr)] public string DocName;
        /// <summary>
        /// Left null, so the spooler sends output to the printer's port instead of a file.
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)] public string? OutputFile;
        [MarshalAs(UnmanagedType.LPWStr)] public string DataType;
    }

    /// <summary>
    /// A handle opened here must be released with ClosePrinter. SetLastError lets
    /// Marshal.GetLastWin32Error report why a call failed.
    /// </summary>
    [DllImport("winspool.drv", SetLastError = true, CharSet = CharSet.Unicode)]
    private static extern bool OpenPrinter(string name, out IntPtr handle, IntPtr defaults);

    [DllImport("winspool.drv", SetLastError = true)]
    private static extern bool ClosePrinter(IntPtr handle);

    [DllImport("winspool.drv", SetLastError = true, CharSet = CharSet.Unicode)]
    private static extern bool StartDocPrinter(IntPtr handle, int level, ref DocInfo info);

    [DllImport("winspool.drv", SetLastError = true)]
    private static extern bool EndDocPrinter(IntPtr handle);

    [DllImport("winspool.drv", SetLastError = true)]
    private static extern bool StartPagePrinter(IntPtr handle);

    [DllImport("winspool.drv", SetLastError = true)]
    private static extern bool EndPagePrinter(IntPtr handle);

    /// <summary>
    /// The written count reports how many bytes the spooler accepted, and SendRaw compares it with
    /// the count it requested.
    /// </summary>
    [DllImport("winspool.drv", SetLastError = true)]
    private static extern bool WritePrinter(IntPtr handle, byte[] buf, int count, out int written);

    public string StationName { get; }

    private readonly string _printerName;
    /// <summary>
    /// Null means no code-page select command is inserted into jobs.
    /// </summary>
    private readonly byte? _codePage;
    private readonly System.Text.Encoding _encoding;
    /// <summary>
    /// Passed unchanged to the formatters and CharsPerLine, which turn it into a line width; null
    /// is left for them to handle.
    /// </summary>
    private readonly int? _paperWidthMm;
    private readonly ILogger<EscPosWindowsPrinter> _logger;

    public EscPosWindowsPrinter(string stationName, string printerName, byte? codePage,
        ILogger<EscPosWindowsPrinter> logger, int? textEncoding = null, int? paperWidthMm = null)
    {
        StationName = stationName;
        _printerName = printerName;
        _codePage = codePage;
        // Resolved once here; every formatter for this printer uses the same encoding.
        _encoding = EscPosBytes.ResolveEncoding(textEncoding);
        _paperWidthMm = paperWidthMm;
        _logger = logger;
    }

    public Task<PrintResult> PrintKitchenOrderAsync(KitchenOrderData order, OrgPrintProfile orgProfile, CancellationToken ct)
    {
        _logger.LogInformation("KitchenOrder #{Number} — {Items} item(s), station={Station} — ESC/POS USB '{Printer}'",
            order.OrderNumber, order.Items.Count, StationName, _printerName);
        return Task.FromResult(SendRaw(EscPosKitchenFormatter.Format(order, orgProfile, _encoding, _paperWidthMm), "KitchenOrder"));
    }

    /// <summary>
    /// Unlike the other jobs, invoices get no entry log of their own, only the logs written inside
    /// SendRaw.
    /// </summary>
    public Task<PrintResult> PrintInvoiceAsync(InvoicePrintoutData invoice, CancellationToken ct)
        => Task.FromResult(SendRaw(EscPosInvoiceFormatter.Format(invoice, _encoding, _paperWidthMm), "Invoice"));

    public Task<PrintResult> PrintPreCheckAsync(PreCheckData preCheck, OrgPrintProfile orgProfile, PrintFooter footer, CancellationToken ct)
    {
        _logger.LogInformation("PreCheck order={Order} table={Table} — ESC/POS USB '{Printer}'",
            preCheck.OrderNumber, preCheck.TableName, _printerName);
        return Task.FromResult(SendRaw(EscPosPreCheckFormatter.Format(preCheck, orgProfile, _encoding, footer, _paperWidthMm), "PreCheck"));
    }

    public Task<PrintResult> TestConnectionAsync(TestPrintData info, CancellationToken ct)
    {
        _logger.LogInformation("TestPrint — ESC/POS USB '{Printer}'", _printerName);
        // The info argument may be null, so each field falls back to the configured printer name,
        // "EscPos" or a dash.
        var lines = new List<string>
        {
            $"Printer: {info?.PrinterName ?? _printerName}",
            $"Vendor:  {info?.Vendor ?? "EscPos"}",
            "Conn:    USB / Windows",
            $"Name:    {_printerName}",
        };
        // The station line is added only when the station name is non-empty.
        if (info?.StationName is { Length: > 0 } station) lines.Add($"Station: {station}");
        lines.Add($"Agent:   {info?.AgentDeviceName ?? "—"}");
        // CharsPerLine converts the paper width into the column count the test ticket is laid out
        // to.
        var data = EscPosBytes.BuildTestTicket(info, lines, _encoding, _codePage, EscPosBytes.CharsPerLine(_paperWidthMm));
        return Task.FromResult(SendRaw(data, "TestPrint"));
    }

    private PrintResult SendRaw(byte[] data, string jobType)
    {
        // Example: with a code page set, a 10-byte job carrying a k-byte select command becomes 10
        // + k bytes, in the order first 2 bytes, select command, remaining 8 bytes.
        if (_codePage.HasValue)
        {
            var selectCodePage = EscPosBytes.SelectCodePage(_codePage.Value);
            // The select command goes after the first two bytes, so it follows the leading
            // initialize command the formatters put first and is not reset by it. Jobs under two
            // bytes get it prepended.
            data = data.Length < 2
                ? Concat(selectCodePage, data)
                : Concat(Concat(data[..2], selectCodePage), data[2..]);
        }

        // This log is written before the printer is opened, so the ticket text is recorded even
        // when the job later fails.
        _logger.LogInformation("ESC/POS USB '{Printer}' [{Type}] encoding={Encoding} codePage={CodePage} ticket text:\n{Text}",
            _printerName, jobType, _encoding.WebName, _codePage?.ToString() ?? "none",
            EscPosBytes.DecodeTextForLog(data, _encoding));

        // Timing starts before OpenPrinter and is read only on success, so the reported time
        // covers the whole spooler sequence.
        var sw = Stopwatch.StartNew();
        _logger.LogDebug("ESC/POS USB '{Printer}' [{Type}] — opening, {Bytes} bytes to send", _printerName, jobType, data.Length);

        // Failures before the job opens return a Fail result with the Win32 error rather than
        // throwing.
        if (!OpenPrinter(_printerName, out var handle, IntPtr.Zero))
        {
            var err = Marshal.GetLastWin32Error();
            _logger.LogError("ESC/POS USB '{Printer}' — OpenPrinter failed (Win32 error {Error})", _printerName, err);
            return PrintResult.Fail(
                $"Cannot open printer '{_printerName}' (error {err}). " +
                $"Check the printer name in Settings → Printers & Scanners.");
        }

        // The nested finally blocks run on the early returns too. ClosePrinter runs on every path
        // once the printer opens, and EndDocPrinter runs once a document has started.
        try
        {
            // The RAW data type makes the spooler pass the bytes to the device untouched instead
            // of rendering them through the driver.
            var doc = new DocInfo { DocName = "DraneTro", DataType = "RAW" };
            if (!StartDocPrinter(handle, 1, ref doc))
            {
                var err = Marshal.GetLastWin32Error();
                _logger.LogError("ESC/POS USB '{Printer}' — StartDocPrinter failed (Win32 error {Error})", _printerName, err);
                return PrintResult.Fail($"StartDocPrinter failed (error {err})");
            }

            try
            {
                // A refused page, a failed write or a short write returns a Fail result with the
                // Win32 error; the byte counts are logged.
                if (!StartPagePrinter(handle))
                {
                    var err = Marshal.GetLastWin32Error();
                    _logger.LogError("ESC/POS USB '{Printer}' — StartPagePrinter failed (Win32 error {Error})", _printerName, err);
                    return PrintResult.Fail($"StartPagePrinter failed (error {err})");
                }
                var writeOk = WritePrinter(handle, data, data.Length, out var written);
                // The error code is read straight after WritePrinter, before the logging and
                // EndPagePrinter calls that come next can replace the thread's last error.
                var writeErr = Marshal.GetLastWin32Error();
                _logger.LogDebug("ESC/POS USB '{Printer}' — WritePrinter: requested={Requested} written={Written}", _printerName, data.Length, written);
                // The page is ended before the write result is checked, so it is closed on success
                // and on failure; this call's own result is ignored.
                EndPagePrinter(handle);
                // A short write also counts as failure. For example, 256 bytes written of 512
                // requested returns "256 of 512 bytes written" with the saved error code.
                if (!writeOk || written != data.Length)
                {
                    _logger.LogError("ESC/POS USB '{Printer}' — WritePrinter failed: requested={Requested} written={Written} (Win32 error {Error})",
                        _printerName, data.Length, written, writeErr);
                    return PrintResult.Fail($"WritePrinter failed: {written} of {data.Length} bytes written (error {writeErr})");
                }
            }
            finally { EndDocPrinter(handle); }
        }
        finally { ClosePrinter(handle); }

        _logger.LogInformation("ESC/POS USB '{Printer}' [{Type}] — {Bytes} bytes sent in {Ms}ms",
            _printerName, jobType, data.Length, sw.ElapsedMilliseconds);
        return PrintResult.Ok();
    }

    /// <summary>
    /// Allocates a new array of the combined length and copies a and then b into it, leaving both
    /// inputs unchanged.
    /// </summary>
    private static byte[] Concat(byte[] a, byte[] b)
    {
        var buf = new byte[a.Length + b.Length];
        a.CopyTo(buf, 0);
        b.CopyTo(buf, a.Length);
        return buf;
    }
}
