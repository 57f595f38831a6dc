using DraneTro.Contracts.Identity;
using DraneTro.Core.Services.Offline;
using BCrypt.Net;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace DraneTro.Core.Services.Auth;

/// <summary>Persistent blob for <see cref="OfflineStaffList"/>.</summary>
public interface IOfflineStaffListStorage
{
    /// <returns>The stored JSON blob, or <c>null</c>/empty when nothing is cached yet.</returns>
    Task<string?> ReadAsync();

    Task WriteAsync(string json);
}

/// <summary>
/// The enrolled-staff PIN cache behind offline login. Mutations are single-flight internally
/// (its own gate, not the caller's) so two concurrent calls cannot read the same state and
/// overwrite one another's result.
/// </summary>
/// <remarks>
/// Offline lockout survives restarts and reconnects by design: <c>FailedAttempts</c> is stored in
/// every entry, and <see cref="ReplaceAsync"/> carries it forward for the kept entries, so a
/// device cannot wash away a failure tally by refreshing the list. Only a successful login
/// (<see cref="VerifyAsync"/>) starts the count over.
/// </remarks>
public sealed class OfflineStaffList
{
    private IOfflineStaffListStorage storage;

    /// <summary>Wrong offline PIN attempts allowed before the account is locked until next online login.</summary>
    public const int MaxAttempts = 5;

    private readonly Func<string, string, bool> _verify;

    /// <summary>A single write in flight, no exceptions; the gate must end up free again.</summary>
    private readonly SemaphoreSlim _gate = new(1, 1);

    public OfflineStaffList(IOfflineStaffListStorage storage, Func<string, string, bool>? verifyHash = null)
    {
        this.storage = storage;
        // Tests can inject a verifier; by default BCrypt is used.
        _verify = verifyHash ?? DefaultVerify;
    }

    /// <summary>
    /// Installs a freshly pulled list, dropping any account now locked. A list for another
    /// organization starts over from an empty state.
    /// </summary>
    public Task ReplaceAsync(
        OfflineStaffListDto list,
        DateTime nowUtc,
        string? organizationSlug = null)
        => Mutate(
            state =>
            {
                // The normalized slug is stored below; a missing slug keeps the organization
                // already held.
                organizationSlug = Org(organizationSlug);
                if (!SameOrganization(state.OrganizationSlug, organizationSlug))
                {
                    // Starting from the empty state also drops the other organization's lockouts,
                    // failure tallies and pending reports.
                    state = State.Empty;
                }

                // Carry the failure tally forward for every kept account, so a sync cannot
                // reset it: the higher of the local and the server's count wins.
                var failed = state.Entries.ToDictionary(
                    e => Key(e.User.StaffId), e => e.FailedAttempts, StringComparer.Ordinal);

                // Accounts locked out on this device stay out of the new list even when the server
                // still sends them, so a sync never lifts a local lockout.
                var kept = list.Entries
                    .Where(e => !state.LockedOut.Contains(Key(e.User.StaffId)))
                    .Select(e =>
                    {
                        // An account not held before carries 0, so the server's count applies as
                        // it is.
                        var carried = failed.GetValueOrDefault(Key(e.User.StaffId));
                        return new Entry(
                            e.User, e.PinHash, e.ExpiresAt, Math.Max(carried, e.FailedAttempts));
                    })
                    .ToList();

                // A successful install clears the failure flag set by RecordSyncFailureAsync.
                return state with
                {
                    LastSyncAt = nowUtc,
                    LastSyncFailed = false,
                    Entries = kept,
                    OrganizationSlug = organizationSlug ?? state.OrganizationSlug,
                };
            });

    /// <summary>
    /// Records that the last pull failed, PRESERVING the known-good staff list. This
    /// contract's lists are full snapshots — <see cref="ReplaceAsync"/> assigns whatever it is
    /// handed — so a short, empty, or page-failed pull must never install over a good cached
    /// list. The caller signals the failure here instead and the previous snapshot keeps
    /// verifying.
    /// </summary>
    public Task RecordSyncFailureAsync() =>
        Mutate(state => state with { LastSyncFailed = true });

    /// <summary>
    /// Wipes every cached credential, the lockouts and pending reports with it.
    /// </summary>
    public Task ClearAsync() =>
        Mutate(_ => State.Empty);

    /// <summary>Removes one staff member, used after their account is deleted server-side.</summary>
    /// <param name="staffId">Staff id, compared trimmed and ordinal.</param>
    public Task RemoveAsync(string staffId)
        => Mutate(
            state => state with
            {
                Entries = state.Entries.Where(e => Key(e.User.StaffId) != Key(staffId)).ToList(),
            });

    /// <summary>
    /// Drains the attempts counted offline since the last successful upload. The caller must
    /// hand a drained batch back through <see cref="RestoreReportsAsync"/> if the upload fails,
    /// or the counts are lost. A batch recorded for another organization is drained and dropped.
    /// </summary>
    /// <returns>The drained batch; empty when nothing is pending.</returns>
    public async Task<IReadOnlyList<OfflinePinAttemptReport>> TakeReportsAsync(string? organizationSlug = null)
    {
        organizationSlug = Org(organizationSlug);
        await _gate.WaitAsync();
        try
        {
            var state = await LoadAsync();
            if (state.Pending is not { Count: > 0 } pending)
            {
                return Array.Empty<OfflinePinAttemptReport>();
            }

            // The drained batch is saved as empty before the organization check, so a batch from
            // another organization is dropped rather than left pending for the wrong tenant.
            await SaveAsync(state with
            {
                Pending = new Dictionary<string, PendingReport>(StringComparer.Ordinal),
            });

            // Comparing after the save means the caller gets nothing back when the organizations
            // differ, yet the local queue is still cleared.
            if (!SameOrganization(state.OrganizationSlug, organizationSlug))
            {
                return Array.Empty<OfflinePinAttemptReport>();
            }

            return pending.Select(p =>
                    new OfflinePinAttemptReport(p.Key, p.Value.Failed, p.Value.Succeeded, p.Value.LockedOut))
                .ToList();
        }
        finally
        {
            _gate.Release();
        }
    }

    /// <summary>
    /// Counts a failed upload back on top of anything recorded while the batch was out. A
    /// success banked while the batch was out supersedes the drained failures and the lockout
    /// flags are combined.
    /// </summary>
    public Task RestoreReportsAsync(IReadOnlyList<OfflinePinAttemptReport> reports) =>
        Mutate(state =>
        {
            var pending = new Dictionary<string, PendingReport>(
                state.Pending ?? new Dictionary<string, PendingReport>(), StringComparer.Ordinal);
            foreach (var report in reports)
            {
                // Merge rule: if a success was banked while the batch was out, only the failures
                // counted since then survive; otherwise both failure counts add up. Example:
                // drained 3 failures, 1 new failure recorded meanwhile, no success, restored as 4.
                pending[report.StaffId] = pending.TryGetValue(report.StaffId, out var prior)
                    ? new PendingReport(
                        prior.Succeeded ? prior.Failed : report.FailedAttempts + prior.Failed,
                        report.Succeeded || prior.Succeeded,
                        report.LockedOut || prior.LockedOut)
                    : new PendingReport(report.FailedAttempts, report.Succeeded, report.LockedOut);
            }

            return state with { Pending = pending };
        });

    /// <summary>Best-effort directly after the server confirms an online lockout.</summary>
    public Task LockOutAsync(string staffId)
        => Mutate(
            state => state with
            {
                Entries = state.Entries.Where(e => Key(e.User.StaffId) != Key(staffId)).ToList(),
                LockedOut = new HashSet<string>(state.LockedOut, StringComparer.Ordinal) { Key(staffId) },
            });

    /// <summary>
    /// Lifts the offline lockout: any successful login signals possession of the PIN.
    /// </summary>
    public Task ClearLockoutAsync(string staffId)
        => Mutate(
            state =>
            {
                // Only the lockout flag is lifted; the entry itself returns with the next
                // ReplaceAsync.
                var locked = new HashSet<string>(state.LockedOut, StringComparer.Ordinal);
                locked.Remove(Key(staffId));
                return state with { LockedOut = locked };
            });

    /// <summary>
    /// Verifies a PIN entirely on this device against the hash downloaded at login. A failure
    /// is counted, locally and into the next report; a success clears the local tally. With
    /// <paramref name="countWrongPin"/> false a wrong PIN is reported but not counted.
    /// </summary>
    public async Task<OfflineStaffVerdict> VerifyAsync(
        string staffId,
        string pin,
        DateTime nowUtc,
        string? organizationSlug = null,
        bool countWrongPin = true)
    {
        organizationSlug = Org(organizationSlug);
        await _gate.WaitAsync();
        try
        {
            var state = await LoadAsync();
            var key = Key(staffId);

            // A cache held for another organization answers NotListed, so it never shows whether
            // this id exists there.
            if (!SameOrganization(state.OrganizationSlug, organizationSlug))
            {
                return new OfflineStaffVerdict(OfflinePinOutcome.NotListed, 0, null);
            }

            // Lockout is checked before lookup and expiry, so a locked account reports LockedOut
            // even with no entry.
            if (state.LockedOut.Contains(key))
            {
                return new OfflineStaffVerdict(OfflinePinOutcome.LockedOut, 0, null);
            }

            var entry = state.Entries.FirstOrDefault(e => Key(e.User.StaffId) == key);
            if (entry is null)
            {
                return new OfflineStaffVerdict(OfflinePinOutcome.NotListed, 0, null);
            }

            // An entry is live only while ExpiresAt is strictly later than now; at exactly
            // ExpiresAt it is already expired.
            if (entry.ExpiresAt <= nowUtc)
            {
                // A stale snapshot must not let anyone back in.
                return new OfflineStaffVerdict(OfflinePinOutcome.Expired, 0, null);
            }

            // Hash verification is slow by design, so it runs off the calling thread.
            var accepted = await Task.Run(() => SafeVerify(pin, entry.PinHash));
            if (accepted)
            {
                // A success resets the local tally to 0 and queues a success report, which
                // replaces any failures pending for this account.
                await SaveAsync(Report(
                    Replace(state, entry, entry with { FailedAttempts = 0 }), key, wrong: false, lockedOut: false));
                return new OfflineStaffVerdict(OfflinePinOutcome.Ok, MaxAttempts, entry.User);
            }

            // With counting off, nothing is saved: neither the tally nor a report changes.
            if (!countWrongPin)
            {
                return new OfflineStaffVerdict(OfflinePinOutcome.WrongPin, MaxAttempts - entry.FailedAttempts, null);
            }

            // Example: with MaxAttempts 5, an entry at 4 failures reaches 5 here and is locked
            // out, with 0 attempts left.
            var failed = entry.FailedAttempts + 1;
            if (failed >= MaxAttempts)
            {
                // The entry is removed and its key added to LockedOut, so only ClearLockoutAsync
                // together with a fresh ReplaceAsync lets this account verify offline again.
                var locked = new HashSet<string>(state.LockedOut, StringComparer.Ordinal) { key };
                await SaveAsync(Report(
                    state with
                    {
                        Entries = state.Entries.Where(e => e != entry).ToList(),
                        LockedOut = locked,
                    },
                    key,
                    wrong: true,
                    lockedOut: true));

                return new OfflineStaffVerdict(OfflinePinOutcome.LockedOut, 0, null);
            }

            await SaveAsync(Report(
                Replace(state, entry, entry with { FailedAttempts = failed }), key, wrong: true, lockedOut: false));

            return new OfflineStaffVerdict(OfflinePinOutcome.WrongPin, MaxAttempts - failed, null);
        }
        finally
        {
            _gate.Release();
        }
    }

    /// <summary>
    /// True when <paramref name="staffId"/> can get past this device's offline gate: same
    /// organization, not locked out and holding an unexpired PIN. Same checks as
    /// <see cref="VerifyAsync"/> without the PIN.
    /// </summary>
    public async Task<bool> CanVerifyAsync(string staffId, DateTime nowUtc, string? organizationSlug = null)
    {
        // Read-only queries load without the gate, so they may see a state from just before a
        // mutation in flight completes.
        var state = await LoadAsync();
        if (!SameOrganization(state.OrganizationSlug, Org(organizationSlug)))
        {
            return false;
        }

        var key = Key(staffId);

        return !state.LockedOut.Contains(key)
               && state.Entries.Any(e => Key(e.User.StaffId) == key && e.ExpiresAt > nowUtc);
    }

    /// <summary>
    /// The staff cached on this device right now whose entries are unexpired and not locked
    /// out. Empty when the cache belongs to another organization.
    /// </summary>
    public async Task<IReadOnlyList<UserDto>> GetLiveUsersAsync(DateTime nowUtc, string? organizationSlug = null)
    {
        var state = await LoadAsync();
        if (!SameOrganization(state.OrganizationSlug, Org(organizationSlug)))
        {
            return Array.Empty<UserDto>();
        }

        return state.Entries
            .Where(e => e.ExpiresAt > nowUtc && !state.LockedOut.Contains(Key(e.User.StaffId)))
            .Select(e => e.User)
            .ToList();
    }

    /// <summary>Status surface for the shift screen's offline banner.</summary>
    public async Task<OfflineStaffListStatus> GetStatusAsync(DateTime nowUtc, string? organizationSlug = null)
    {
        var state = await LoadAsync();
        if (!SameOrganization(state.OrganizationSlug, Org(organizationSlug)))
        {
            // Another organization's cache reports as if nothing was ever synced.
            return new OfflineStaffListStatus(null, false, 0, null);
        }

        // The count and earliest expiry cover only unexpired entries, and locked-out accounts are
        // counted here, unlike GetLiveUsersAsync.
        var live = state.Entries.Where(e => e.ExpiresAt > nowUtc).ToList();

        return new OfflineStaffListStatus(
            state.LastSyncAt,
            state.LastSyncFailed,
            live.Count,
            live.Count == 0 ? null : live.Min(e => e.ExpiresAt));
    }

    // ------------------------------------------------------------------------------------
    // Single-flight persistence. Every mutation runs under _gate, so the load/transform/
    // save cycle a mutation needs cannot interleave with another mutation's cycle.
    // ------------------------------------------------------------------------------------

    private async Task Mutate(Func<State, State> change)
    {
        await _gate.WaitAsync();
        try
        {
            // Load, change and save run under one gate hold; the finally below frees the gate even
            // when storage or the change throws.
            await SaveAsync(change(await LoadAsync()));
        }
        finally
        {
            _gate.Release();
        }
    }

    private async Task<State> LoadAsync()
    {
        var json = await storage.ReadAsync();
        // Both null and empty storage mean nothing cached yet.
        if (string.IsNullOrEmpty(json))
        {
            return State.Empty;
        }

        try
        {
            var state = JsonSerializer.Deserialize<State>(json, JsonOpts);
            if (state is null)
            {
                return State.Empty;
            }

            // Sets are rebuilt with ordinal comparers because deserialization does not restore the
            // comparer.
            return state with
            {
                // Old blobs predate these members, so a null read from them must not poison
                // every comparison afterwards.
                LockedOut = new HashSet<string>(state.LockedOut ?? [], StringComparer.Ordinal),
                Pending = new Dictionary<string, PendingReport>(
                    state.Pending ?? new Dictionary<string, PendingReport>(), StringComparer.Ordinal),
            };
        }
        catch (JsonException)
        {
            // An unreadable blob means start empty, not crash: the next sync rebuilds it.
            return State.Empty;
        }
    }

    private Task SaveAsync(State state) => storage.WriteAsync(JsonSerializer.Serialize(state, JsonOpts));

    /// <summary>
    /// Adds this attempt's verdict for <paramref name="key"/> onto what is already pending. A
    /// success supersedes prior failures.
    /// </summary>
    private static State Report(State state, string key, bool wrong, bool lockedOut)
    {
        // The dictionary is copied, so the incoming state is left untouched.
        var pending = new Dictionary<string, PendingReport>(state.Pending ?? new Dictionary<string, PendingReport>(), StringComparer.Ordinal);
        var report = pending.GetValueOrDefault(key) ?? new PendingReport(0, false, false);

        // A wrong attempt adds one failure and keeps any earlier lockout flag; a success zeroes
        // failures and marks success.
        pending[key] = wrong
            ? report with { Failed = report.Failed + 1, LockedOut = report.LockedOut || lockedOut }
            : report with { Failed = 0, Succeeded = true };

        return state with { Pending = pending };
    }

    /// <summary>
    /// Swaps one entry for an updated one without changing the list's order.
    /// </summary>
    private static State Replace(State state, Entry old, Entry updated) => state with
        {
            Entries = state.Entries.Select(e => e == old ? updated : e).ToList(),
        };

    /// <summary>Trimmed, case-sensitive key: staff ids are GUID strings, never case-folded text.</summary>
    private static string Key(string staffId) => staffId?.Trim() ?? string.Empty;

    /// <summary>Trimmed organization slug, or <c>null</c> when none is given.</summary>
    private static string? Org(string? slug) => string.IsNullOrWhiteSpace(slug) ? null : slug.Trim();

    /// <summary>An unknown organization on either side matches anything.</summary>
    private static bool SameOrganization(string? held, string? asked) =>
        OrganizationSlugs.IsUnknown(held)
        || OrganizationSlugs.IsUnknown(asked)
        || OrganizationSlugs.Same(held, asked);

    /// <summary>
    /// Any exception from the verifier, such as a malformed hash, counts as a wrong PIN and so adds
    /// to the tally.
    /// </summary>
    private bool SafeVerify(string pin, string hash)
    {
        try
        {
            return _verify(pin, hash);
        }
        catch
        {
            // A hash we cannot read at all is a wrong PIN, never a crash.
            return false;
        }
    }

    /// <summary>
    /// Enhanced-entropy mode with SHA-384 must match how the server produced the hash, or every PIN
    /// fails.
    /// </summary>
    private static bool DefaultVerify(string pin, string hash) =>
        BCrypt.Net.BCrypt.Verify(pin, hash, false, HashType.SHA384);

    private static readonly JsonSerializerOptions JsonOpts = new(JsonSerializerDefaults.Web);

    private sealed record Entry(UserDto User, string PinHash, DateTime ExpiresAt, int FailedAttempts);

    private sealed record PendingReport(int Failed, bool Succeeded, bool LockedOut);

    private sealed record State(
        DateTime? LastSyncAt,
        bool LastSyncFailed,
        List<Entry> Entries,
        HashSet<string> LockedOut,
        Dictionary<string, PendingReport>? Pending = null,
        string? OrganizationSlug = null)
    {
        public static State Empty => new(
            null,
            false,
            new List<Entry>(),
            new HashSet<string>(StringComparer.Ordinal),
            new Dictionary<string, PendingReport>(StringComparer.Ordinal),
            null);
    }
}
