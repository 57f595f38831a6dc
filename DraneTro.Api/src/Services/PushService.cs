using System.Net;
using DraneTro.Api.Core;
using DraneTro.Contracts.Identity;
using DraneTro.Contracts.Notifications;

namespace DraneTro.Api.Services;

/// <summary>
/// Device push-notification token registry. Register on login (and whenever
/// the FCM token rotates); unregister on logout / notifications-off. All
/// endpoints authenticate as the signed-in user.
/// </summary>
public class PushService
{
    private readonly IApiClient _api;

    public PushService(IApiClient api) => _api = api;

    /// <summary>
    /// Posting again with the same token is how a rotated or refreshed device token gets
    /// registered.
    /// </summary>
    public Task<ApiResult<bool>> RegisterAsync(
        string token, DevicePlatform platform,
        string? deviceId = null, string? appVersion = null, string? locale = null)
        => _api.PostAsync<bool>("/api/push/tokens",
            new RegisterPushTokenRequest(token, platform, deviceId, appVersion, locale));

    /// <summary>
    /// The token is URL-encoded because it is placed in the path; an unencoded '/' or '+' would
    /// change the route.
    /// </summary>
    public Task<ApiResult<bool>> UnregisterAsync(string token)
        => _api.DeleteAsync("/api/push/tokens/{token}".Replace("{token}", WebUtility.UrlEncode(token)));

    /// <summary>
    /// Sends no body; the server decides which of the signed-in user's devices receive the test.
    /// </summary>
    public Task<ApiResult<PushTestResult>> SendTestAsync()
        => _api.PostAsync<PushTestResult>("/api/push/test", null);
}
