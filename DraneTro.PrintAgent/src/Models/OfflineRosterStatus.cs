namespace DraneTro.PrintAgent.Models;

/// <summary>
/// The roster screen's whole answer: the last sync, the list in use, the next
/// sync, and who can sign in now.
/// </summary>
public sealed record OfflineRosterStatus(
    OfflineRosterSyncResult LastResult,
    DateTime? LastSyncAtUtc,
    DateTime? ListFromUtc,
    DateTime? NextSyncAtUtc,
    int CanSignInNow,
    DateTime? ValidUntilUtc,
    IReadOnlyList<OfflineRosterEntry> People);

/// <summary>
/// Wording shared by every surface.
/// </summary>
public static class OfflineRosterText
{
    /// <summary>
    /// Null shows as a dash; otherwise the UTC time is shown in this machine's local zone, hours
    /// and minutes only.
    /// </summary>
    public static string Clock(DateTime? utc) => utc?.ToLocalTime().ToString("HH:mm") ?? "—";

    /// <summary>
    /// Any result other than Never, Ok or NotEnabled reads as a failed sync, keeping the time of
    /// the last attempt.
    /// </summary>
    public static string LastSync(OfflineRosterStatus? r) => r switch
    {
        null => "not yet",
        { LastResult: OfflineRosterSyncResult.Never } => "not yet",
        { LastResult: OfflineRosterSyncResult.Ok } => $"{Clock(r.LastSyncAtUtc)} · OK",
        { LastResult: OfflineRosterSyncResult.NotEnabled } => $"{Clock(r.LastSyncAtUtc)} · not turned on for this agent",
        _ => $"{Clock(r.LastSyncAtUtc)} · failed: server unreachable",
    };

    public static string NextSync(OfflineRosterStatus? r, DateTime nowUtc)
    {
        if (r?.NextSyncAtUtc is not { } next)
        {
            return "—";
        }

        // Rounds up so that 30 seconds left reads "in 1 min" rather than "now"; a time already
        // past is clamped to 0 and reads "now".
        var mins = Math.Max(0, (int)Math.Ceiling((next - nowUtc).TotalMinutes));
        return mins switch { 0 => "now", 1 => "in 1 min", _ => $"in {mins} min" };
    }

    public static string Count(OfflineRosterStatus? r)
    {
        // With no status yet the count is 0, so it reads "0 people".
        var n = r?.CanSignInNow ?? 0;
        return $"{n} {(n == 1 ? "person" : "people")}";
    }

    public static string ValidUntil(OfflineRosterStatus? r) => Clock(r?.ValidUntilUtc);

    /// <summary>
    /// Non-null only when the last sync failed and an earlier list is in use.
    /// </summary>
    public static string? OfflineState(OfflineRosterStatus? r) =>
        r is { LastResult: OfflineRosterSyncResult.Failed, ListFromUtc: { } from }
            ? "Offline · using the list from " + Clock(from)
            : null;
}
