using Microsoft.Extensions.Logging;
using DraneTro.PrintAgent.Printers;
using DraneTro.PrintAgent.Printers.EscPos;

namespace DraneTro.Mobile.Infrastructure.Services.Printing;

/// <summary>
/// Raw ESC/POS over TCP/9100 — the protocol every LAN thermal receipt printer speaks. Realised
/// by the PrintAgent's own <see cref="EscPosTcpKitchenPrinter"/>, so this device prints with the
/// same formatting and logic as the agent.
/// </summary>
public sealed class TcpPrinterTransport : IPrinterTransport
{
    public const int DefaultPort = 9100;

    private readonly ILoggerFactory _loggerFactory;

    public TcpPrinterTransport(ILoggerFactory loggerFactory)
    {
        _loggerFactory = loggerFactory;
    }

    public PrinterTransportKind Kind => PrinterTransportKind.Tcp;

    /// <summary>
    /// A blank host returns null instead of a printer. The seeder already drops such rows, but
    /// device-local targets are not filtered there.
    /// </summary>
    public IKitchenPrinter? Create(LocalPrinterTarget target)
    {
        if (string.IsNullOrWhiteSpace(target.Host)) return null;
        return new EscPosTcpKitchenPrinter(
            stationName: target.Name,
            host: target.Host,
            port: target.Port ?? DefaultPort,
            codePage: target.CodePage,
            logger: _loggerFactory.CreateLogger<EscPosTcpKitchenPrinter>(),
            textEncoding: target.TextEncoding,
            paperWidthMm: target.PaperWidthMm);
    }
}
