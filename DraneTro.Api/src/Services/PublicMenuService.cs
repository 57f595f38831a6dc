/*
 * Reads the public menu and tables and creates and tracks anonymous QR orders. It does this
 * through a named "public" HttpClient from IHttpClientFactory instead of IApiClient. Each method
 * builds a request with PublicApi.Request and sends it with PublicApi.SendAsync. GetTablesAsync
 * passes a factory for an empty list as the third argument, where the other methods pass null.
 */
using DraneTro.Api.Core;
using DraneTro.Contracts.Order;
using DraneTro.Contracts.Public;

namespace DraneTro.Api.Services;

public class PublicMenuService(IHttpClientFactory httpFactory)
{
    private readonly IHttpClientFactory _httpFactory = httpFactory;

    /// <summary>
    /// A property rather than a field, so every access asks the factory for a new client configured
    /// under the "public" name.
    /// </summary>
    private HttpClient PublicClient => _httpFactory.CreateClient("public");

    public Task<ApiResult<PublicMenuDto>> GetMenuAsync(Guid organizationId)
        => PublicApi.SendAsync<PublicMenuDto>(PublicClient,
            PublicApi.Request(HttpMethod.Get, $"/api/public/menu/{organizationId}"), null);

    public Task<ApiResult<MenuBySlugResult>> GetMenuBySlugAsync(string slug, string? lang = null,
        PublicMenuChannel channel = PublicMenuChannel.Any)
    {
        // The slug is escaped as a path segment, and the enum is written by name, e.g. slug "my
        // cafe" with lang "en" gives /api/public/menu/slug/my%20cafe?channel=Any&lang=en.
        var url = $"/api/public/menu/slug/{Uri.EscapeDataString(slug)}?channel={channel}";
        // A null, empty or whitespace lang adds no parameter at all.
        if (!string.IsNullOrWhiteSpace(lang)) url += "&lang=" + Uri.EscapeDataString(lang);
        return PublicApi.SendAsync<MenuBySlugResult>(PublicClient, PublicApi.Request(HttpMethod.Get, url), null);
    }

    /// <summary>
    /// The two adult-item flags are optional and default to true when the record is constructed
    /// without them.
    /// </summary>
    public record QrMenuSettings(
        string DefaultTheme,
        string Languages,
        string DefaultLanguage,
        bool ShowAllergens,
        bool ShowCalories,
        bool ShowPrepTime,
        bool ShowAdultItems = true,
        bool ShowAdultItemsOnline = true);

    public record MenuBySlugResult(
        Guid OrganizationId,
        string Currency,
        List<PublicMenuCategoryDto> Categories,
        List<PublicMenuItemDto> UncategorizedItems,
        QrMenuSettings QrMenuSettings);

    public Task<ApiResult<List<PublicTableDto>>> GetTablesAsync(Guid organizationId)
        => PublicApi.SendAsync<List<PublicTableDto>>(PublicClient,
            PublicApi.Request(HttpMethod.Get, $"/api/public/tables/{organizationId}"),
            () => []);

    /// <summary>
    /// Both slug and token are escaped as separate path segments, so characters such as '/' cannot
    /// change the route.
    /// </summary>
    public Task<ApiResult<PublicQrOrderStatusDto>> GetQrOrderStatusAsync(string slug, string token)
        => PublicApi.SendAsync<PublicQrOrderStatusDto>(PublicClient,
            PublicApi.Request(HttpMethod.Get,
                $"/api/public/orders/slug/{Uri.EscapeDataString(slug)}/status/{Uri.EscapeDataString(token)}"), null);

    public Task<ApiResult<OrderDto>> CreateAnonymousOrderAsync(CreateAnonymousOrderRequest request)
        => PublicApi.SendAsync<OrderDto>(PublicClient,
            PublicApi.Request(HttpMethod.Post, "/api/public/orders", request), null);
}
