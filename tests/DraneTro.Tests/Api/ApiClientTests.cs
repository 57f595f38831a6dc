/*
 * Exercises the app's ApiClient, resolved from the Api dependency container with fake config,
 * token, device, tracker and toast services, against an HttpListener on a free loopback port. A
 * background loop answers each request by its path with a fixed {data, error} envelope and records
 * the request's Authorization header. The tests check how each status and envelope becomes a
 * result, which failures reach the toast sink, and which calls carry the bearer token. xUnit
 * builds a new instance for each test, so each test gets its own server, port and recorded
 * headers.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using DraneTro.Api.Core;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.OnlineOrdering;
using DraneTro.Lib.Services;
using Microsoft.Extensions.DependencyInjection;

namespace DraneTro.Tests.Api;

/// <summary>
/// ApiClient as the app registers it (Api's DependencyContainer, with its auth and logging
/// handlers) against a small server on 127.0.0.1 that answers with the envelope {data, error}.
/// </summary>
public sealed class ApiClientTests : IDisposable
{
    private readonly HttpListener _server = new();
    private readonly string _baseUrl;
    /// <summary>
    /// Holds each request's Authorization header in arrival order, with null where none was sent.
    /// The server loop adds to it under a lock because it runs on another thread.
    /// </summary>
    private readonly List<string?> _authorization = [];
    private readonly ToastSink _toasts = new();
    private readonly ServiceProvider _provider;

    public ApiClientTests()
    {
        // Binding to port 0 lets the OS pick a free port. The probe is stopped so that
        // HttpListener can take that port, and the prefix ends in a slash because HttpListener
        // requires one.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        _baseUrl = $"http://127.0.0.1:{port}/";
        _server.Prefixes.Add(_baseUrl);
        _server.Start();
        // Runs unawaited for the life of the instance and ends once the listener stops.
        _ = Task.Run(ServeAsync);

        var services = new ServiceCollection();
        services.AddSingleton<IConfigService>(new Config(_baseUrl));
        services.AddSingleton<ITokenProvider, Tokens>();
        services.AddSingleton<IDeviceIdProvider, Device>();
        services.AddSingleton<IPageOriginProvider, Device>();
        services.AddSingleton<ITrackerService, Tracker>();
        services.AddSingleton<IToastService>(_toasts);
        // Runs after the fakes are added, and the provider built next is where Client resolves
        // IApiClient.
        DraneTro.Api.DependencyContainer.Initialize(services);
        _provider = services.BuildServiceProvider();
    }

    private IApiClient Client => _provider.GetRequiredService<IApiClient>();

    [Fact]
    public async Task EnvelopeBecomesTheResultAndOnlyServerFaultsToast()
    {
        var ok = await Client.PostAsync<PublicShortLinkDto>("/ok", new { });
        Assert.True(ok.IsSuccess);
        Assert.Equal("t-1", ok.Data!.Token);

        // A 400 that carries an error is expected to give a failed result with that code and
        // description, and to raise no error toast.
        var invalid = await Client.PostAsync<PublicShortLinkDto>("/invalid", new { });
        Assert.False(invalid.IsSuccess);
        Assert.Equal(ErrorCode.ValidationError, invalid.ErrorCode);
        Assert.Equal("Name required", invalid.ErrorMessage);
        Assert.Empty(_toasts.Errors);

        // A 503 is expected to toast the envelope's description, so Errors holds exactly Try
        // later.
        var down = await Client.GetAsync<PublicShortLinkDto>("/down");
        Assert.Equal(ErrorCode.DependencyUnavailable, down.ErrorCode);
        Assert.Equal(["Try later"], _toasts.Errors);

        // Any other path gets a 200 whose data is null and whose error code is None, which is
        // expected to count as success.
        var none = await Client.GetAsync<PublicShortLinkDto>("/none");
        Assert.True(none.IsSuccess);

        // With throwOnFailure set, the same 400 is expected to throw instead of returning a failed
        // result.
        await Assert.ThrowsAsync<HttpRequestException>(() =>
            Client.PostAsync<PublicShortLinkDto>("/invalid", null, throwOnFailure: true));

        // Once the listener is stopped, the next request cannot connect. The test expects
        // NetworkUnreachable and a single network toast.
        _server.Stop();
        var unreachable = await Client.GetAsync<PublicShortLinkDto>("/ok");
        Assert.Equal(ErrorCode.NetworkUnreachable, unreachable.ErrorCode);
        Assert.Equal(1, _toasts.NetworkErrors);
    }

    [Fact]
    public async Task SignedInCallsCarryTheTokenAndAnonymousOnesDoNot()
    {
        await Client.PostAsync<PublicShortLinkDto>("/ok", new { });
        await Client.PostAsync<PublicShortLinkDto>("/ok", new { }, allowAnonymous: true);

        // The two calls are awaited in turn, so the list holds the signed-in call's fixed token
        // first and then null for the anonymous call.
        Assert.Equal(["Bearer token-1", null], _authorization);
    }

    private async Task ServeAsync()
    {
        while (_server.IsListening)
        {
            HttpListenerContext context;
            // GetContextAsync throws once the listener is stopped or closed, and that ends the
            // loop.
            try { context = await _server.GetContextAsync(); }
            catch (Exception) { return; }

            var (status, body) = context.Request.Url!.AbsolutePath switch
            {
                "/ok" => (200, "{\"data\":{\"token\":\"t-1\"},\"error\":null}"),
                "/invalid" => (400, "{\"data\":null,\"error\":{\"code\":\"ValidationError\",\"description\":\"Name required\"}}"),
                "/down" => (503, "{\"data\":null,\"error\":{\"code\":\"DependencyUnavailable\",\"description\":\"Try later\"}}"),
                _ => (200, "{\"data\":null,\"error\":{\"code\":\"None\",\"description\":\"\"}}"),
            };
            // The header is recorded before the reply is written, so it is in the list by the time
            // the client's call returns.
            lock (_authorization) _authorization.Add(context.Request.Headers["Authorization"]);
            var bytes = Encoding.UTF8.GetBytes(body);
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json";
            await context.Response.OutputStream.WriteAsync(bytes);
            context.Response.Close();
        }
    }

    public void Dispose()
    {
        _provider.Dispose();
        _server.Close();
    }

    private sealed record Config(string BaseUrl) : IConfigService
    {
        public bool TrackHttpRequests => false;
        public bool TrackMemory => false;
    }

    private sealed class Tokens : ITokenProvider
    {
        public event Action? Unauthorized;
        public bool IsRefreshInProgress => false;
        /// <summary>
        /// Every call gets this same token, and no fake here refreshes or clears it.
        /// </summary>
        public string? GetAccessToken() => "token-1";
        public DateTime? GetTokenExpiry() => null;
        public string? GetRefreshToken() => null;
        public void SetAccessToken(string token) { }
        public void SetRefreshToken(string token) { }
        public void SetTokenExpiry(DateTime expiry) { }
        public void ClearTokens() { }
        public Task AwaitTokenRefreshAsync(string expiredToken, CancellationToken ct = default) => Task.CompletedTask;
        public void TriggerUnauthorized() => Unauthorized?.Invoke();
    }

    private sealed class Device : IDeviceIdProvider, IPageOriginProvider
    {
        public string GetDeviceId() => "device-1";
        public void SetDeviceId(string deviceId) { }
        public string GetPageOrigin() => string.Empty;
        public void SetPageOrigin(string origin) { }
    }

    private sealed class Tracker : ITrackerService
    {
        public void Log(string message, params object[] args) { }
    }

    private sealed class ToastSink : IToastService
    {
        public List<string> Errors { get; } = [];
        public int NetworkErrors { get; private set; }
        public IReadOnlyList<ToastItem> Toasts => [];
        public event Action? ToastsChanged;
        public void ShowError(string message) => Errors.Add(message);
        public void ShowNetworkError() => NetworkErrors++;
        public void ShowSuccess(string message) => ToastsChanged?.Invoke();
        public void ShowWarning(string message) { }
        public void Dismiss(Guid id) { }
    }
}
