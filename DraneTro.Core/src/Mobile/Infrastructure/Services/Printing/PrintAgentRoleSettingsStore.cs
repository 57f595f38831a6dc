/*
 * Reads and writes the print-agent role settings as one JSON string under a single storage key,
 * using web serializer defaults (camelCase names, case-insensitive reading).
 */
using System.Text.Json;
using DraneTro.Lib.Services;

namespace DraneTro.Mobile.Infrastructure.Services.Printing;

/// <summary>Persists <see cref="PrintAgentRoleSettings"/> as one JSON blob on the device.</summary>
public sealed class PrintAgentRoleSettingsStore : IPrintAgentRoleSettingsStore
{
    private const string StorageKey = "po_print_agent_role_v1";

    private static readonly JsonSerializerOptions JsonOpts = new(JsonSerializerDefaults.Web);

    private readonly IStorageService _storage;

    public PrintAgentRoleSettingsStore(IStorageService storage) => _storage = storage;

    public PrintAgentRoleSettings Load()
    {
        var raw = _storage.GetString(StorageKey);
        // Missing, blank or unreadable data all give the default settings: switched off and not
        // enrolled.
        if (string.IsNullOrWhiteSpace(raw)) return new PrintAgentRoleSettings();
        try
        {
            // A stored JSON null deserializes to null and also falls back to the defaults.
            return JsonSerializer.Deserialize<PrintAgentRoleSettings>(raw, JsonOpts) ?? new PrintAgentRoleSettings();
        }
        catch (JsonException)
        {
            return new PrintAgentRoleSettings();
        }
    }

    /// <summary>
    /// Save replaces the whole blob, so callers load, change and then save the full record.
    /// </summary>
    public void Save(PrintAgentRoleSettings settings) =>
        _storage.SetString(StorageKey, JsonSerializer.Serialize(settings, JsonOpts));
}
