/*
 * Resolves UI strings by key for the current language, falling back to English and then to the key
 * itself. Per-language tables are loaded lazily from manifest resources into one shared dictionary
 * keyed by language code. The constructor loads English and the language derived from the OS
 * culture. SetLanguage switches only to listed codes, loading the table before raising
 * LanguageChanged. AddSupplement loads the target table first, so supplement entries sit on top of
 * the file's entries and are not wiped by a later load.
 */
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace DraneTro.Core.Services.Localization;

/// <summary>
/// Loads translations from embedded JSON resources. Each language has one flat
/// dictionary; English is always loaded, so a key missing from another
/// language's file simply falls back to English.
/// </summary>
public class LocalizationService : ILocalizationService
{
    /// <summary>
    /// The resource name is this prefix plus the code plus ".json", e.g. "pl" gives
    /// "DraneTro.Core.Locales.pl.json".
    /// </summary>
    private const string ResourcePrefix = "DraneTro.Core.Locales.";
    private static readonly Assembly Asm = typeof(LocalizationService).Assembly;

    private string _currentLanguage;
    private readonly Dictionary<string, Dictionary<string, string>> _translations =
        new();

    public IReadOnlyList<LanguageInfo> AvailableLanguages { get; } = new List<LanguageInfo>
    {
        new("en", "English",   "English",    "🇬🇧"),
        new("pl", "Polish",    "Polski",     "🇵🇱"),
        new("de", "German",    "Deutsch",    "🇩🇪"),
        new("ru", "Russian",   "Русский",    "🇷🇺"),
        new("it", "Italian",   "Italiano",   "🇮🇹"),
        new("ua", "Ukrainian", "Українська", "🇺🇦"),
    };

    public LocalizationService()
    {
        _currentLanguage = ResolveInitialLanguage();
        EnsureLoaded("en");
        EnsureLoaded(_currentLanguage);
    }

    public string CurrentLanguage => _currentLanguage;

    public event Action? LanguageChanged;

    public string this[string key]
    {
        get
        {
            if (_translations.TryGetValue(_currentLanguage, out var dict) &&
                dict.TryGetValue(key, out var value))
                return value;

            // Fall back to English for any key not yet translated.
            if (_translations.TryGetValue("en", out var en) && en.TryGetValue(key, out var fallback))
                return fallback;

            // When neither table has the key, the key itself comes back, and Format then uses it
            // as the format string.
            return key;
        }
    }

    public string Format(string key, params object[] args) =>
        string.Format(this[key], args);

    /// <summary>
    /// Layers extra entries over a language's translations. Entries override
    /// anything already there.
    /// </summary>
    public void AddSupplement(
        string language,
        IReadOnlyDictionary<string, string> entries)
    {
        EnsureLoaded(language);
        // Indexing cannot miss here, because EnsureLoaded stores a table for every code it is
        // given, even with no resource; codes outside AvailableLanguages are accepted too.
        var dict = _translations[language];
        foreach (var (key, value) in entries)
            dict[key] = value;
    }

    public void SetLanguage(string language)
    {
        if (_currentLanguage == language) return;
        // Unlisted codes are ignored silently and raise no event.
        if (AvailableLanguages.All(l => l.Code != language)) return;

        _currentLanguage = language;
        EnsureLoaded(language);
        LanguageChanged?.Invoke();
    }

    private string ResolveInitialLanguage()
    {
        var two = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.ToLowerInvariant();
        if (two == "uk") two = "ua"; // OS culture for Ukrainian is "uk", ours is "ua".

        // Any OS language without an entry, such as French, starts in English.
        return AvailableLanguages.Any(l => l.Code == two) ? two : "en";
    }

    private void EnsureLoaded(string language)
    {
        if (_translations.ContainsKey(language)) return;

        using var stream = Asm.GetManifestResourceStream(ResourcePrefix + language + ".json");
        if (stream == null)
        {
            // The empty table is cached so the resource is not searched again, and every lookup
            // falls through to English.
            _translations[language] = new Dictionary<string, string>();
            return;
        }

        using var reader = new StreamReader(stream);
        var json = reader.ReadToEnd();
        // A JSON body of null yields an empty table, while malformed JSON throws from Deserialize.
        _translations[language] =
            JsonSerializer.Deserialize<Dictionary<string, string>>(json)
            ?? new Dictionary<string, string>();
    }
}
