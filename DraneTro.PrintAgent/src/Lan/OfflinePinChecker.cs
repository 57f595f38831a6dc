using System.Collections.Generic;
using System.Text.Json;
using DraneTro.PrintAgent.Models;
using BCryptNet = BCrypt.Net.BCrypt;

namespace DraneTro.PrintAgent.Lan;

/// <summary>The agent's own PIN check — never another device's verdict.
///
/// It verifies against hashes the agent downloaded itself, and every success or
/// failure is recorded for reporting back to the server. An agent restart, or loading
/// a fresh list, must not grant extra tries, so the per-staff count is carried forward
/// and combined with <see cref="OfflinePinEntry.ServerFailedAttempts"/> when a list arrives.</summary>
public sealed class OfflinePinChecker
{
    /// <summary>Equals the server's <c>PIN_MAX_ATTEMPTS</c>.</summary>
    public const int MaxAttempts = 5;

    /// <summary>
    /// Pairs the downloaded row with the locally counted failures, which may exceed the server's
    /// figure.
    /// </summary>
    private sealed record Entry(OfflinePinEntry Download, int FailedAttempts);

    private readonly Func<string, string, bool> _verify;

    private readonly object _lock = new();

    private Dictionary<string, Entry> _entries = new(StringComparer.Ordinal);

    private readonly HashSet<string> _lockedOut = new(StringComparer.Ordinal);

    private readonly Dictionary<string, AttemptReport> _reports = new(StringComparer.Ordinal);

    private bool _hasList;

    /// <param name="verifyHash">Verification routine; defaults to BCrypt.Net. Tests pass
    /// a cheap fake so they do not pay BCrypt's deliberate cost on every case.</param>
    public OfflinePinChecker(Func<string, string, bool>? verifyHash = null)
    {
        // Without an injected routine, verification goes through the exception-swallowing BCrypt
        // wrapper.
        _verify = verifyHash ?? SafeBcrypt;
    }

    public string? VenueKey { get; private set; }

    public bool HasList
    {
        get { lock (_lock) { return _hasList; } }
    }

    public int CanSignInNow(DateTime nowUtc)
    {
        // Entries whose expiry equals nowUtc are not counted, matching the expiry check in Check.
        lock (_lock) return _entries.Values.Count(e => e.Download.ExpiresAtUtc > nowUtc);
    }

    /// <summary>Install a freshly downloaded list. Attempt counters carry across on the
    /// same device; a lockout whose report has already been claimed is lifted.</summary>
    public void Replace(OfflineStaffDownload download)
    {
        lock (_lock)
        {
            var fresh = new Dictionary<string, Entry>(StringComparer.Ordinal);
            foreach (var e in download.Entries)
            {
                var key = Key(e.StaffId);
                // A locked-out staff member whose report is still unclaimed stays out of the new
                // list, so a reload cannot reopen their tries before the server has seen the
                // lockout.
                if (_lockedOut.Contains(key) && _reports.ContainsKey(key)) continue;

                int kept = _entries.TryGetValue(key, out var old) ? old.FailedAttempts : 0;
                // Taking the larger count means neither a restart nor a stale server figure resets
                // tries: local 3 and server 1 keep 3.
                fresh[key] = new Entry(e, Math.Max(kept, e.ServerFailedAttempts));
            }
            // Lockouts already claimed by TakeReports are lifted; those still waiting to be
            // reported remain.
            _lockedOut.RemoveWhere(k => !_reports.ContainsKey(k));
            _entries = fresh;
            _hasList = true;
            // An empty venue key in the download keeps the previous one.
            if (!string.IsNullOrEmpty(download.VenueKey)) VenueKey = download.VenueKey;
        }
    }

    public void Clear()
    {
        lock (_lock)
        {
            _entries = new(StringComparer.Ordinal);
            _lockedOut.Clear();
            _reports.Clear();
            _hasList = false;
            VenueKey = null;
        }
    }

    public LanPinCheckResult Check(string staffId, string pin, DateTime nowUtc)
    {
        var key = Key(staffId);
        Entry entry;
        bool ok;

        lock (_lock)
        {
            if (!_hasList) return new LanPinCheckResult(LanPinOutcome.NoList, 0);
            if (_lockedOut.Contains(key)) return new(LanPinOutcome.LockedOut, 0);
            if (!_entries.TryGetValue(key, out entry!)) return new(LanPinOutcome.NotListed, 0);
            // Expiry is inclusive: an entry expiring exactly at nowUtc is refused.
            if (entry.Download.ExpiresAtUtc <= nowUtc) return new(LanPinOutcome.Expired, 0);
        }

        // BCrypt is deliberately slow — verify outside the lock.
        ok = _verify(pin, entry.Download.PinHash);

        lock (_lock)
        {
            // The list may have been replaced or the person locked out while the hash was
            // verified, so the entry is looked up again and its current count is used.
            if (!_entries.TryGetValue(key, out var current)) return new(LanPinOutcome.NotListed, 0);

            if (ok)
            {
                _entries[key] = current with { FailedAttempts = 0 };
                Record(key, wrong: false);
                return new(LanPinOutcome.Ok, MaxAttempts, current.Download.User, current.Download.ExpiresAtUtc);
            }

            // Counting from the current entry rather than the snapshot keeps concurrent wrong
            // tries from being lost.
            int failed = current.FailedAttempts + 1;
            if (failed >= MaxAttempts)
            {
                // Removing the entry as well as adding the lockout keeps later checks on the
                // lockout path even after the set is cleared by Replace.
                _entries.Remove(key);
                _lockedOut.Add(key);
                Record(key, wrong: true, lockedOut: true);
                return new(LanPinOutcome.LockedOut, 0);
            }

            _entries[key] = current with { FailedAttempts = failed };
            Record(key, wrong: true);
            // The fourth wrong try returns 1 remaining; the fifth locks out instead.
            return new(LanPinOutcome.WrongPin, MaxAttempts - failed);
        }
    }

    /// <summary>Claim what accumulated since the last flush. Destructive on purpose:
    /// reports are drained once claimed, so re-sending never double-counts.</summary>
    public IReadOnlyList<AttemptReport> TakeReports()
    {
        lock (_lock)
        {
            var taken = _reports.Values.ToList();
            _reports.Clear();
            return taken;
        }
    }

    /// <summary>Put claimed reports back after a failed POST. Entries recorded since
    /// the claim are merged with what is being restored.</summary>
    public void RestoreReports(IReadOnlyList<AttemptReport> reports)
    {
        lock (_lock)
        {
            foreach (var r in reports)
            {
                var k = Key(r.StaffId);
                // A report recorded since the claim is merged as if it followed the restored one,
                // so neither count is lost, unless a success since the claim reset the failures.
                _reports[k] = _reports.TryGetValue(k, out var cur)
                    ? cur with
                    {
                        FailedAttempts = cur.Succeeded ? cur.FailedAttempts : r.FailedAttempts + cur.FailedAttempts,
                        Succeeded = cur.Succeeded || r.Succeeded,
                        LockedOut = cur.LockedOut || r.LockedOut,
                    }
                    : r;
            }
        }
    }

    private void Record(string key, bool wrong, bool lockedOut = false)
    {
        // Called only inside the lock; reports are keyed by the trimmed id, which also becomes the
        // report's StaffId.
        _reports.TryGetValue(key, out var prior);
        prior ??= new AttemptReport(key, 0, false, false);
        _reports[key] = wrong
            ? prior with { FailedAttempts = prior.FailedAttempts + 1, LockedOut = prior.LockedOut || lockedOut }
            : prior with { Succeeded = true, FailedAttempts = 0 };
    }

    /// <summary>Trims padding; keys compare <c>Ordinal</c> throughout.</summary>
    private static string Key(string staffId) => staffId.Trim();

    /// <summary>BCrypt throws rather than returning false for a hash it cannot parse —
    /// corrupt input must read as a miss, not a crash.</summary>
    private static bool SafeBcrypt(string pin, string hash)
    {
        try { return BCryptNet.Verify(pin, hash); }
        catch (Exception) { return false; }
    }
}

/// <summary>The agent's verdict on one PIN.</summary>
/// <param name="AttemptsRemaining">Tries left after this one.</param>
public sealed record LanPinCheckResult(
    LanPinOutcome Outcome,
    int AttemptsRemaining,
    JsonElement? User = null,
    DateTime? ExpiresAt = null);

/// <summary>One row of the attempt report body.</summary>
public sealed record AttemptReport(string StaffId, int FailedAttempts, bool Succeeded, bool LockedOut);
