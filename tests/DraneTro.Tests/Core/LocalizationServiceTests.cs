/*
 * Checks LocalizationService lookups, fallback and supplements against the JSON tables embedded in
 * the DraneTro.Core assembly, and checks that every language's table and mobile overlay have
 * exactly the English keys.
 */
using System.Text.Json;
using DraneTro.Core.Services.Localization;
using DraneTro.Mobile.Infrastructure.Localization;

namespace DraneTro.Tests.Core;

/// <summary>The app's strings from the tables shipped inside DraneTro.Core: its own and the mobile overlay.</summary>
public class LocalizationServiceTests
{
    [Fact]
    public void A_key_reads_its_text_in_the_current_language_else_in_english_and_an_unknown_key_reads_as_itself()
    {
        var strings = new LocalizationService();
        MobileStringSupplement.Apply(strings);
        strings.AddSupplement("en", new Dictionary<string, string> { ["only.english"] = "Only in English" });
        strings.SetLanguage("pl");

        Assert.Equal("Zaloguj się", strings["nav.login"]);
        // Format fills the placeholders of the Polish text in order.
        Assert.Equal("Błędny PIN. Pozostało prób: 3.", strings.Format("mobile.pin.offline.wrong", 3));
        Assert.Equal("Krok 2 z 3", strings.Format("orders.modifier.step", 2, 3));
        // A key missing in Polish is found in English, and a key missing everywhere comes back
        // unchanged.
        Assert.Equal("Only in English", strings["only.english"]);
        Assert.Equal("no.such.key", strings["no.such.key"]);
    }

    [Fact]
    public void A_supplement_overrides_the_table_for_its_language_only()
    {
        var strings = new LocalizationService();
        strings.SetLanguage("de");
        // The supplement is added after SetLanguage and still takes effect for German.
        strings.AddSupplement("de", new Dictionary<string, string> { ["nav.login"] = "Einloggen" });

        var german = strings["nav.login"];
        strings.SetLanguage("it");

        // Italian reads the shipped table, untouched by the German supplement.
        Assert.Equal(("Einloggen", "Accedi"), (german, strings["nav.login"]));
    }

    [Fact]
    public void Each_language_ships_its_table_and_mobile_overlay_with_exactly_the_english_keys()
    {
        var assembly = typeof(LocalizationService).Assembly;
        var names = assembly.GetManifestResourceNames();
        string[] Keys(string resource)
        {
            // Single fails the test if no resource, or more than one, ends with the given name.
            using var stream = assembly.GetManifestResourceStream(names.Single(n => n.EndsWith(resource)))!;
            // The keys are sorted so the comparison ignores their order in the file.
            return [.. JsonSerializer.Deserialize<Dictionary<string, string>>(stream)!.Keys.Order()];
        }

        foreach (var code in new[] { "pl", "de", "ru", "it", "ua" })
        {
            Assert.Equal(Keys("DraneTro.Core.Locales.en.json"), Keys($"DraneTro.Core.Locales.{code}.json"));
            Assert.Equal(Keys("mobile.en.json"), Keys($"mobile.{code}.json"));
        }
    }
}
