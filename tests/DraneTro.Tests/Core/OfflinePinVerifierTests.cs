/*
 * Checks the offline PIN verifier, which keeps one record per staff id in MAUI secure storage;
 * before each test the app-wide default storage is replaced by an in-memory dictionary. Each test
 * enrolls staff "7" with PIN "1234" and reads the outcome and the attempts remaining from
 * VerifyAsync. The expiry test backdates the stored JSON record directly.
 */
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;
using DraneTro.Core.Services.Auth;
using Microsoft.Maui.Storage;

namespace DraneTro.Tests.Core;

/// <summary>The device's own PIN verifiers in secure storage; the storage is an in-memory one installed as a platform would.
/// SecureStorage.Default is app-wide and AuthenticationServiceTests writes through it too, so the two run one after another.</summary>
[Collection(nameof(SecureStorage))]
public class OfflinePinVerifierTests
{
    /// <summary>
    /// Values is public so a test can find the key that enrollment wrote and rewrite its JSON; a
    /// missing key reads as null.
    /// </summary>
    sealed class MemorySecureStorage : ISecureStorage
    {
        public readonly Dictionary<string, string> Values = [];
        public Task<string?> GetAsync(string key) => Task.FromResult(Values.GetValueOrDefault(key));
        public Task SetAsync(string key, string value) { Values[key] = value; return Task.CompletedTask; }
        public bool Remove(string key) => Values.Remove(key);
        public void RemoveAll() => Values.Clear();
    }

    readonly MemorySecureStorage _storage = new();
    readonly OfflinePinVerifier _verifier = new();

    /// <summary>
    /// xUnit builds a new instance for each test, so each test installs its own empty storage
    /// through SecureStorage's non-public static SetDefault, found by reflection.
    /// </summary>
    public OfflinePinVerifierTests() =>
        typeof(SecureStorage).GetMethod("SetDefault", BindingFlags.Static | BindingFlags.NonPublic)!.Invoke(null, [_storage]);

    [Fact]
    public async Task An_enrolled_pin_verifies_and_a_success_clears_the_wrong_attempts()
    {
        await _verifier.EnrollAsync("7", "1234");

        var wrong = await _verifier.VerifyAsync("7", "0000");
        var right = await _verifier.VerifyAsync("7", "1234");
        var wrongAgain = await _verifier.VerifyAsync("7", "0000");

        // Four left after one miss means five attempts in all. After the success, a miss again
        // leaves four, not three, so the success reset the count.
        Assert.Equal((OfflinePinOutcome.WrongPin, 4), (wrong.Outcome, wrong.AttemptsRemaining));
        Assert.True(right.IsSuccess);
        Assert.Equal(4, wrongAgain.AttemptsRemaining);
    }

    [Fact]
    public async Task The_fifth_wrong_pin_deletes_the_verifier()
    {
        await _verifier.EnrollAsync("7", "1234");
        for (var i = 0; i < 4; i++) await _verifier.VerifyAsync("7", "0000");

        var fifth = await _verifier.VerifyAsync("7", "0000");

        Assert.Equal(OfflinePinOutcome.LockedOut, fifth.Outcome);
        // The fifth miss removed the record, so the right PIN now gets NotEnrolled rather than Ok.
        Assert.Equal(OfflinePinOutcome.NotEnrolled, (await _verifier.VerifyAsync("7", "1234")).Outcome);
    }

    [Fact]
    public async Task A_verifier_older_than_seven_days_is_expired_and_removed()
    {
        await _verifier.EnrollAsync("7", "1234");
        var key = Assert.Single(_storage.Values.Keys);
        var record = JsonNode.Parse(_storage.Values[key])!;
        // enrolledAt is set eight days back, one day past the seven-day limit.
        record["enrolledAt"] = JsonSerializer.SerializeToNode(DateTime.UtcNow.AddDays(-8));
        _storage.Values[key] = record.ToJsonString();

        Assert.Equal(OfflinePinOutcome.Expired, (await _verifier.VerifyAsync("7", "1234")).Outcome);
        Assert.False(await _verifier.IsEnrolledAsync("7"));
    }
}
