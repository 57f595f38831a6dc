/*
 * Logs each request's method and URI, request body, response status and response body through the
 * tracker service. All logging is gated by the TrackHttpRequests setting, which is read on every
 * call.
 */
using DraneTro.Lib.Services;

namespace DraneTro.Api.Core.Handlers;

public class LoggerHandler : DelegatingHandler
{
    private readonly ITrackerService _trackerService;
    private readonly IConfigService  _configService;

    public LoggerHandler(ITrackerService trackerService, IConfigService configService)
    {
        _trackerService = trackerService;
        _configService  = configService;
    }

    protected override async Task<HttpResponseMessage> SendAsync(
        HttpRequestMessage request, CancellationToken cancellationToken)
    {
        // Bodies on any path containing /auth/ are never logged, while method, URI and status
        // still are.
        bool isAuthEndpoint = request.RequestUri?.LocalPath?.Contains("/auth/", StringComparison.OrdinalIgnoreCase) == true;

        if (request.RequestUri != null && _configService.TrackHttpRequests)
        {
            _trackerService.Log("Request: {0} {1}", request.Method, request.RequestUri);
        }

        if (request.Content is not null)
        {
            // The content is read even when tracking is off; reading buffers it, so the request
            // can still be sent afterwards.
            var requestBody = await request.Content.ReadAsStringAsync(cancellationToken);
            if (_configService.TrackHttpRequests && !isAuthEndpoint)
            {
                _trackerService.Log("Request Body: {0}", requestBody);
            }
        }

        var response = await base.SendAsync(request, cancellationToken);

        if (_configService.TrackHttpRequests)
        {
            _trackerService.Log("Response status: {0}", response.StatusCode);
        }

        // ReadAsStringAsync buffers the response body, so later readers such as ApiClient can
        // still parse it.
        var responseBody = await response.Content.ReadAsStringAsync(cancellationToken);

        if (_configService.TrackHttpRequests && !isAuthEndpoint)
        {
            _trackerService.Log("Response Body: {0}", responseBody);
        }

        return response;
    }
}
