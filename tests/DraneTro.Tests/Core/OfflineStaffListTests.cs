/*
 * Tests the offline staff list, which the server sends. Each entry holds a user, a BCrypt PIN
 * hash, an expiry and a failure count; the list is stored as one JSON string and checked for a
 * given organization slug and time. ReplaceAsync installs or refreshes the list, VerifyAsync
 * checks a PIN and queues an attempt report, and TakeReportsAsync hands the queued reports back.
 * Every call takes the fixed time Now, so expiry doesn't depend on the clock.
 */
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Identity;
using DraneTro.Core.Services.Auth;

namespace DraneTro.Tests.Core;

/// <summary>Offline sign-in against the staff list the server sent, its PINs checked with BCrypt on the device.</summary>
public class OfflineStaffListTests
{
    static readonly DateTime Now = new(2026, 12, 13, 12, 0, 0, DateTimeKind.Utc);

    /// <summary>
    /// Holds the list's single JSON string; reads return null until the first write.
    /// </summary>
    sealed class MemoryStorage : IOfflineStaffListStorage
    {
        string? _json;
        public Task<string?> ReadAsync() => Task.FromResult(_json);
        public Task WriteAsync(string json) { _json = json; return Task.CompletedTask; }
    }

    static UserDto User(string staffId) => new(Guid.NewGuid(), Guid.NewGuid(), $"{staffId}@demo", staffId, "Anna", "Nowak",
        null, null, 1, default(Permission), [], default, Now, staffId, true);

    /// <summary>
    /// One entry, staff "7" with PIN "1234", hashed at BCrypt cost 4 to keep the test fast. It
    /// expires a day after Now unless an expiry is given.
    /// </summary>
    static OfflineStaffListDto List(int failedAttempts = 0, DateTime? expiresAt = null) =>
        new(Now, [new OfflineStaffEntryDto(User("7"), BCrypt.Net.BCrypt.HashPassword("1234", 4), expiresAt ?? Now.AddDays(1), failedAttempts)]);

    static async Task<OfflineStaffList> Installed(OfflineStaffListDto list)
    {
        var staff = new OfflineStaffList(new MemoryStorage());
        await staff.ReplaceAsync(list, Now, "demo");
        return staff;
    }

    [Fact]
    public async Task The_right_pin_signs_in_the_listed_user_and_queues_a_success_report()
    {
        var staff = await Installed(List());

        var verdict = await staff.VerifyAsync("7", "1234", Now, "demo");

        Assert.Equal(OfflinePinOutcome.Ok, verdict.Outcome);
        Assert.Equal("7", verdict.User!.StaffId);
        Assert.Equal(new[] { new OfflinePinAttemptReport("7", 0, true, false) }, await staff.TakeReportsAsync("demo"));
    }

    [Fact]
    public async Task The_fifth_wrong_pin_locks_out_and_a_later_sync_does_not_lift_it()
    {
        var staff = await Installed(List());
        for (var i = 0; i < 4; i++)
            Assert.Equal(OfflinePinOutcome.WrongPin, (await staff.VerifyAsync("7", "0000", Now, "demo")).Outcome);

        var fifth = await staff.VerifyAsync("7", "0000", Now, "demo");
        // A sync bringing a zero failure count arrives after the lockout.
        await staff.ReplaceAsync(List(), Now, "demo");

        Assert.Equal((OfflinePinOutcome.LockedOut, 0), (fifth.Outcome, fifth.AttemptsRemaining));
        // Even the right PIN stays locked out after that sync.
        Assert.Equal(OfflinePinOutcome.LockedOut, (await staff.VerifyAsync("7", "1234", Now, "demo")).Outcome);
        // The five misses come back as one report for the staff member, carrying the count 5.
        Assert.Equal(new[] { new OfflinePinAttemptReport("7", 5, false, true) }, await staff.TakeReportsAsync("demo"));
    }

    [Fact]
    public async Task A_sync_keeps_the_higher_of_the_local_and_the_server_failure_count()
    {
        var staff = await Installed(List());
        await staff.VerifyAsync("7", "0000", Now, "demo");
        await staff.VerifyAsync("7", "0000", Now, "demo");

        // The local count is 2 and the server says 1, so 2 is kept; the next miss makes 3, leaving
        // 2. Then the server says 4 against the local 3, so 4 is kept and the next miss is the
        // fifth.
        await staff.ReplaceAsync(List(failedAttempts: 1), Now, "demo");
        var afterLowerServerCount = await staff.VerifyAsync("7", "0000", Now, "demo");
        await staff.ReplaceAsync(List(failedAttempts: 4), Now, "demo");
        var afterHigherServerCount = await staff.VerifyAsync("7", "0000", Now, "demo");

        Assert.Equal(2, afterLowerServerCount.AttemptsRemaining);
        Assert.Equal(OfflinePinOutcome.LockedOut, afterHigherServerCount.Outcome);
    }

    [Fact]
    public async Task A_staff_member_the_list_lacks_or_another_organization_holds_is_not_listed()
    {
        var staff = await Installed(List());

        Assert.Equal(OfflinePinOutcome.NotListed, (await staff.VerifyAsync("8", "1234", Now, "demo")).Outcome);
        // Staff "8" is absent. Staff "7" asked for under "other" is not found because the list was
        // installed for "demo".
        Assert.Equal(OfflinePinOutcome.NotListed, (await staff.VerifyAsync("7", "1234", Now, "other")).Outcome);
    }

    [Fact]
    public async Task An_entry_is_expired_from_its_expiry_time_on_whatever_the_pin()
    {
        // The expiry equals Now, so the entry is already expired at Now and even the right PIN
        // gets Expired.
        var staff = await Installed(List(expiresAt: Now));

        Assert.Equal(OfflinePinOutcome.Expired, (await staff.VerifyAsync("7", "1234", Now, "demo")).Outcome);
    }
}
