/*
 * Gives each outgoing HTTP request a 3-second budget and reports the outcome to the shared
 * reachability tracker. A session retry starts before sending, and any returned response counts as
 * success whatever its status code. A budget timeout or HttpRequestException is reported with the
 * method, URL and elapsed milliseconds, then rethrown.
 */
using System.Diagnostics;
using DraneTro.Core.Services.Offline;

namespace DraneTro.Api.Core.Handlers;

public class ReachabilityHandler(IServerReachability reachability) : DelegatingHandler
{
    // Hard ceiling on how long a request may take before it counts as a network error.
    public static readonly TimeSpan OfflineBudget = TimeSpan.FromSeconds(3);

    protected override async Task<HttpResponseMessage> SendAsync(
        HttpRequestMessage request,
        CancellationToken cancellationToken)
    {
        // The linked source keeps the caller's token able to cancel. The catch filter below checks
        // only the caller's token, so it can tell the budget's own timeout apart from a caller
        // cancellation.
        using var cts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
        cts.CancelAfter(OfflineBudget);

        var sw = Stopwatch.StartNew();
        string method = request.Method.Method;
        string url = request.RequestUri?.ToString() ?? "<null-uri>";

        reachability.StartSessionRetry();

        try
        {
            var response = await base.SendAsync(request, cts.Token).ConfigureAwait(false);
            sw.Stop();
            reachability.OnSuccess();
            return response;
        }
        catch (OperationCanceledException) when (!cancellationToken.IsCancellationRequested)
        {
            // Our 3 s ceiling fired (not the caller's cancellation).
            sw.Stop();
            reachability.OnOperationCancelled(method, url, sw.Elapsed.TotalMilliseconds);
            throw;
        }
        catch (HttpRequestException ex)
        {
            sw.Stop();
            reachability.OnApiRequestFailed(method, url, ex.Message, sw.Elapsed.TotalMilliseconds);
            throw;
        }
    }
}
