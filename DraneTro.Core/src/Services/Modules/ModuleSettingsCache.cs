using System.Text.Json;
using System.Text.Json.Serialization;
using DraneTro.Core.Services.Profile;
using DraneTro.Lib.Services;

namespace DraneTro.Core.Services.Modules;

/// <summary>
/// Persists the settings snapshot per organization so a cold start works offline.
/// Best-effort: storage failures are ignored and a corrupt snapshot is dropped on load.
/// </summary>
public sealed class ModuleSettingsCache : IModuleSettingsCache
{
    private IProfileService profile;
    private IStorageService storage;
    private const int SchemaVersion = 1;
    public ModuleSettingsCache(IProfileService profile, IStorageService storage)
    {
        this.profile = profile;
        this.storage = storage;
    }

    /// <summary>
    /// No organization means no key: Load returns null and Save does nothing. The schema version in
    /// the key makes snapshots of another version invisible.
    /// </summary>
    private string? Key => string.IsNullOrEmpty(profile.OrganizationSlug)
        ? null
        : $"po_settings_v{SchemaVersion}_{profile.OrganizationSlug}";

    public ModuleSettingsSnapshot? Load()
    {
        string? key = Key;
        if (key == null)
            return null;

        try
        {
            string? json = storage.GetString(key);
            if (string.IsNullOrEmpty(json))
                return null;

            ModuleSettingsSnapshot? snapshot = JsonSerializer.Deserialize<ModuleSettingsSnapshot>(json, JsonOpts);
            // A snapshot that parses but lacks Settings is deleted so later loads skip it; a parse
            // exception only returns null and leaves the entry stored.
            if (snapshot == null || snapshot.Settings == null)
            {
                storage.Remove(key);
                return null;
            }

            return snapshot;
        }
        catch
        {
            return null;
        }
    }

    public void Save(ModuleSettingsSnapshot snapshot)
    {
        string? key = Key;
        if (key == null)
            return;

        try
        {
            // The key is computed before serializing; if the organization changes meanwhile, the
            // snapshot still goes to the earlier one.
            storage.SetString(key, JsonSerializer.Serialize(snapshot, JsonOpts));
        }
        catch
        {
            // best-effort — a failed save just means no cold offline start for this org
        }
    }
    
    /// <summary>
    /// Web defaults give camelCase, case-insensitive names; enums are stored as names, so renaming
    /// a member breaks old snapshots.
    /// </summary>
    private static readonly JsonSerializerOptions JsonOpts = new(JsonSerializerDefaults.Web)
        {
            Converters = { new JsonStringEnumConverter() }
        };
}
