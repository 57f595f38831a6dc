/*
 * Sends one printer scan to all discovery sources at the same time and flattens their hits into a
 * single list, leaving out sources that fail for any reason other than cancellation.
 */
using Microsoft.Extensions.Logging;

namespace DraneTro.Mobile.Infrastructure.Services.Printing;

/// <summary>
/// Runs every registered <see cref="IPrinterDiscoverySource"/> at once and lists their hits in
/// registration order. A source that fails is logged and adds nothing.
/// </summary>
public sealed class PrinterDiscoveryService : IPrinterDiscoveryService
{
    private readonly IReadOnlyList<IPrinterDiscoverySource> _sources;
    private readonly ILogger<PrinterDiscoveryService> _logger;

    public PrinterDiscoveryService(IEnumerable<IPrinterDiscoverySource> sources, ILogger<PrinterDiscoveryService> logger)
    {
        // The sources are copied once here, so every scan uses the same set in the same order.
        _sources = sources.ToList();
        _logger = logger;
    }

    public async Task<IReadOnlyList<DiscoveredPrinter>> ScanAsync(CancellationToken ct = default)
    {
        // Task.WhenAll returns results in the order of its input tasks, so hits keep source order
        // even though the sources finish at different times.
        var found = await Task.WhenAll(_sources.Select(source => DiscoverAsync(source, ct)));
        return found.SelectMany(hits => hits).ToList();
    }

    private async Task<IReadOnlyList<DiscoveredPrinter>> DiscoverAsync(IPrinterDiscoverySource source, CancellationToken ct)
    {
        try
        {
            return await source.DiscoverAsync(ct);
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            _logger.LogWarning(ex, "{Kind} printer discovery failed", source.Kind);
            return Array.Empty<DiscoveredPrinter>();
        }
    }
}
