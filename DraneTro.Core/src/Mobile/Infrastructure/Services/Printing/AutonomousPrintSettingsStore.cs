using System.Text.Json;
using System.Text.Json.Serialization;
using DraneTro.Lib.Services;

namespace DraneTro.Mobile.Infrastructure.Services.Printing;

/// <summary>Persists <see cref="AutonomousPrintSettings"/> on the device.</summary>
public sealed class AutonomousPrintSettingsStore : IAutonomousPrintSettingsStore {
    private readonly IStorageService _storage;

    public AutonomousPrintSettingsStore(IStorageService storage) => _storage = storage;

    /// <summary>The device storage key. The schema version is part of the key,
    /// so a change of shape bumps it and the old key stops being read.</summary>
    private static string StorageKey => $"po_print_autonomous_v{SchemaVersion}";

    private const int SchemaVersion = 1;

    // The first read is memoised: a settings change writes through Save, which
    // keeps the memo current.
    private AutonomousPrintSettings? _memo;

    public AutonomousPrintSettings Load() {
        // Load and Save share this memo, so reads after a Save never touch storage again for the
        // life of this instance.
        if (_memo is not null) return _memo;

        var raw = _storage.GetString(StorageKey);
        // Missing or blank storage is memoised as off too, so a later write by another path is not
        // seen until Save.
        if (string.IsNullOrWhiteSpace(raw)) return _memo = AutonomousPrintSettings.Off;

        try {
            // A blob that parses as JSON null also reads back as off.
            return _memo = JsonSerializer.Deserialize<AutonomousPrintSettings>(raw, JsonOpts)
                           ?? AutonomousPrintSettings.Off;
        } catch {
            // A corrupt blob is not a reason to refuse to start - off is the
            // state a fresh install is in anyway.
            return _memo = AutonomousPrintSettings.Off;
        }
    }

    public void Save(AutonomousPrintSettings settings) {
        _memo = settings;
        _storage.SetString(StorageKey, JsonSerializer.Serialize(settings, JsonOpts));
    }

    /// <summary>
    /// Web defaults give camelCase, case-insensitive names; enums are stored as names, so renaming
    /// an enum member makes old blobs fail to parse and fall back to off.
    /// </summary>
    private static readonly JsonSerializerOptions JsonOpts = new(JsonSerializerDefaults.Web) {
        Converters = { new JsonStringEnumConverter() },
    };
}
