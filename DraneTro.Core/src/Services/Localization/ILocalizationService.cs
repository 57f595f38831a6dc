using System.Globalization;

namespace DraneTro.Core.Services.Localization;

public interface ILocalizationService
{
    string CurrentLanguage { get; }

    /// <summary>Culture to use when formatting/parsing values in the current language.</summary>
    CultureInfo Culture => CultureInfo.GetCultureInfo(CurrentLanguage == "ua" ? "uk" : CurrentLanguage);

    string this[string key] { get; }
    string Format(string key, params object[] args);

    void SetLanguage(string language);

    /// <summary>Adds entries to a language's table (overriding existing keys).</summary>
    void AddSupplement(string language, IReadOnlyDictionary<string, string> entries);

    /// <summary>
    /// Raised only when SetLanguage actually switches to a different, known language.
    /// </summary>
    event Action? LanguageChanged;
    IReadOnlyList<LanguageInfo> AvailableLanguages { get; }
}

public record LanguageInfo(string Code, string Name, string NativeName, string Flag);
