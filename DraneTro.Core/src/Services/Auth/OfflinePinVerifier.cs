using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using Microsoft.Maui.Storage;
using DraneTro.Contracts.Identity;

namespace DraneTro.Core.Services.Auth;

/// <summary>
/// PIN verifier cache for offline sign-in.
/// <para>
/// <b>Why a separate cache:</b> the server authenticates via BCrypt with <c>verifyRole</c>
/// and stores the computed JWT <c>permissions</c> in the same payload as the
/// <c>users</c> row. Caching the whole payload would hand an offline device the same
/// role decisions as the server. This cache holds <b>only</b> what is needed to re-check
/// knowledge of the PIN — it grants no role.
/// </para>
/// <para>
/// <b>Threat model — what this does and does not protect:</b>
/// <list type="bullet">
/// <item>
/// Against <b>local disk theft</b>: biometry / encrypted <c>SecureStorage</c> keeps whatever
/// protection the platform provides, so an attacker without the device cannot obtain usable
/// offline credentials.
/// </item>
/// <item>
/// Against <b>a lost, unlocked device</b>: a terminal with no PIN gate signs any offline
/// customer in as any staff it holds a verifier for. That is the accepted trade for having
/// no PIN gate at all, not a flaw in this class.
/// </item>
/// </list>
/// </para>
/// <para>
/// <b>Scope — the <c>staffId</c>.</b> Keys are minted from the staff id alone, never from the
/// typed login.
/// </para>
/// <para>
/// <b>Not a FIPS 140‑3 module.</b> PBKDF2‑SHA256 is used; this design does not purport to
/// evidence FIPS 140‑3 cryptography.
/// </para>
/// </summary>
public sealed class OfflinePinVerifier : IOfflinePinVerifier
{
    /// <summary>
    /// The fifth consecutive wrong PIN deletes the verifier, so staff must sign in online again to
    /// re-enroll.
    /// </summary>
    private const int MaxAttempts = 5;
    /// <summary>
    /// Changing iterations, salt or hash size makes stored records unverifiable, so it pairs with a
    /// new KeyPrefix.
    /// </summary>
    private const int Iterations = 100_000;
    private const int SaltBytes = 16;
    private const int HashBytes = 32;

    // Versioned prefix so a future iteration change can invalidate old records cleanly.
    private const string KeyPrefix = "po_pin_v1_";

    /// <summary>SecureStorage key for one staff member's verifier.</summary>
    private static string StoreKey(string staffId)
        => KeyPrefix + staffId;

    /// <summary>
    /// Enrolling again overwrites any existing record, which resets both the failure count and the
    /// seven-day expiry clock.
    /// </summary>
    public async Task EnrollAsync(string staffId, string pin)
    {
        // A fresh random salt per enrollment means the same PIN yields different hashes for
        // different staff or re-enrollments.
        var saltBytes = RandomNumberGenerator.GetBytes(SaltBytes);
        var hash      = Derive(pin, saltBytes);

        var verifier = new Verifier(
            Salt:           Convert.ToBase64String(saltBytes),
            Hash:           Convert.ToBase64String(hash),
            EnrolledAt:     DateTime.UtcNow,
            FailedAttempts: 0);

        // A storage failure is swallowed, so enrollment can silently leave the staff member not
        // enrolled.
        await WriteAsync(staffId, verifier);
    }

    public async Task<OfflinePinResult> VerifyAsync(string staffId, string pin)
    {
        // An unreadable or corrupt record reads as null and is reported as NotEnrolled.
        var verifier = await ReadAsync(staffId);
        if (verifier is null)
            return new OfflinePinResult(OfflinePinOutcome.NotEnrolled, 0);

        // Verifiers expire seven days after enrollment and are deleted on the first check past
        // that point. Expiry is judged before the PIN, so an expired record reveals nothing about
        // the PIN.
        if (DateTime.UtcNow - verifier.EnrolledAt > TimeSpan.FromDays(7))
        {
            await RemoveAsync(staffId);
            return new OfflinePinResult(OfflinePinOutcome.Expired, 0);
        }

        var expected = Convert.FromBase64String(verifier.Hash);
        // The derivation repeats Enroll's parameters exactly; any mismatch makes every PIN fail.
        var actual   = Derive(pin, Convert.FromBase64String(verifier.Salt));

        // Constant-time comparison — the local PIN check must not leak timing.
        var ok = CryptographicOperations.FixedTimeEquals(expected, actual);

        if (ok)
        {
            // The reset is written only when needed, which avoids a storage write on every
            // successful sign-in.
            if (verifier.FailedAttempts > 0)
                await WriteAsync(staffId, verifier with { FailedAttempts = 0 });

            return new OfflinePinResult(OfflinePinOutcome.Ok, MaxAttempts);
        }

        // Example: with two prior failures this makes 3, leaving 2 attempts; at 4 prior failures
        // this reaches 5 and the record is deleted.
        var failed = verifier.FailedAttempts + 1;
        if (failed >= MaxAttempts)
        {
            await RemoveAsync(staffId);
            return new OfflinePinResult(OfflinePinOutcome.LockedOut, 0);
        }

        // If this write fails, the count does not persist and the attempt is effectively not
        // counted.
        await WriteAsync(staffId, verifier with { FailedAttempts = failed });
        return new OfflinePinResult(OfflinePinOutcome.WrongPin, MaxAttempts - failed);
    }

    public async Task<bool> IsEnrolledAsync(string staffId)
        => await ReadAsync(staffId) is not null;

    /// <summary>
    /// RemoveAll clears every SecureStorage key of the app, including the offline staff list, not
    /// only PIN verifiers.
    /// </summary>
    public Task ForgetAllAsync()
    {
        // Removes every key this install created — see IOfflinePinVerifier.ForgetAllAsync
        // for the deliberate reach beyond the signed-out customer.
        try { SecureStorage.Default.RemoveAll(); } catch { /* no secure store available */ }
        return Task.CompletedTask;
    }

    private static byte[] Derive(string pin, byte[] salt)
        => Rfc2898DeriveBytes.Pbkdf2(Encoding.UTF8.GetBytes(pin), salt, Iterations, HashAlgorithmName.SHA256, HashBytes);

    // A storage failure (e.g. a host without a platform impl) reads as a cache miss.
    private static async Task<Verifier?> ReadAsync(string staffId)
    {
        try
        {
            var raw = await SecureStorage.Default.GetAsync(StoreKey(staffId));
            // Web defaults give camelCase names and case-insensitive reads, so the stored JSON
            // shape depends on these options staying the same.
            return string.IsNullOrEmpty(raw) ? null : JsonSerializer.Deserialize<Verifier>(raw, JsonOpts);
        }
        catch { return null; }
    }

    private static async Task WriteAsync(string staffId, Verifier verifier)
    {
        try { await SecureStorage.Default.SetAsync(StoreKey(staffId), JsonSerializer.Serialize(verifier, JsonOpts)); }
        catch { /* storage unavailable (e.g. unit-test host) — ignore */ }
    }

    private static Task RemoveAsync(string staffId)
    {
        try { SecureStorage.Default.Remove(StoreKey(staffId)); }
        catch { /* ignore */ }

        return Task.CompletedTask;
    }

    private static readonly JsonSerializerOptions JsonOpts = new(JsonSerializerDefaults.Web);

    /// <summary>
    /// The salt and hash are stored as Base64 text inside the JSON record; EnrolledAt is in UTC.
    /// </summary>
    private sealed record Verifier(string Salt, string Hash, DateTime EnrolledAt, int FailedAttempts);
}
