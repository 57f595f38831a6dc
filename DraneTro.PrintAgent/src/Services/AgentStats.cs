/*
 * Tracks the print agent's runtime status: poll connectivity, job counters, printer info, an
 * active flag and an offline roster. Every method enters the single _lock, so related fields
 * change together. RecordRosterSync is the only writer of roster state, and GetRosterStatus
 * returns a filtered new list built from it rather than the stored one.
 */
namespace DraneTro.PrintAgent.Services;

using DraneTro.PrintAgent.Models;

public record KitchenPrinterDto(string StationName, string Vendor, string ConnectionType,
    string? Host, int? Port, string? ComPort,
    int? BaudRate = null, byte? CodePage = null, int? TextEncoding = null, int? PaperWidthMm = null);

public class AgentStats
{
    /// <summary>
    /// Guards every method here; the public auto-property getters read without taking it.
    /// </summary>
    private readonly Lock _lock = new();

    public bool IsConnected { get; private set; }
    public bool IsActive { get; private set; } = true;
    public DateTime? LastPollAt { get; private set; }
    public int Completed { get; private set; }
    public int Failed { get; private set; }
    public string? FiscalPrinterDesc { get; private set; }
    public int KitchenPrinterCount { get; private set; }

    // Offline-salon roster state.
    private OfflineRosterSyncResult _rosterResult = OfflineRosterSyncResult.Never;
    private DateTime? _rosterSyncAt;
    private DateTime? _rosterListFrom;
    private DateTime? _rosterNextSync;
    private List<OfflineRosterEntry> _roster = [];

    public void RecordPoll(bool connected)
    {
        using var _ = _lock.EnterScope();
        IsConnected = connected;
        // Stored in local time, unlike the roster timestamps, which arrive as UTC parameters.
        LastPollAt = DateTime.Now;
    }

    public void RecordCompleted() { using var _ = _lock.EnterScope(); Completed++; }
    public void RecordFailed() { using var _ = _lock.EnterScope(); Failed++; }

    public void SetPrinterInfo(string fiscalDesc, int kitchenCount)
    {
        using var _ = _lock.EnterScope();
        FiscalPrinterDesc = fiscalDesc;
        KitchenPrinterCount = kitchenCount;
    }

    public void RecordRosterSync(OfflineRosterSyncResult result, IReadOnlyList<OfflineRosterEntry>? people, DateTime nowUtc, DateTime nextUtc)
    {
        using var _ = _lock.EnterScope();
        _rosterResult = result;
        _rosterSyncAt = nowUtc;
        _rosterNextSync = nextUtc;
        switch (result)
        {
            case OfflineRosterSyncResult.Ok:
                // A null list under Ok yields an empty roster; ToList copies, so later changes to
                // the caller's list don't leak in.
                _roster = people?.ToList() ?? [];
                _rosterListFrom = nowUtc;
                return;
            case OfflineRosterSyncResult.NotEnabled:
                _roster = [];
                _rosterListFrom = null;
                return;
            // Any other result keeps the previous roster and its list time, so the last good list
            // stays available while the result and sync times update.
            default:
                return;
        }
    }

    public OfflineRosterStatus GetRosterStatus(DateTime nowUtc)
    {
        using var _ = _lock.EnterScope();
        // Drops entries whose expiry is at or before nowUtc: an entry expiring at 10:00 is gone
        // when nowUtc is 10:00.
        var list = _roster.Where(p => p.ExpiresAtUtc > nowUtc).OrderBy(p => p.Name).ToList();
        return new OfflineRosterStatus(
            _rosterResult, _rosterSyncAt, _rosterListFrom, _rosterNextSync,
            list.Count, list.Count == 0 ? null : list.Min(p => p.ExpiresAtUtc), list);
    }

    public void SetActiveStatus(bool isActive)
    {
        using var _ = _lock.EnterScope();
        IsActive = isActive;
    }

    public void Reset()
    {
        using var _ = _lock.EnterScope();
        IsConnected = false;
        IsActive = true;
        LastPollAt = null;
        Completed = 0;
        Failed = 0;
        FiscalPrinterDesc = null;
        KitchenPrinterCount = 0;
        _rosterResult = OfflineRosterSyncResult.Never;
        _rosterSyncAt = null;
        _rosterListFrom = null;
        _rosterNextSync = null;
        _roster = [];
    }
}
