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
    /// <summary>The device's preference store, in memory.</summary>
    sealed class Preferences : IStorageService
    {
        readonly Dictionary<string, string> _values = [];
        public string? GetString(string key, string? defaultValue = null) => _values.GetValueOrDefault(key, defaultValue!);
        public void SetString(string key, string value) => _values[key] = value;
        public bool GetBool(string key, bool defaultValue = false) => _values.TryGetValue(key, out var v) ? bool.Parse(v) : defaultValue;
        public void SetBool(string key, bool value) => _values[key] = value.ToString();
        public int GetInt(string key, int defaultValue = 0) => _values.TryGetValue(key, out var v) ? int.Parse(v) : defaultValue;
        public void SetInt(string key, int value) => _values[key] = value.ToString();
        public bool Contains(string key) => _values.ContainsKey(key);
        public void Remove(string key) => _values.Remove(key);
    }

    [Fact]
    public async Task A_module_the_venue_switched_off_stays_off_on_a_start_without_the_server()
    {
        var preferences = new Preferences();
        var device = await SignedInDevice.StartAsync();
        var signIn = await device.Api<AuthService>().PinLoginAsync(new PinLoginRequest(SignedInDevice.Slug, "1", "1111"));
        device.Keep(signIn.Data!);
        var profile = new ProfileService(device.Tokens);
        profile.SetUser(signIn.Data!.User, SignedInDevice.Slug);
        var settings = device.Api<SettingsService>();
        await settings.UpsertOrganizationSettingsAsync([new UpsertSettingRequest("module.inventory", "false")]);

        var online = new ModuleService(new ModuleSettingsCache(profile, preferences), profile);
        await online.EnsureLoadedAsync(settings);
        await device.DisposeAsync();
        var offline = new ModuleService(new ModuleSettingsCache(profile, preferences), profile);
        await offline.EnsureLoadedAsync(settings);

        Assert.False(online.IsInventoryEnabled);
        Assert.True(online.IsOrdersEnabled);
        Assert.False(offline.IsInventoryEnabled);
        Assert.True(offline.IsOrdersEnabled);
    }
}
