/*
 * A delegating handler that stamps each outgoing request with the bearer token, a device-id header
 * and a page-origin header. It refreshes the token before sending when the token has expired, and
 * once more after a 401. Token state lives in the injected ITokenProvider; this handler only asks
 * it to refresh and waits. Requests flagged with AllowAnonymous skip all of this, and the refresh
 * endpoint itself skips both refresh paths. A retry goes out as a rebuilt copy of the request
 * carrying the new token.
 */
using System.Net.Http.Headers;
using System.Net.Http.Json;
using DraneTro.Lib.Services;

namespace DraneTro.Api.Core.Handlers;

public class AuthHandler : DelegatingHandler
{
    private readonly ITokenProvider      _tokenProvider;
    private readonly IDeviceIdProvider   _deviceIdProvider;
    private readonly IPageOriginProvider _pageOriginProvider;
    private const    string DeviceIdHeader   = "X-Device-Id";
    private const    string PageOriginHeader = "X-Page-Origin";

    /// <summary>Set on a request that goes out without sign-in: no token, no refresh.</summary>
    public static readonly HttpRequestOptionsKey<bool> AllowAnonymous = new("DraneTro.AllowAnonymous");

    public AuthHandler(
        ITokenProvider tokenProvider,
        IDeviceIdProvider deviceIdProvider,
        IPageOriginProvider pageOriginProvider)
    {
        _tokenProvider     = tokenProvider;
        _deviceIdProvider  = deviceIdProvider;
        _pageOriginProvider = pageOriginProvider;
    }

    protected override async Task<HttpResponseMessage> SendAsync(
        HttpRequestMessage request, CancellationToken cancellationToken)
    {
        if (request.Options.TryGetValue(AllowAnonymous, out var anonymous) && anonymous)
            return await base.SendAsync(request, cancellationToken);

        // Case-insensitive substring match on the path. Excluding the refresh call means a 401
        // from it is returned as is instead of starting another refresh.
        bool isRefreshEndpoint = request.RequestUri?.LocalPath?.Contains("/auth/refresh", StringComparison.OrdinalIgnoreCase) == true;
        var  token             = _tokenProvider.GetAccessToken();

        // ── پیش‌گیری: اگر JWT منقضی شده و تمدید در جریان نیست، تمدید کن
        var exp = _tokenProvider.GetTokenExpiry();
        // The check runs only when both a token and an expiry exist. For example, an expiry one
        // second in the past triggers it, unless a refresh is already under way; in that case the
        // old token goes out and the 401 path below may deal with it.
        if (!isRefreshEndpoint && token != null && exp.HasValue &&
            exp.Value.ToUniversalTime() <= DateTime.UtcNow &&
            !_tokenProvider.IsRefreshInProgress)
        {
            _tokenProvider.TriggerUnauthorized();
            // After waiting, the token is read again; it may still be the old one or empty, and is
            // then sent as is.
            await _tokenProvider.AwaitTokenRefreshAsync(token, cancellationToken);
            token = _tokenProvider.GetAccessToken();
        }

        var deviceId = _deviceIdProvider.GetDeviceId();

        // An empty token leaves Authorization unset rather than sending an empty bearer value.
        if (!string.IsNullOrEmpty(token))
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);

        if (!string.IsNullOrEmpty(deviceId))
            request.Headers.TryAddWithoutValidation(DeviceIdHeader, deviceId);

        var pageOrigin = _pageOriginProvider.GetPageOrigin();
        if (!string.IsNullOrEmpty(pageOrigin))
            request.Headers.TryAddWithoutValidation(PageOriginHeader, pageOrigin);

        var response = await base.SendAsync(request, cancellationToken);

        // ── 401 Retry (reactive fallback): اگر 401 گرفتیم، یک بار تمدید و retry.
        if (!isRefreshEndpoint
            && response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
        {
            // Retries at most once, and the retried response is returned whatever its status. For
            // example, token A gets a 401 and the refresh yields B, so the copy goes with B. If
            // the token is still A or empty, the original 401 is returned.
            _tokenProvider.TriggerUnauthorized();
            await _tokenProvider.AwaitTokenRefreshAsync(token, cancellationToken);

            var newToken = _tokenProvider.GetAccessToken();
            if (!string.IsNullOrEmpty(newToken) && newToken != token)
            {
                // The first response is disposed only when a retry replaces it.
                response.Dispose();

                // The retry request is disposed after sending, while the response it produces goes
                // back to the caller.
                using var retryRequest = await CloneRequestAsync(request, newToken, deviceId);
                return await base.SendAsync(retryRequest, cancellationToken);
            }
        }

        return response;
    }

    /// <summary>
    /// Rebuilds method, URI, headers and content. Authorization and device-id are set fresh and
    /// skipped in the copy loop so they don't appear twice, while page-origin and other headers
    /// carry over. Only ByteArrayContent (which includes StringContent) and JsonContent bodies are
    /// copied, as bytes with their content headers. Request options are not copied.
    /// </summary>
    private static async Task<HttpRequestMessage> CloneRequestAsync(
        HttpRequestMessage original, string newToken, string deviceId)
    {
        var clone = new HttpRequestMessage(original.Method, original.RequestUri);
        clone.Headers.Authorization = new AuthenticationHeaderValue("Bearer", newToken);

        if (!string.IsNullOrEmpty(deviceId))
            clone.Headers.TryAddWithoutValidation(DeviceIdHeader, deviceId);

        foreach (var header in original.Headers)
        {
            if (header.Key == "Authorization" || header.Key == DeviceIdHeader)
                continue;
            clone.Headers.TryAddWithoutValidation(header.Key, header.Value);
        }

        if (original.Content is ByteArrayContent or JsonContent)
        {
            var bytes = await original.Content.ReadAsByteArrayAsync();
            clone.Content = new ByteArrayContent(bytes);
            foreach (var contentHeader in original.Content.Headers)
                clone.Content.Headers.TryAddWithoutValidation(contentHeader.Key, contentHeader.Value);
        }

        return clone;
    }
}
