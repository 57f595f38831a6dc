using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.Extensions.Logging;
using DraneTro.Api.Services;
using DraneTro.Contracts.Printer;
using DraneTro.Core.Services.Profile;
using DraneTro.Lib.Services;

namespace DraneTro.Mobile.Infrastructure.Services.Printing;

/// <summary>
/// Pulls the org's printer configuration and station assignments from the server (the same
/// endpoints the admin web uses) and caches them per-org in <see cref="IStorageService"/>.
///
/// Why local caching, not an authoritative server read: kitchen printing is the one job that
/// must survive an internet outage (VISION §4). The expediter's tablet prints station tickets
/// without touching the network, so the destinations have to live on the device. They're seeded
/// from the server here — but we seed INTO the device's own settings rather than reading the
/// server live, so each device can still point a printer at a different IP (POS vs. kitchen
/// subnet) and device-only printer rows aren't clobbered by this import.
/// </summary>
public sealed class PrintTargetSeeder : IPrintTargetSeeder
{
    /// <summary>
    /// Web defaults give camelCase, case-insensitive names; the string enum converter stores enums
    /// by name, so reordering enum members doesn't change the meaning of a cached snapshot.
    /// </summary>
    private static readonly JsonSerializerOptions JsonOpts = new(JsonSerializerDefaults.Web)
    {
        Converters = { new JsonStringEnumConverter() },
    };

    /// <summary>
    /// Schema version baked into the cache key. Bump when the snapshot shape changes
    /// incompatibly — stale entries from the old shape then just stop matching and the next
    /// refresh writes a fresh one, instead of the seeder failing to deserialize them.
    /// </summary>
    private const int SchemaVersion = 1;

    private readonly PrinterService _printers;
    private readonly IProfileService _profile;
    private readonly IStorageService _storage;
    private readonly ILogger<PrintTargetSeeder> _logger;

    /// <summary>
    /// Holds the last snapshot read or written, together with the storage key it belongs to, so
    /// after an org switch it is not returned for the new org.
    /// </summary>
    private PrintTargetSnapshot? _memo;
    private string? _memoKey;

    public PrintTargetSeeder(
        PrinterService printers,
        IProfileService profile,
        IStorageService storage,
        ILogger<PrintTargetSeeder> logger)
    {
        _printers = printers;
        _profile = profile;
        _storage = storage;
        _logger = logger;
    }

    // Per-org keying (VISION §2 discipline): a stash for another organization must never seed
    // this one's printers, including across an in-app org switch.
    private string StorageKey => $"po_print_targets_v{SchemaVersion}_{_profile.OrganizationSlug}";

    public PrintTargetSnapshot? Cached
    {
        get
        {
            // A memo hit skips storage entirely, so later writes to the storage key by anything
            // other than RefreshAsync are not seen here.
            var key = StorageKey;
            if (_memo is not null && _memoKey == key) return _memo;
            var json = _storage.GetString(key, null);
            if (string.IsNullOrWhiteSpace(json)) return null;
            try
            {
                // The assignment happens only on successful deserialization, so a corrupt entry is
                // re-read and fails again on every access until a refresh overwrites it.
                var parsed = JsonSerializer.Deserialize<PrintTargetSnapshot>(json, JsonOpts);
                _memoKey = key;
                return _memo = parsed;
            }
            catch
            {
                // Corrupt or old-shape cache — treat as absent; the next refresh rewrites it.
                return null;
            }
        }
    }

    public async Task<PrintTargetSnapshot?> RefreshAsync()
    {
        var printersResult = await _printers.GetAllAsync();
        // A failed printer fetch leaves both the memo and the stored cache untouched, so the last
        // good snapshot stays in use offline.
        if (!printersResult.IsSuccess || printersResult.Data is null)
        {
            _logger.LogWarning("Could not fetch printer configs: {Error}", printersResult.ErrorMessage);
            return null;
        }

        // Station assignments are optional garnish: a failure here shouldn't stop the printer
        // configs from being cached and seeded.
        var stationsResult = await _printers.GetStationAssignmentsAsync();
        // A failed or empty station fetch becomes an empty list, and it still overwrites any
        // previously cached assignments.
        var stations = stationsResult.IsSuccess && stationsResult.Data is not null
            ? stationsResult.Data
            : new List<StationAssignmentDto>();

        var snapshot = new PrintTargetSnapshot(printersResult.Data, stations, DateTime.UtcNow);
        _memo = snapshot;
        _memoKey = StorageKey;
        // The memo is set before the write, so Cached reflects the new snapshot even if persisting
        // it throws.
        _storage.SetString(StorageKey, JsonSerializer.Serialize(snapshot, JsonOpts));
        _logger.LogInformation("Cached {Printers} printer(s) and {Stations} station assignment(s)", snapshot.Printers.Count, snapshot.StationAssignments.Count);
        return snapshot;
    }

    /// <summary>
    /// This is a pure merge that returns a new settings record through `with`. Server-derived rows
    /// are rebuilt from the snapshot every time, so device edits to those rows, such as a host or
    /// port, are replaced on each seed.
    /// </summary>
    public AutonomousPrintSettings Seed(AutonomousPrintSettings current, PrintTargetSnapshot snapshot)
    {
        // Server LAN printers this client can drive directly: active, networked receipt printers
        // (raw ESC/POS). Office (PCL) rows are printable by the agent but not by this device — listing
        // them here would only create dead buttons.
        var serverTargets = snapshot.Printers
            .Where(p => p is not null
                        && p.IsActive
                        && p.Role == PrinterRole.Kitchen
                        && p.ConnectionType == Contracts.Printer.ConnectionType.TcpIp
                        && p.KitchenVendor != KitchenPrinterVendor.Office)
            .Where(p => !string.IsNullOrWhiteSpace(p.Host))
            .Select(p => new LocalPrinterTarget(
                Id: p.Id.ToString(),
                Name: p.Name,
                Kind: PrinterTransportKind.Tcp,
                ServerPrinterConfigId: p.Id,
                Host: p.Host,
                Port: p.Port ?? TcpPrinterTransport.DefaultPort,
                CodePage: p.CodePage,
                TextEncoding: p.TextEncoding,
                PaperWidthMm: p.PaperWidthMm))
            .ToList();

        // Device-local targets that aren't server rows are the per-device overrides Seed keeps.
        var localOnly = current.PrinterList
            .Where(p => !p.ServerPrinterConfigId.HasValue)
            .ToList();

        // Server targets come first, so they win the "first printer" fallback for the default.
        var merged = new List<LocalPrinterTarget>(serverTargets.Count + localOnly.Count);
        merged.AddRange(serverTargets);
        merged.AddRange(localOnly);

        // Station map: server assignments first, then the device's own entries layered on
        // top — where a device entry names the SAME station the assignment already gave us,
        // the device entry wins, so a kitchen tablet keeps a station pointed at its local
        // device-only printer even once the server assigns that station to a server row
        // (stations are the device's own layout, like printer IPs). An entry for a station
        // the server chose not to assign persists unchanged.
        var mergedStationMap = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (var a in snapshot.StationAssignments)
        {
            // An assignment with no printer config id is skipped. An assignment pointing at a row
            // filtered out above, such as inactive, Office or hostless, also drops out, because no
            // merged target carries that id.
            if (a.PrinterConfigId is not { } configId) continue;
            var target = merged.FirstOrDefault(p => p.ServerPrinterConfigId == configId);
            if (target is not null) mergedStationMap[a.StationName] = target.Id;
        }
        // Device entries overwrite server entries for the same key. Because the comparer ignores
        // case, "Grill" and "grill" count as one station.
        foreach (var kv in current.StationMap)
        {
            // The target must survive the merge above; a dangling id would print nowhere.
            if (merged.Any(p => p.Id == kv.Value)) mergedStationMap[kv.Key] = kv.Value;
        }

        // Default pick: the printer the owner already chose on this device wins while it still
        // resolves — they opened Settings and picked it — then the server's own default
        // receipt printer, then whatever comes first.
        var serverDefault = snapshot.Printers.FirstOrDefault(p => p is not null && p.IsDefault && p.Role == PrinterRole.Kitchen);
        // For example, if the device chose "abc" and that printer was removed, the default falls
        // to the server default if it survived filtering, otherwise to merged[0], otherwise to
        // null when merged is empty.
        var chosenDefault = current.DefaultPrinterId;
        var mergedDefault = !string.IsNullOrEmpty(chosenDefault) && merged.Any(p => p.Id == chosenDefault)
            ? chosenDefault
            : (serverDefault is not null && merged.Any(p => p.ServerPrinterConfigId == serverDefault.Id)
                ? serverDefault.Id.ToString()
                : merged.FirstOrDefault()?.Id);

        return current with
        {
            Printers = merged,
            StationToPrinterId = mergedStationMap,
            DefaultPrinterId = mergedDefault,
        };
    }
}
