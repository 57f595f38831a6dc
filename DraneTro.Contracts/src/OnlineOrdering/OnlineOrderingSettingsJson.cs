using System.Text.Json;
using System.Text.Json.Serialization;

namespace DraneTro.Contracts.OnlineOrdering;

public static class OnlineOrderingSettingsJson
{
    // Web defaults: camelCase names and case-insensitive reads; enums travel as their names.
    private static readonly JsonSerializerOptions Options = new(JsonSerializerDefaults.Web)
    {
        Converters = { new JsonStringEnumConverter() },
    };

    public static string Serialize(OnlineOrderingSettingsDto settings) =>
        JsonSerializer.Serialize(settings, Options);

    /// <summary>
    /// Null lists and SMS settings are replaced so that callers can enumerate them without checks.
    /// </summary>
    public static OnlineOrderingSettingsDto? TryParse(string? json)
    {
        // Blank input yields null rather than throwing; ParseOrDefault then falls back to the
        // defaults.
        if (string.IsNullOrWhiteSpace(json)) return null;
        try
        {
            // A stored row can omit the lists and the SMS settings.
            return JsonSerializer.Deserialize<OnlineOrderingSettingsDto>(json, Options) is { } s
                ? s with
                {
                    PickupPayments = s.PickupPayments ?? [],
                    DeliveryPayments = s.DeliveryPayments ?? [],
                    Zones = s.Zones ?? [],
                    AllowedEmbedDomains = s.AllowedEmbedDomains ?? [],
                    Sms = s.Sms ?? new OnlineSmsSettingsDto(),
                }
                : null;
        }
        catch (JsonException) { return null; }
    }

    /// <summary>
    /// Both unreadable and missing JSON end up as the default settings, never null.
    /// </summary>
    public static OnlineOrderingSettingsDto ParseOrDefault(string? json) => TryParse(json) ?? OnlineOrderingSettingsDto.Default();

    /// <summary>Writes a pause with its end as a UTC instant; anything that is no pause is written
    /// as a zero-minute value.</summary>
    public static string SerializeBusy(OnlineBusyDto? busy) =>
        JsonSerializer.Serialize(
            busy is { Minutes: > 0 } b
                ? b with { Until = b.Until is { } until ? DateTime.SpecifyKind(until, DateTimeKind.Utc) : null }
                : new OnlineBusyDto(0, null),
            Options);

    public static OnlineBusyDto? TryParseBusy(string? json)
    {
        // Returns null for blank, unreadable or zero-minute input, so null means no active pause.
        if (string.IsNullOrWhiteSpace(json)) return null;
        try
        {
            // A zero or negative length reads as no pause, so callers never see a pause that has
            // already been cleared.
            return JsonSerializer.Deserialize<OnlineBusyDto>(json, Options) is { } b && b.Minutes > 0 ? b : null;
        }
        catch (JsonException) { return null; }
    }

    /// <summary>Whether a stored busy value is usable: empty, or readable and, when it holds a
    /// pause, a valid one.</summary>
    public static bool IsStorableBusy(string? json)
    {
        if (string.IsNullOrWhiteSpace(json)) return true;
        if (!IsReadable(json)) return false;
        // A pause with no length is no pause at all.
        return TryParseBusy(json) is not { } b || OnlineOrderingRules.IsValidBusy(b);
    }

    private static bool IsReadable(string json)
    {
        // Unlike TryParseBusy, this accepts a zero-minute value, so a cleared pause still counts
        // as readable.
        try { return JsonSerializer.Deserialize<OnlineBusyDto>(json, Options) is not null; }
        catch (JsonException) { return false; }
    }
}
