/*
 * Switches the inventory module off on the test server, then loads modules once with the server up
 * and once after it is disposed, checking that both loads see the same switches. The two
 * ModuleSettingsCache instances share one MemoryStorage, and that shared storage is what carries
 * the setting into the start without a server.
 */
using DraneTro.Api.Services;
using DraneTro.Contracts.Identity;
using DraneTro.Core.Services.Modules;
using DraneTro.Core.Services.Profile;
using DraneTro.Lib.Services;
using DraneTro.Tests.Server;

namespace DraneTro.Tests.Core;

/// <summary>
/// Feature gating: the venue's module switches come from the server through ModuleService, and the device's
/// ModuleSettingsCache keeps them for a start without the server.
/// </summary>
public class ModuleGatingTests
{
    [Fact]
    public async Task A_module_the_venue_switched_off_stays_off_on_a_start_without_the_server()
    {
        var preferences = new MemoryStorage();
        var device = await SignedInDevice.StartAsync();
        var signIn = await device.Api<AuthService>().PinLoginAsync(new PinLoginRequest(SignedInDevice.Slug, "1", "1111"));
        device.Keep(signIn.Data!);
        var profile = new ProfileService(device.Tokens);
        profile.SetUser(signIn.Data!.User, SignedInDevice.Slug);
        var settings = device.Api<SettingsService>();
        await settings.UpsertOrganizationSettingsAsync([new UpsertSettingRequest("module.inventory", "false")]);

        var online = new ModuleService(new ModuleSettingsCache(profile, preferences), profile);
        await online.EnsureLoadedAsync(settings);
        // From here the server is gone, so the second load can only use what the first one cached.
        await device.DisposeAsync();
        var offline = new ModuleService(new ModuleSettingsCache(profile, preferences), profile);
        await offline.EnsureLoadedAsync(settings);

        Assert.False(online.IsInventoryEnabled);
        // A module the venue left alone stays on.
        Assert.True(online.IsOrdersEnabled);
        Assert.False(offline.IsInventoryEnabled);
        Assert.True(offline.IsOrdersEnabled);
    }
}
