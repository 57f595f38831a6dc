/*
 * Declares one cancellable asynchronous scan that yields a DiscoveryResult.
 */
namespace DraneTro.PrintAgent.Services;

public interface IPrinterDiscovery
{
    Task<DiscoveryResult> ScanAsync(CancellationToken ct);
}
