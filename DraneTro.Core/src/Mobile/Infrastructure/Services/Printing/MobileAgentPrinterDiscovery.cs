using DraneTro.PrintAgent.Services;

namespace DraneTro.Mobile.Infrastructure.Services.Printing;

/// <summary>
/// Answers the server's scan request for the agent running on this device with the app's own
/// printer discovery: network hits as host and port, installed queues by name.
/// </summary>
public sealed class MobileAgentPrinterDiscovery : IPrinterDiscovery
{
    private readonly IPrinterDiscoveryService _discovery;

    public MobileAgentPrinterDiscovery(IPrinterDiscoveryService discovery) => _discovery = discovery;

    public async Task<DiscoveryResult> ScanAsync(CancellationToken ct)
    {
        var found = await _discovery.ScanAsync(ct);
        return new DiscoveryResult(
            found.Where(p => p.Kind == PrinterTransportKind.Tcp && !string.IsNullOrWhiteSpace(p.Host))
                .Select(p => new FoundPrinter(p.Host!, p.Port ?? TcpPrinterTransport.DefaultPort))
                .ToList(),
            [],
            found.Where(p => p.Kind == PrinterTransportKind.Installed).Select(p => p.Name).ToList(),
            [],
            null);
    }
}
