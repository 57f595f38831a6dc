using Microsoft.Extensions.Logging;
using DraneTro.Mobile.Infrastructure.Services.Printing;

namespace DraneTro.Mobile.Services.Printing;

/// <summary>
/// Windows driver for a printer installed in the OS (<see cref="PrinterTransportKind.Installed"/>,
/// target.Address = the Windows queue name). Sends a RAW ESC/POS job into the queue through
/// <see cref="EscPosWindowsPrinter"/>.
/// </summary>
public sealed class WindowsInstalledPrinterTransport : IPrinterTransport
{
    private readonly ILoggerFactory _loggerFactory;

    public PrinterTransportKind Kind => PrinterTransportKind.Installed;

    public WindowsInstalledPrinterTransport(ILoggerFactory loggerFactory) => _loggerFactory = loggerFactory;

    public DraneTro.PrintAgent.Printers.IKitchenPrinter? Create(LocalPrinterTarget target)
    {
        // Address holds the printer/queue name for installed printers.
        if (string.IsNullOrWhiteSpace(target.Address)) return null;
        // Name is the station label and Address the Windows queue passed to OpenPrinter.
        return new EscPosWindowsPrinter(
            target.Name,
            target.Address,
            target.CodePage,
            _loggerFactory.CreateLogger<EscPosWindowsPrinter>(),
            target.TextEncoding,
            target.PaperWidthMm);
    }
}
