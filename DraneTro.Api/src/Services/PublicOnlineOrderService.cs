/*
 * Wraps the anonymous storefront routes, keyed by a branch slug, as typed calls that each return
 * an ApiResult. Every public method fills in its route template with Slug, plus the token or code
 * where there is one, and passes the result to SendAsync. GET calls send no body, and POST calls
 * send the caller's request object. SendAsync hands each request to PublicApi.SendAsync on a
 * client taken from the factory's "public" registration.
 */
using System.Net.Http;
using System.Text.Json;
using DraneTro.Api.Core;
using DraneTro.Contracts.OnlineOrdering;

namespace DraneTro.Api.Services;

/// <summary>
/// Public online-order storefront endpoints. These routes are anonymous
/// (no JWT, no tenant middleware) — they resolve the tenant from the branch
/// slug — so this uses a client with NO auth interceptor / authenticated
/// header: sending a stale staff JWT would force the anonymous endpoints
/// through tenant resolution they are not guaranteed to have, and leak the
/// logged-in user's identity into a customer-facing flow.
/// </summary>
public class PublicOnlineOrderService
{
    private readonly IHttpClientFactory _httpFactory;

    public PublicOnlineOrderService(IHttpClientFactory httpFactory) => _httpFactory = httpFactory;

    /// <summary>
    /// Each read asks the factory for a new "public" client, so every request gets its own
    /// HttpClient instance.
    /// </summary>
    private HttpClient Client => _httpFactory.CreateClient("public");

    public Task<ApiResult<PublicOnlineOrderingConfigDto>> GetConfigAsync(string slug)
        => SendAsync<PublicOnlineOrderingConfigDto>(HttpMethod.Get,
            Slug("/api/public/online-orders/by-slug/{slug}/config", slug), null);

    public Task<ApiResult<PlaceOnlineOrderResponse>> PlaceAsync(string slug, PlaceOnlineOrderRequest request)
        => SendAsync<PlaceOnlineOrderResponse>(HttpMethod.Post,
            Slug("/api/public/online-orders/by-slug/{slug}", slug), request);

    public Task<ApiResult<PublicOnlineSlotsDto>> GetSlotsAsync(string slug, PublicSlotsRequest request)
        => SendAsync<PublicOnlineSlotsDto>(HttpMethod.Post,
            Slug("/api/public/online-orders/by-slug/{slug}/slots", slug), request);

    public Task<ApiResult<DeliveryCheckDto>> CheckDeliveryAsync(string slug, DeliveryCheckRequest request)
        => SendAsync<DeliveryCheckDto>(HttpMethod.Post,
            Slug("/api/public/online-orders/by-slug/{slug}/delivery-check", slug), request);

    public Task<ApiResult<OnlineQuoteDto>> GetQuoteAsync(string slug, PlaceOnlineOrderRequest request)
        => SendAsync<OnlineQuoteDto>(HttpMethod.Post,
            Slug("/api/public/online-orders/by-slug/{slug}/quote", slug), request);

    public Task<ApiResult<LoyaltyCodeSentDto>> RequestLoyaltyCodeAsync(string slug, LoyaltyCodeRequest request)
        => SendAsync<LoyaltyCodeSentDto>(HttpMethod.Post,
            Slug("/api/public/online-orders/by-slug/{slug}/loyalty/code", slug), request);

    public Task<ApiResult<LoyaltyVerifiedDto>> VerifyLoyaltyCodeAsync(string slug, LoyaltyVerifyRequest request)
        => SendAsync<LoyaltyVerifiedDto>(HttpMethod.Post,
            Slug("/api/public/online-orders/by-slug/{slug}/loyalty/verify", slug), request);

    /// <summary>
    /// The slug is escaped before the token is replaced, so braces in a slug become %7B and %7D. A
    /// slug that contains the text "{token}" therefore cannot receive the token value.
    /// </summary>
    public Task<ApiResult<PublicOnlineOrderStatusDto>> GetStatusAsync(string slug, string token)
        => SendAsync<PublicOnlineOrderStatusDto>(HttpMethod.Get,
            Slug("/api/public/online-orders/by-slug/{slug}/status/{token}", slug).Replace("{token}", Uri.EscapeDataString(token)), null);

    /// <summary>
    /// The code is escaped the same way as the token, so a code with "/" or "?" stays one path
    /// segment and does not change the route.
    /// </summary>
    public Task<ApiResult<PublicShortLinkDto>> ResolveShortLinkAsync(string slug, string code)
        => SendAsync<PublicShortLinkDto>(HttpMethod.Get,
            Slug("/api/public/online-orders/by-slug/{slug}/s/{code}", slug).Replace("{code}", Uri.EscapeDataString(code)), null);

    /// <summary>
    /// The body is an empty anonymous object instead of null, so this POST still passes a body to
    /// PublicApi.Request.
    /// </summary>
    public Task<ApiResult<RetryOnlinePaymentResponse>> RetryPaymentAsync(string slug, string token)
        => SendAsync<RetryOnlinePaymentResponse>(HttpMethod.Post,
            Slug("/api/public/online-orders/by-slug/{slug}/status/{token}/pay", slug).Replace("{token}", Uri.EscapeDataString(token)),
            new { });

    /// <summary>
    /// The T : class constraint is here because PublicApi.SendAsync is called with it.
    /// </summary>
    private Task<ApiResult<T>> SendAsync<T>(HttpMethod method, string url, object? body) where T : class
        => PublicApi.SendAsync<T>(Client, PublicApi.Request(method, url, body), null);

    /// <summary>
    /// Example: a route ending in /{slug}/config with slug "my shop" becomes /my%20shop/config.
    /// </summary>
    private static string Slug(string route, string slug) => route.Replace("{slug}", Uri.EscapeDataString(slug));
}
