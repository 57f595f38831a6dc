namespace DraneTro.PrintAgent.Models;

/// <summary>
/// One fetch of the POS offline-PIN feed.
/// </summary>
/// <param name="Entries">The downloaded entries.</param>
/// <param name="VenueKey">The venue the download belongs to.</param>
public sealed record OfflineStaffDownload(
    IReadOnlyList<OfflinePinEntry> Entries,
    string VenueKey)
{
    /// <summary>
    /// Names and expiries, without the rest of each entry.
    /// </summary>
    public IReadOnlyList<OfflineRosterEntry> ToRoster() =>
        Entries.Select(e => new OfflineRosterEntry(e.StaffId, e.Name, e.ExpiresAtUtc)).ToList();
}
