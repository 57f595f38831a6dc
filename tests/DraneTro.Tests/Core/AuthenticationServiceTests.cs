/*
 * Signs a staff member in from the offline staff list, fails a re-authentication through an
 * address that does not answer, then re-authenticates through the running test server. It checks
 * that the offline session is promoted exactly once. The two AuthenticationService instances share
 * the profile, storage, staff list and pending re-authentication, so state left by one is seen by
 * the other.
 */
using DraneTro.Api.Core;
using DraneTro.Api.Services;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Identity;
using DraneTro.Core.Services.Auth;
using DraneTro.Core.Services.Modules;
using DraneTro.Core.Services.Profile;
using DraneTro.Lib.Services;
using DraneTro.Tests.Server;
using Microsoft.Extensions.Logging.Abstractions;

namespace DraneTro.Tests.Core;

/// <summary>A PIN signed in offline from the staff list, handed back to the server stand-in when it answers again.</summary>
[Collection(nameof(Microsoft.Maui.Storage.SecureStorage))]
public class AuthenticationServiceTests
{
    /// <summary>
    /// Adds the staff list to the shared in-memory storage under the key "staff".
    /// </summary>
    sealed class MemoryStorage : DraneTro.Tests.MemoryStorage, IOfflineStaffListStorage
    {
        public Task<string?> ReadAsync() => Task.FromResult(GetString("staff"));
        public Task WriteAsync(string json) { SetString("staff", json); return Task.CompletedTask; }
    }

    [Fact]
    public async Task An_offline_sign_in_waits_out_an_unreachable_server_and_is_confirmed_once_it_answers()
    {
        await using var device = await SignedInDevice.StartAsync();
        var storage = new MemoryStorage();
        var profile = new ProfileService(device.Tokens);
        var staffList = new OfflineStaffList(storage);
        var pending = new OfflineReauthentication();
        AuthenticationService Auth(AuthService server) => new(server, device.Api<OrganizationService>(), device.Tokens, profile, storage,
            new ModuleService(new NullModuleSettingsCache(), profile), new SessionVault(), new OfflinePinVerifier(), staffList, pending,
            new AgentPinCheck(new AgentPinConnection(null!), device, NullLogger<AgentPinCheck>.Instance), new AgentPinConnection(null!));
        var online = Auth(device.Api<AuthService>());
        var unreachable = Auth(new AuthService(new ApiClient(new HttpClient { BaseAddress = new Uri("http://127.0.0.1:1") }, device)));
        var confirmed = 0;
        online.SessionBecameOnline += () => confirmed++;
        await online.LoadOrganizationAsync(SignedInDevice.Slug);
        var jan = new UserDto(Guid.NewGuid(), Guid.NewGuid(), "jan@demo", "jan", "Jan", "Kowalski", null, null, 1, default(Permission), [],
            default, DateTime.UtcNow, "2", true);
        // The list carries Jan, staff id 2, with a bcrypt hash of PIN 2222 that stays valid for a
        // day.
        await staffList.ReplaceAsync(new OfflineStaffListDto(DateTime.UtcNow,
            [new OfflineStaffEntryDto(jan, BCrypt.Net.BCrypt.HashPassword("2222", 4), DateTime.UtcNow.AddDays(1))]), DateTime.UtcNow, SignedInDevice.Slug);

        var offline = await online.OfflineStaffSignInAsync("2", "2222");
        // The failed attempt leaves the offline flag set; only the answering server clears it,
        // raises SessionBecameOnline once and puts Jan in the profile.
        var whileUnreachable = await unreachable.ReauthenticateAsync();
        var stillPending = online.IsSignedInFromOfflineList;
        var onceAnswered = await online.ReauthenticateAsync();

        Assert.True(offline.IsSuccess);
        Assert.Equal(AuthOutcome.NetworkError, whileUnreachable!.Outcome);
        Assert.True(stillPending);
        Assert.True(onceAnswered!.IsSuccess);
        Assert.False(online.IsSignedInFromOfflineList);
        Assert.Equal((1, "Jan"), (confirmed, profile.CurrentUser!.FirstName));
    }
}
