using DraneTro.Api.Services;
using DraneTro.Contracts.Identity;
using DraneTro.Core.Services.Localization;
using DraneTro.Core.Services.Modules;
using DraneTro.Core.Services.Profile;
using DraneTro.Lib.Services;
using DraneTro.Tests.Server;
using Microsoft.Extensions.DependencyInjection;

namespace DraneTro.Tests.Inventory;

/// <summary>
/// A back-office device signed in as the owner: the Lib, Api and Core containers as the app runs them, the
/// server stand-in on a free loopback port, and the device's own settings, tokens and preferences (what the
/// host's OS would hand in) from the test side. View models are built from that container.
/// </summary>
public sealed class BackOffice : IAsyncDisposable
{
    readonly SignedInDevice _device;
    readonly ServiceProvider _services;

    BackOffice(SignedInDevice device)
    {
        _device = device;
        var services = new ServiceCollection();
        DraneTro.Lib.DependencyContainer.Initialize(services);
        DraneTro.Api.DependencyContainer.Initialize(services);
        DraneTro.Core.DependencyContainer.Initialize(services);
        services.AddSingleton<IConfigService>(device).AddSingleton<IDeviceIdProvider>(device).AddSingleton<IPageOriginProvider>(device)
            .AddSingleton<IToastService>(device).AddSingleton<ITrackerService>(device).AddSingleton<ITokenProvider>(device.Tokens)
            .AddSingleton<IStorageService, MemoryStorage>().AddSingleton<ILocalizationService, LocalizationService>();
        _services = services.BuildServiceProvider();
    }

    /// <summary>Starts the stand-in and signs in by PIN as the app's sign-in does: session kept, profile set, modules loaded.</summary>
    public static async Task<BackOffice> StartAsync(string staffId = "1", string pin = "1111")
    {
        var office = new BackOffice(await SignedInDevice.StartAsync());
        var signIn = await office.Get<AuthService>().PinLoginAsync(new PinLoginRequest(SignedInDevice.Slug, staffId, pin));
        office._device.Keep(signIn.Data!);
        office.Get<IProfileService>().SetUser(signIn.Data!.User, SignedInDevice.Slug);
        await office.Get<ModuleService>().EnsureLoadedAsync(office.Get<SettingsService>());
        return office;
    }

    public T Get<T>() where T : notnull => _services.GetRequiredService<T>();

    /// <summary>A view model as a page would get it: its services from the container, and what the page hands in.</summary>
    public T Create<T>(params object[] handedIn) => ActivatorUtilities.CreateInstance<T>(_services.CreateScope().ServiceProvider, handedIn);

    public IReadOnlyList<ToastItem> Toasts => _device.Toasts;

    public async ValueTask DisposeAsync()
    {
        await _services.DisposeAsync();
        await _device.DisposeAsync();
    }
}
