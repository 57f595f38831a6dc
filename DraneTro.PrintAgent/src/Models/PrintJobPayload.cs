namespace DraneTro.PrintAgent.Models;

public class PrintJobPayload
{
    public Guid? OrderId { get; set; }
    /// <summary>
    /// Type selects which of the nullable job sections below is expected to be filled.
    /// </summary>
    public string Type { get; set; } = string.Empty;
    public OrgPrintProfile? OrgProfile { get; set; }
    public PrintFooter? Footer { get; set; }
    public FiscalReceiptData? FiscalReceipt { get; set; }
    public FiscalDailyReportData? FiscalDailyReport { get; set; }
    public ReturnProtocolData? ReturnProtocol { get; set; }
    public InvoicePrintoutData? Invoice { get; set; }
    public PreCheckData? PreCheck { get; set; }
    public KitchenOrderData? KitchenOrder { get; set; }
    public TestPrintData? TestPrint { get; set; }
}

/// A test print request used to verify a printer is reachable.
public class TestPrintData
{
    public string PrinterName { get; set; } = string.Empty;
    /// <summary>
    /// Only these vendor strings are listed; the field itself accepts any text.
    /// </summary>
    public string Vendor { get; set; } = string.Empty;       // "Elzab" | "ESC/POS"
    public string ConnectionType { get; set; } = string.Empty; // "Tcp" | "Com" | "Usb" | "Bluetooth"
    public string? Host { get; set; }
    /// <summary>
    /// Host and Port apply to TCP connections, while ComPort applies to serial ones.
    /// </summary>
    public int? Port { get; set; }
    public string? ComPort { get; set; }
    public string? StationName { get; set; }
    public string? AgentDeviceName { get; set; }
    public DateTime TestedAt { get; set; }
    /// <summary>
    /// Optional ESC/POS code-page override (0 = CP437, 2 = CP852 Latin-2, 16 = WPC-1252 Latin-1,
    /// 17 = CP866, 18 = CP865, 19 = WPC-775). When null the printer-driver default is used.
    /// </summary>
    public byte? CodePage { get; set; }

    /// <summary>
    /// Optional COM-port text-byte transport override. Only used by the ComPort path;
    /// other flows ignore it. Values:
    /// 0 = ASCII, 1 = Cp437, null or anything else = UTF-8 (default).
    /// </summary>
    public int? TextEncoding { get; set; }

    /// <summary>
    /// Receipt paper width in millimetres for the print preview. 58 mm → 32 columns of
    /// Font A, 80 mm → 48 columns.
    /// </summary>
    public int? PaperWidthMm { get; set; }
}
