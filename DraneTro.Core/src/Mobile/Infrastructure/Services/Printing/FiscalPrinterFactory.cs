using Microsoft.Extensions.Logging;
using DraneTro.Contracts.Printer;
using DraneTro.PrintAgent.Printers;
using DraneTro.PrintAgent.Printers.Elzab;
using DraneTro.PrintAgent.Printers.Novitus;
using DraneTro.PrintAgent.Printers.Posnet;

namespace DraneTro.Mobile.Infrastructure.Services.Printing;

public sealed class FiscalPrinterFactory : IFiscalPrinterFactory {
    private readonly ILoggerFactory _loggerFactory;

    public FiscalPrinterFactory(ILoggerFactory loggerFactory) => _loggerFactory = loggerFactory;

    /// <summary>
    ///   Opens the TCP fiscal printer for the target's vendor. It returns null
    ///   when the target has no host or no valid port, or when the vendor is
    ///   unknown.
    /// </summary>
    public IFiscalPrinter? Create(FiscalPrinterTarget target) {
        // A zero or negative port is treated as unconfigured; the vendor constructor is never
        // reached with it.
        if (string.IsNullOrWhiteSpace(target.Host) || target.Port <= 0) return null;

        // Each vendor gets its own typed logger so its messages carry its own category; a vendor
        // value with no branch here yields null, the same as an unconfigured target.
        return target.Vendor switch {
            FiscalPrinterVendor.Posnet => new PosnetTcpPrinter(target.Host, target.Port,
                _loggerFactory.CreateLogger<PosnetTcpPrinter>()),
            FiscalPrinterVendor.Novitus => new NovitusTcpPrinter(target.Host, target.Port,
                _loggerFactory.CreateLogger<NovitusTcpPrinter>()),
            FiscalPrinterVendor.Elzab => new ElzabTcpPrinter(target.Host, target.Port,
                _loggerFactory.CreateLogger<ElzabTcpPrinter>()),
            _ => null,
        };
    }
}
