using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.Logging;
using DraneTro.PrintAgent.Printers;

namespace DraneTro.Mobile.Infrastructure.Services.Printing;

/// <summary>Dispatches by <see cref="PrinterTransportKind"/> to whichever
/// <see cref="IPrinterTransport"/> the platform registered.</summary>
public sealed class PrinterTransportFactory : IPrinterTransportFactory {
    private readonly ILogger<PrinterTransportFactory> _logger;
    private readonly List<IPrinterTransport> _transports;

    public PrinterTransportFactory(IEnumerable<IPrinterTransport> transports,
                                   ILogger<PrinterTransportFactory> logger) {
        _logger = logger;
        // Copied once so later enumeration of the injected sequence is not repeated per call.
        _transports = transports.ToList();
    }

    /// <summary>True when this platform can drive printers of that kind.</summary>
    public bool Supports(PrinterTransportKind kind) => _transports.Any(t => t.Kind == kind);

    /// <remarks>A target that is not fully configured is not openable. A second
    /// case is a target whose kind has no registered transport. In both cases
    /// the result is null, and the reason is logged.</remarks>
    public IKitchenPrinter? Create(LocalPrinterTarget target) {
        if (!target.IsReachableInPrinciple) {
            _logger.LogWarning("Printer '{Name}' ({Kind}) is not fully configured — nothing to connect to", target.Name, target.Kind);
            return null;
        }

        // When several transports register the same kind, the first in registration order wins.
        var transport = _transports.FirstOrDefault(t => t.Kind == target.Kind);
        if (transport is null) {
            _logger.LogWarning("No {Kind} transport is registered on this platform — printer '{Name}' unusable",
                target.Kind, target.Name);
            return null;
        }

        // Only exceptions from opening are caught here; the checks above return null without
        // throwing.
        try {
            return transport.Create(target);
        } catch (Exception ex) {
            // A wrong IP, an unreachable subnet, a detached dongle - none of these
            // may stop the other printers starting up.
            _logger.LogError(ex, "Opening printer '{Name}' ({Kind}) failed", target.Name, target.Kind);
            return null;
        }
    }
}
