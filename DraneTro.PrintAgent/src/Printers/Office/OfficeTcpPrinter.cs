using System.Text;
using Microsoft.Extensions.Logging;
using DraneTro.PrintAgent.Models;
using DraneTro.PrintAgent.Printers.EscPos;

namespace DraneTro.PrintAgent.Printers.Office;

/// <summary>
/// An office (PCL) printer on a raw TCP port (JetDirect, usually 9100). The tickets are
/// rendered as for ESC/POS, then sent as their plain text between PCL resets, ended by a
/// form feed. It prints no QR code, so invoices are refused.
/// </summary>
public class OfficeTcpPrinter(string stationName, string host, int port, ILogger<OfficeTcpPrinter> logger,
                              int? textEncoding = null, int? paperWidthMm = null)
    : EscPosTcpKitchenPrinter(stationName, host, port, null, logger, textEncoding, paperWidthMm)
{
    private static readonly byte[] PclReset = [0x1B, (byte)'E'];

    protected override string Label => "Office (PCL) TCP";

    protected override byte[] PrepareForPrinter(byte[] ticket)
    {
        var text = EscPosBytes.DecodeTextForLog(ticket, _encoding).Replace("\n", "\r\n");
        return [.. PclReset, .. _encoding.GetBytes(text), 0x0C, .. PclReset];
    }

    public override Task<PrintResult> PrintInvoiceAsync(InvoicePrintoutData invoice, CancellationToken ct)
        => Task.FromResult(PrintResult.Fail($"Printer '{StationName}' can't print invoices with a QR code."));
}
