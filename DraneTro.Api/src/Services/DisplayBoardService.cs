using System.Net;
using System.Net.Http.Headers;
using DraneTro.Api.Core;
using DraneTro.Contracts.KDS;

namespace DraneTro.Api.Services;

/// <param name="SessionId">Pairing session for polling.</param>
/// <param name="ExpiresIn">Seconds until the pairing session expires.</param>
public record PairResponse(string SessionId, int ExpiresIn);

/// <param name="Status">Pairing status.</param>
/// <param name="Token">Display token, present once authorized.</param>
public record PollResponse(string Status, string? Token);

/// <summary>
/// Anonymous client for the customer display board.
/// Uses a named "public" HttpClient so the admin's Bearer token isn't attached.
/// </summary>
public class DisplayBoardService
{
    /// <summary>
    /// Only used for authorizing a session; pairing, polling and public orders never go through it.
    /// </summary>
    private readonly IApiClient _authClient;   // authed client (Admin authorize only)
    private readonly IHttpClientFactory _httpFactory;

    public DisplayBoardService(IApiClient authClient, IHttpClientFactory httpFactory)
    {
        _authClient = authClient;
        _httpFactory = httpFactory;
    }

    /// <summary>
    /// A fresh client from the factory on each access; the "public" name keeps the admin's Bearer
    /// token off these anonymous calls.
    /// </summary>
    private HttpClient PublicClient => _httpFactory.CreateClient("public");

    /// <summary>Starts a display pairing session. No auth.</summary>
    public Task<ApiResult<PairResponse>> PairAsync()
        => PublicApi.SendAsync<PairResponse>(PublicClient,
            PublicApi.Request(HttpMethod.Post, "/api/display/pair"));

    /// <summary>Poll the pairing status / token.</summary>
    public Task<ApiResult<PollResponse>> PollAsync(string sessionId)
        => PublicApi.SendAsync<PollResponse>(PublicClient,
            PublicApi.Request(HttpMethod.Get, $"/api/display/poll?sessionId={Uri.EscapeDataString(sessionId)}"));

    /// <summary>Live display orders, sent with the display's Bearer token.
    /// Falls back to an empty list.</summary>
    public Task<ApiResult<List<KitchenOrderDto>>> GetPublicOrdersAsync(string token)
    {
        // Send Authorization only on THIS request — not a DefaultRequestHeader, so it
        // can't leak onto the poll/pair requests.
        var request = PublicApi.Request(HttpMethod.Get, "/api/kitchen/public/orders");
        // The display's own token, obtained from polling, goes on this one request only.
        request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
        // The factory supplies an empty list, so the board gets a list rather than nothing when no
        // usable body comes back.
        return PublicApi.SendAsync<List<KitchenOrderDto>>(PublicClient, request,
            () => new List<KitchenOrderDto>());
    }

    /// <summary>Admin side: authorize the display session. Body empty.</summary>
    public Task<ApiResult<bool>> AuthorizeAsync(string sessionId)
        => _authClient.PostAsync($"/api/display/authorize?sessionId={Uri.EscapeDataString(sessionId)}", null);
}
