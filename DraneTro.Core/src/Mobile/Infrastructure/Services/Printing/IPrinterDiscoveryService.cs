using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace DraneTro.Mobile.Infrastructure.Services.Printing;

/// <summary>
/// Finds printers visible to the device: the network sweep, Bluetooth pairing, and USB
/// attachment, merged into one list.
/// </summary>
public interface IPrinterDiscoveryService
{
    /// <summary>Runs every registered discovery source and merges the results.</summary>
    Task<IReadOnlyList<DiscoveredPrinter>> ScanAsync(CancellationToken ct = default);
}

/// <summary>One discovery mechanism (network, Bluetooth, USB).</summary>
public interface IPrinterDiscoverySource
{
    /// <summary>The transport this source finds printers on.</summary>
    PrinterTransportKind Kind { get; }

    /// <summary>
    /// Returns the printers found right now.
    /// </summary>
    Task<IReadOnlyList<DiscoveredPrinter>> DiscoverAsync(CancellationToken ct);
}
