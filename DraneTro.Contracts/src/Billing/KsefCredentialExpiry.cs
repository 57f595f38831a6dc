namespace DraneTro.Contracts.Billing;

/// <summary>
/// Expiry dates for KSeF credentials. Tokens share one fixed end date, the close of the
/// transition period of KSeF's authorization layer; certificates expire with their X.509 validity.
/// </summary>
public static class KsefCredentialExpiry
{
    /// <summary>End of the transition period for the KSeF authorization layer.</summary>
    public static readonly DateOnly TokensEnd = new(2026, 12, 31);

    /// <summary>The same instant in UTC, for timestamp comparisons.</summary>
    public static readonly DateTime TokensEndUtc = new(2026, 12, 31, 23, 0, 0, DateTimeKind.Utc);

    /// <summary>How long before expiry the UI starts warning (matches the widest reminder step).</summary>
    public static readonly TimeSpan Warning = TimeSpan.FromDays(30);

    /// <summary>Days-before milestones at which reminders are due.</summary>
    public static readonly IReadOnlyList<int> ReminderDays = [30, 14, 7, 3, 1, 0];

    /// <summary>When this credential stops working: tokens have a fixed expiry; certificates
    /// expire with their X.509 validity, which the
    /// stored <paramref name="validUntil"/> mirrors.</summary>
    public static DateTime? ExpiresAt(KsefCredentialKind kind, DateTime? validUntil)
        => kind == KsefCredentialKind.Token ? TokensEndUtc : validUntil;

    /// <summary>True once the credential is inside the warning window (or already expired).</summary>
    public static bool ExpiresSoon(KsefCredentialKind kind, DateTime? validUntil, DateTime utcNow)
    {
        var at = ExpiresAt(kind, validUntil);
        // A null expiry never warns; an already passed expiry gives a negative span, which counts
        // as soon. The comparison is strict, so exactly thirty days left is not yet inside the
        // window.
        return at is not null && at.Value - utcNow < Warning;
    }

    /// <summary>Nearest-to-expiry milestone already reached, or null when none is reached or there is no expiry.</summary>
    public static int? ReminderStage(KsefCredentialKind kind, DateTime? validUntil, DateTime utcNow)
    {
        var at = ExpiresAt(kind, validUntil);
        // Certificates saved without a validity date have no expiry and get no reminders.
        if (at is null) return null;
        var left = at.Value - utcNow;
        int? stage = null;
        // ReminderDays runs from widest to narrowest, so the last milestone matched is the nearest
        // one. With 5 days left, 30, 14 and 7 match and the stage is 7.
        foreach (var d in ReminderDays)
            if (left <= TimeSpan.FromDays(d)) stage = d;
        return stage;
    }
}
