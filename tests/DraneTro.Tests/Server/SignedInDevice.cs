using System.Net;
using System.Net.Sockets;
using DraneTro.Api.Services;
using DraneTro.Contracts.Identity;
using DraneTro.Core.Services.Auth;
using DraneTro.Lib.Services;
using DraneTro.ServerStandIn;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;

namespace DraneTro.Tests.Server;

/// <summary>
/// A device as the app wires it for talking to the server: DraneTro.Api registered by its own DependencyContainer,
/// the app's TokenProvider, and the server stand-in started on a free loopback port. The device's settings and the
/// session refresh (the app's AuthSessionRefresher, which needs MAUI) are minimal test-side versions.
/// </summary>
public sealed class SignedInDevice : IConfigService, IDeviceIdProvider, IPageOriginProvider, IToastService, ITrackerService, IAsyncDisposable
{
    public const string Slug = "demo";
    readonly WebApplication _server;
    readonly ServiceProvider _services;
    public readonly TokenProvider Tokens = new();
    readonly List<ToastItem> _toasts = [];
    /// <summary>
    /// Counts refresh attempts. It is incremented with Interlocked because each refresh is started
    /// through Task.Run on the thread pool.
    /// </summary>
    public int Refreshes;

    SignedInDevice(WebApplication server, string baseUrl)
    {
        _server = server;
        BaseUrl = baseUrl;
        var services = new ServiceCollection();
        services.AddSingleton<IConfigService>(this).AddSingleton<IDeviceIdProvider>(this).AddSingleton<IPageOriginProvider>(this)
            .AddSingleton<IToastService>(this).AddSingleton<ITrackerService>(this).AddSingleton<ITokenProvider>(Tokens);
        DraneTro.Api.DependencyContainer.Initialize(services);
        _services = services.BuildServiceProvider();
        Tokens.Unauthorized += () => Task.Run(RefreshAsync);
    }

    public static async Task<SignedInDevice> StartAsync(TimeSpan? tokenLifetime = null)
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var url = $"http://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}";
        listener.Stop();
        return new SignedInDevice(await StandIn.StartAsync(url, tokenLifetime), url);
    }

    /// <summary>
    /// Each call resolves from a new scope, so scoped services are not shared between calls.
    /// </summary>
    public T Api<T>() where T : notnull => _services.CreateScope().ServiceProvider.GetRequiredService<T>();

    /// <summary>Keeps a session as the app's AuthenticationService does after a successful sign-in.</summary>
    public void Keep(LoginResponse session)
    {
        Tokens.SetRefreshToken(session.RefreshToken);
        Tokens.SetTokenExpiry(session.ExpiresAt);
        Tokens.SetAccessToken(session.AccessToken);
    }

    async Task RefreshAsync()
    {
        Interlocked.Increment(ref Refreshes);
        // Uses the stored refresh token with registerUserActivity false. A successful result is
        // kept just like a sign-in, and any failure clears all tokens.
        var result = await Api<AuthService>().RefreshTokenAsync(new RefreshTokenRequest(Slug, Tokens.GetRefreshToken()!), registerUserActivity: false);
        if (result is { IsSuccess: true, Data: { } session }) Keep(session);
        else Tokens.ClearTokens();
    }

    public string BaseUrl { get; }
    public bool TrackHttpRequests => false;
    public bool TrackMemory => false;
    public string GetDeviceId() => "test-device";
    public void SetDeviceId(string deviceId) { }
    public string GetPageOrigin() => "";
    public void SetPageOrigin(string origin) { }
    public IReadOnlyList<ToastItem> Toasts => _toasts;
    public event Action? ToastsChanged;
    /// <summary>
    /// Toast calls only append to the list, so tests can assert on every message shown.
    /// </summary>
    public void ShowError(string message) => _toasts.Add(new(Guid.NewGuid(), ToastType.Error, message));
    public void ShowNetworkError() => _toasts.Add(new(Guid.NewGuid(), ToastType.NetworkError, ""));
    public void ShowSuccess(string message) => _toasts.Add(new(Guid.NewGuid(), ToastType.Success, message));
    public void ShowWarning(string message) => _toasts.Add(new(Guid.NewGuid(), ToastType.Warning, message));
    public void Dismiss(Guid id) => ToastsChanged?.Invoke();
    public void Log(string message, params object[] args) { }

    public async ValueTask DisposeAsync()
    {
        await _services.DisposeAsync();
        await _server.DisposeAsync();
    }
}
