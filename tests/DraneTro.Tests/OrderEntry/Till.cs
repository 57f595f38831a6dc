using System.Net;
using System.Net.Sockets;
using DraneTro.Api.Services;
using DraneTro.Contracts.Identity;
using DraneTro.Core.Services;
using DraneTro.Core.Services.Modules;
using DraneTro.Core.Services.Offline;
using DraneTro.Core.Services.Printing;
using DraneTro.Core.Services.Profile;
using DraneTro.Core.ViewModels.OrderEntry;
using DraneTro.Lib.Services;
using DraneTro.Mobile.Infrastructure.Services.Offline;
using DraneTro.Mobile.Infrastructure.Services.Printing;
using DraneTro.ServerStandIn;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace DraneTro.Tests.OrderEntry;

/// <summary>
/// A till as the app wires it: the app's containers in MauiProgram's order (Lib, Api with its handlers, Core,
/// Mobile), signed in with a PIN against the server stand-in on a loopback port. What a phone's OS gives the app
/// (preferences, the app data folder, the main thread, the server address setting) comes from this class instead.
/// </summary>
public sealed class Till : IConfigService, IStorageService, IUiThread, IAsyncDisposable
{
    public const string Slug = "demo";
    readonly string _folder = Directory.CreateTempSubdirectory("till").FullName;
    readonly Dictionary<string, string> _preferences = [];
    readonly ServiceProvider _services;
    readonly IServiceScope _screen;
    WebApplication? _server;

    Till(string url)
    {
        BaseUrl = url;
        var services = new ServiceCollection();
        services.AddLogging();
        DraneTro.Lib.DependencyContainer.Initialize(services);
        DraneTro.Api.DependencyContainer.Initialize(services, api => api
            .AddHttpMessageHandler<DraneTro.Api.Core.Handlers.MemoryHandler>()
            .AddHttpMessageHandler<DraneTro.Api.Core.Handlers.ReachabilityHandler>()
            .AddHttpMessageHandler<DraneTro.Api.Core.Handlers.ActivityHandler>());
        DraneTro.Core.DependencyContainer.Initialize(services);
        DraneTro.Mobile.DependencyContainer.Initialize(services);
        services.AddSingleton<IConfigService>(this).AddSingleton<IStorageService>(this).AddSingleton<IUiThread>(this);
        services.AddSingleton<IFiscalJournal>(sp => new SqliteFiscalJournal(sp.GetRequiredService<ILogger<SqliteFiscalJournal>>(), _folder));
        services.AddSingleton<IOrderOutbox>(sp => new OrderOutbox(sp.GetRequiredService<OrderService>(),
            sp.GetRequiredService<ILogger<OrderOutbox>>(), _folder,
            () => sp.GetRequiredService<IProfileService>().CurrentUser?.StaffId,
            () => sp.GetRequiredService<IProfileService>().OrganizationSlug));
        _services = services.BuildServiceProvider();
        _screen = _services.CreateScope();
        Order = Get<OrderEntryViewModel>();
    }

    /// <summary>The order screen's view model, as the app's container hands it to the page.</summary>
    public OrderEntryViewModel Order { get; }

    public T Get<T>() where T : notnull => _screen.ServiceProvider.GetRequiredService<T>();

    /// <summary>Waits up to ten seconds for what the screen does in the background (a search, a toast, a reload).</summary>
    public static async Task UntilAsync(Func<bool> done)
    {
        var deadline = DateTime.UtcNow + TimeSpan.FromSeconds(10);
        while (!done() && DateTime.UtcNow < deadline) await Task.Delay(100);
    }

    /// <summary>Starts the server, signs staff member 1 in and loads the venue's settings, as the app does after a PIN.</summary>
    public static async Task<Till> StartAsync(params string[] venueSettings)
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var url = $"http://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}";
        listener.Stop();
        var till = new Till(url);
        await till.StartServerAsync();
        await till.SignInAsync(venueSettings);
        await till.Order.InitializeAsync();
        return till;
    }

    /// <summary>Starts the stand-in and waits for its first answer, as staff wait for the server before using the till.</summary>
    public async Task StartServerAsync()
    {
        _server = await StandIn.StartAsync(BaseUrl);
        // A fresh stand-in builds its routes on its first request, which on a busy machine outlasts the 3 s that the
        // app's ReachabilityHandler gives a call: the till's PIN sign-in then failed as "Request timed out".
        using var http = new HttpClient();
        (await http.GetAsync($"{BaseUrl}/api/organizations/slug/{Slug}")).EnsureSuccessStatusCode();
    }

    public async Task StopServerAsync()
    {
        await _server!.DisposeAsync();
        _server = null;
    }

    /// <param name="venueSettings">Settings the venue switches on before the till reads them.</param>
    public async Task SignInAsync(params string[] venueSettings)
    {
        var session = (await Get<AuthService>().PinLoginAsync(new PinLoginRequest(Slug, "1", "1111"))).Data!;
        var tokens = Get<ITokenProvider>();
        tokens.SetRefreshToken(session.RefreshToken);
        tokens.SetTokenExpiry(session.ExpiresAt);
        tokens.SetAccessToken(session.AccessToken);
        Get<IProfileService>().SetUser(session.User, Slug, session.AccessToken);
        if (venueSettings.Length > 0)
            await Get<SettingsService>().UpsertOrganizationSettingsAsync([.. venueSettings.Select(k => new UpsertSettingRequest(k, "true"))]);
        await Get<ModuleService>().EnsureLoadedAsync(Get<SettingsService>());
    }

    public string BaseUrl { get; }
    public bool TrackHttpRequests => false;
    public bool TrackMemory => false;

    public string? GetString(string key, string? defaultValue = null) => _preferences.GetValueOrDefault(key, defaultValue!);
    public void SetString(string key, string value) => _preferences[key] = value;
    public bool GetBool(string key, bool defaultValue = false) => _preferences.TryGetValue(key, out var v) ? bool.Parse(v) : defaultValue;
    public void SetBool(string key, bool value) => _preferences[key] = value.ToString();
    public int GetInt(string key, int defaultValue = 0) => _preferences.TryGetValue(key, out var v) ? int.Parse(v) : defaultValue;
    public void SetInt(string key, int value) => _preferences[key] = value.ToString();
    public bool Contains(string key) => _preferences.ContainsKey(key);
    public void Remove(string key) => _preferences.Remove(key);

    public bool IsMainThread => true;
    public void BeginInvoke(Action action) => action();

    public async ValueTask DisposeAsync()
    {
        _screen.Dispose();
        await _services.DisposeAsync();
        if (_server is not null) await _server.DisposeAsync();
    }
}
