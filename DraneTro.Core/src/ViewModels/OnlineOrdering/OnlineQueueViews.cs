using System.Text.Json;

namespace DraneTro.Core.ViewModels.OnlineOrdering;

/// <summary>
/// View mode per tab di kanban running order — helper statis pure-code (tanpa state) untuk
/// serialize/deserialize Dictionary&lt;OnlineQueueTab, OnlineQueueView&gt; via System.Text.Json.
/// </summary>
public static class OnlineQueueViews
{
    /// <summary>JSON map tab → view-mode-nya. Blank / corrupt / unknown values fall back to
    /// the empty result — bisa di-restore dengan aman dari persisted value.</summary>
    public static Dictionary<OnlineQueueTab, OnlineQueueView> Parse(string? json)
    {
        Dictionary<OnlineQueueTab, OnlineQueueView> result = new();
        if (string.IsNullOrWhiteSpace(json)) return result;
        try
        {
            // A JSON null literal deserializes to null and yields an empty map.
            Dictionary<string, string> raw = JsonSerializer.Deserialize<Dictionary<string, string>>(json) ?? new();
            foreach ((string key, string value) in raw)
            {
                // Pairs whose key or value does not parse as the enums are skipped one by one
                // instead of failing the whole map.
                if (Enum.TryParse<OnlineQueueTab>(key, out OnlineQueueTab tab) &&
                    Enum.TryParse<OnlineQueueView>(value, out OnlineQueueView view))
                {
                    // Indexer assignment means a later duplicate tab overwrites an earlier one.
                    result[tab] = view;
                }
            }
        }
        catch (JsonException)
        {
            // Ignore corrupt persisted value — never blocks a render.
        }
        // Only JsonException is caught; any other exception still propagates.
        return result;
    }

    /// <summary>Inverse of <see cref="Parse"/> — omit the Done tab, keys ordered by tab.</summary>
    public static string Serialize(IReadOnlyDictionary<OnlineQueueTab, OnlineQueueView> views) =>
        JsonSerializer.Serialize(views.Where(v => v.Key != OnlineQueueTab.Done)
            .OrderBy(v => v.Key)
            .ToDictionary(v => v.Key.ToString(), v => v.Value.ToString()));
}
