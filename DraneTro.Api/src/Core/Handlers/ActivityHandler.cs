using System.Net.Http;
using DraneTro.Lib.Services;

namespace DraneTro.Api.Core.Handlers;

/// <summary>
/// Counts each API call as user activity and keeps the app busy while the call
/// is in flight, unless it belongs to background work.
/// </summary>
public class ActivityHandler(IUserActivityService userActivityService) : DelegatingHandler
{
    /// <inheritdoc />
    protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
    {
        // Background calls neither report activity nor mark the app busy.
        if (userActivityService.IsBackgroundWork)
            return await base.SendAsync(request, cancellationToken);

        userActivityService.Report();
        // The busy scope covers the whole call, so ticks during a long request count as activity.
        using var busy = userActivityService.BeginBusy();
        return await base.SendAsync(request, cancellationToken);
    }
}
