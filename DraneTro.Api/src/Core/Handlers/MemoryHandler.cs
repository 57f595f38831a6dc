using System.Net.Http;
using DraneTro.Lib.Services.Memory;

namespace DraneTro.Api.Core.Handlers;

/// <summary>
/// Reports the size of the request and response payloads to the memory service
/// when it is enabled.
/// </summary>
public class MemoryHandler(IMemoryService memoryService) : DelegatingHandler
{
    /// <inheritdoc />
    protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
    {
        // Size is measured after the response arrives.
        var response = await base.SendAsync(request, cancellationToken);
        if (!memoryService.IsEnabled)
            return response;

        // Bodies without a Content-Length header count as 0, so chunked or unknown sizes are
        // under-reported.
        var sent = request.Content?.Headers.ContentLength ?? 0;
        var received = response.Content?.Headers.ContentLength ?? 0;
        memoryService.ReportPayload(sent + received);
        return response;
    }
}
