/*
 * Maps a country code to a fixed profile of currency, time zone and demo contact data, with Poland
 * as the default for any code it does not know. The profiles live in one private dictionary built
 * once when the class is first used. Profile is the single lookup: Currency and TimeZone go
 * through it, and Fallback reads the dictionary directly. DemoLanguageFor works separately,
 * matching on its own hard-coded codes, so a null or unknown country yields English there while
 * every other lookup yields the Polish profile. Each CountryProfile also builds a structured and a
 * one-line demo address on every access.
 */
using DraneTro.Contracts.Common;
using System.Collections.Generic;
using System.Linq;

namespace DraneTro.Contracts.Identity;

/// <summary>
/// Per-country onboarding defaults — currency, timezone, and demo address / phone data
/// used by Quickstart.
///
/// Extend by adding a new entry to <see cref="ByCountry"/> — no other changes required.
/// </summary>
public static class CountryDefaults
{
    /// <summary>
    /// Equal to the Currency of the PL entry in ByCountry but not read from it, so editing the
    /// table's PL currency leaves this constant at "PLN", and the two have to be changed together
    /// to agree. Currency(null) returns the table's value, not this constant.
    /// </summary>
    public const string FallbackCurrency = "PLN";
    /// <summary>
    /// Same arrangement as FallbackCurrency: it repeats the PL entry's TimeZone as a literal, while
    /// TimeZone(null) reads "Europe/Warsaw" from the table rather than from here.
    /// </summary>
    public const string FallbackTimeZone = "Europe/Warsaw";

    /// <summary>
    /// Looked up on every access rather than stored; since static field initializers run before any
    /// static member is used, ByCountry is already filled when this runs. The indexer throws
    /// KeyNotFoundException if no entry has code "PL" in any case, and because Profile falls back
    /// here for every null or unknown code, removing that entry makes all unmatched lookups throw.
    /// </summary>
    public static CountryProfile Fallback => ByCountry["PL"];

    /// <summary>
    /// Resolves a code with one case-insensitive dictionary probe and returns the PL profile when
    /// the code is null or absent. For example "de" and "DE" both give the Berlin profile, while
    /// "XX", "" and " de" (not trimmed) all give the Warsaw one. A caller cannot tell a real PL
    /// match from a fallback, since both return the same instance.
    /// </summary>
    public static CountryProfile Profile(string? countryCode) =>
        countryCode is not null && ByCountry.TryGetValue(countryCode, out var p)
            ? p
            : Fallback;

    /// <summary>
    /// Currency of the resolved profile, so unknown codes inherit the PL value: "ch" gives "CHF",
    /// "cz" gives "CZK", and "XX" or null give "PLN".
    /// </summary>
    public static string Currency(string? countryCode) => Profile(countryCode).Currency;
    /// <summary>
    /// Time zone string of the resolved profile, with the same fallback: "au" gives
    /// "Australia/Sydney" and null gives "Europe/Warsaw". The strings are returned as written in
    /// the table and are not checked against any time zone database here.
    /// </summary>
    public static string TimeZone(string? countryCode) => Profile(countryCode).TimeZone;

    /// <summary>
    /// The UI language a freshly onboarded tenant should open in, picked
    /// per-country: Poland gets Polish, the German-speaking countries (DE/AT/CH)
    /// get German, everyone else falls back to English.
    /// </summary>
    public static DemoLanguage DemoLanguageFor(string? countryCode) => countryCode?.ToUpperInvariant() switch
    {
        "PL" => DemoLanguage.Pl,
        "DE" or "AT" or "CH" => DemoLanguage.De,
        _ => DemoLanguage.En,
    };

    /// <summary>
    /// Positional record, so two profiles compare equal when all twelve components match, and its
    /// properties cannot be reassigned after construction. Code is both the dictionary key and the
    /// country passed to the address formatter. Postal codes are free text and may carry a region
    /// prefix, as "NY 10118" and "NSW 2000" do. Tld holds the domain suffix without a leading dot
    /// and may have two labels, such as "co.uk". DemoAddressParts and DemoAddress build new values
    /// on every read instead of caching them.
    /// </summary>
    public sealed record CountryProfile(
        string Code,
        string Currency,
        string TimeZone,
        string DemoStreet,
        string DemoHouseNumber,
        string DemoPostalCode,
        string DemoCity,
        string DemoPhone,
        string DemoPhoneAlt,
        string Tld,
        double DemoLat,
        double DemoLng)
    {
        /// <summary>Typed structured address.</summary>
        public OrganizationAddressDto DemoAddressParts => new(DemoStreet, DemoHouseNumber, DemoPostalCode, DemoCity, null);

        /// <summary>Single-line display string, built through the shared
        /// <see cref="OrganizationAddress.Format"/> formatter for the country.</summary>
        public string DemoAddress => OrganizationAddress.Format(Code, DemoAddressParts);
    }

    /// <summary>
    /// Built once, on first use of the class, by keying each profile on its Code with
    /// StringComparer.OrdinalIgnoreCase, so lookups ignore letter case and the order of entries in
    /// the array does not affect any lookup. ToDictionary throws on a duplicate key, including
    /// codes that differ only in case such as "pl" and "PL". Because this runs in the static
    /// initializer, that failure surfaces as a TypeInitializationException on use of
    /// CountryDefaults. A new entry reaches Profile, Currency and TimeZone at once, but
    /// DemoLanguageFor keeps its own code list and returns English for it unless the code is added
    /// there.
    /// </summary>
    static readonly Dictionary<string, CountryProfile> ByCountry = new[]
    {
        new CountryProfile("PL", "PLN", "Europe/Warsaw",
            DemoStreet: "ul. Marszałkowska", DemoHouseNumber: "10", DemoPostalCode: "00-001",
            DemoCity: "Warszawa",
            DemoPhone: "+48 22 123 45 67",
            DemoPhoneAlt: "+48 22 123 45 68",
            Tld: "pl",
            DemoLat: 52.219,  DemoLng: 21.017),

        new CountryProfile("US", "USD", "America/New_York",
            DemoStreet: "Fifth Avenue", DemoHouseNumber: "350", DemoPostalCode: "NY 10118",
            DemoCity: "New York",
            DemoPhone: "+1 212 555 0170",
            DemoPhoneAlt: "+1 212 555 0171",
            Tld: "com",
            DemoLat: 40.7484, DemoLng: -73.9857),

        new CountryProfile("GB", "GBP", "Europe/London",
            DemoStreet: "Great Portland Street", DemoHouseNumber: "12", DemoPostalCode: "W1W 8QJ",
            DemoCity: "London",
            DemoPhone: "+44 20 7946 0120",
            DemoPhoneAlt: "+44 20 7946 0121",
            Tld: "co.uk",
            DemoLat: 51.52, DemoLng: -0.143),

        new CountryProfile("IE", "EUR", "Europe/Dublin",
            DemoStreet: "Dame Street", DemoHouseNumber: "18", DemoPostalCode: "D02 XY45",
            DemoCity: "Dublin",
            DemoPhone: "+353 1 437 0120",
            DemoPhoneAlt: "+353 1 437 0121",
            Tld: "ie",
            DemoLat: 53.3441, DemoLng: -6.265),

        new CountryProfile("DE", "EUR", "Europe/Berlin",
            DemoStreet: "Friedrichstraße", DemoHouseNumber: "12", DemoPostalCode: "10117",
            DemoCity: "Berlin",
            DemoPhone: "+49 30 120 4567",
            DemoPhoneAlt: "+49 30 120 4568",
            Tld: "de",
            DemoLat: 52.516, DemoLng: 13.3889),

        new CountryProfile("FR", "EUR", "Europe/Paris",
            DemoStreet: "rue de Rivoli", DemoHouseNumber: "24", DemoPostalCode: "75004",
            DemoCity: "Paris",
            DemoPhone: "+33 1 70 12 45 67",
            DemoPhoneAlt: "+33 1 70 12 45 68",
            Tld: "fr",
            DemoLat: 48.8556, DemoLng: 2.359),

        new CountryProfile("ES", "EUR", "Europe/Madrid",
            DemoStreet: "Calle Gran Vía", DemoHouseNumber: "28", DemoPostalCode: "28013",
            DemoCity: "Madrid",
            DemoPhone: "+34 910 123 456",
            DemoPhoneAlt: "+34 910 123 457",
            Tld: "es",
            DemoLat: 40.4199, DemoLng: -3.7018),

        new CountryProfile("PT", "EUR", "Europe/Lisbon",
            DemoStreet: "Rua Augusta", DemoHouseNumber: "145", DemoPostalCode: "1100-053",
            DemoCity: "Lisboa",
            DemoPhone: "+351 210 123 456",
            DemoPhoneAlt: "+351 210 123 457",
            Tld: "pt",
            DemoLat: 38.7109, DemoLng: -9.1375),

        new CountryProfile("IT", "EUR", "Europe/Rome",
            DemoStreet: "Via del Corso", DemoHouseNumber: "42", DemoPostalCode: "00186",
            DemoCity: "Roma",
            DemoPhone: "+39 06 1234 5670",
            DemoPhoneAlt: "+39 06 1234 5671",
            Tld: "it",
            DemoLat: 41.9063, DemoLng: 12.4787),

        new CountryProfile("NL", "EUR", "Europe/Amsterdam",
            DemoStreet: "Damrak", DemoHouseNumber: "34", DemoPostalCode: "1012 LP",
            DemoCity: "Amsterdam",
            DemoPhone: "+31 20 123 4567",
            DemoPhoneAlt: "+31 20 123 4568",
            Tld: "nl",
            DemoLat: 52.3745, DemoLng: 4.896),

        new CountryProfile("BE", "EUR", "Europe/Brussels",
            DemoStreet: "Rue du Marché aux Herbes", DemoHouseNumber: "22", DemoPostalCode: "1000",
            DemoCity: "Bruxelles",
            DemoPhone: "+32 2 123 45 67",
            DemoPhoneAlt: "+32 2 123 45 68",
            Tld: "be",
            DemoLat: 50.8473, DemoLng: 4.354),

        new CountryProfile("LU", "EUR", "Europe/Luxembourg",
            DemoStreet: "rue du Curé", DemoHouseNumber: "12", DemoPostalCode: "1368",
            DemoCity: "Luxembourg",
            DemoPhone: "+352 27 12 34 56",
            DemoPhoneAlt: "+352 27 12 34 57",
            Tld: "lu",
            DemoLat: 49.6113, DemoLng: 6.13),

        new CountryProfile("AT", "EUR", "Europe/Vienna",
            DemoStreet: "Kärntner Straße", DemoHouseNumber: "14", DemoPostalCode: "1010",
            DemoCity: "Wien",
            DemoPhone: "+43 1 234 5670",
            DemoPhoneAlt: "+43 1 234 5671",
            Tld: "at",
            DemoLat: 48.2058, DemoLng: 16.3712),

        new CountryProfile("CH", "CHF", "Europe/Zurich",
            DemoStreet: "Bahnhofstrasse", DemoHouseNumber: "26", DemoPostalCode: "8001",
            DemoCity: "Zürich",
            DemoPhone: "+41 44 123 45 67",
            DemoPhoneAlt: "+41 44 123 45 68",
            Tld: "ch",
            DemoLat: 47.3712, DemoLng: 8.539),

        new CountryProfile("CZ", "CZK", "Europe/Prague",
            DemoStreet: "Václavské náměstí", DemoHouseNumber: "18", DemoPostalCode: "110 00",
            DemoCity: "Praha",
            DemoPhone: "+420 210 123 456",
            DemoPhoneAlt: "+420 210 123 457",
            Tld: "cz",
            DemoLat: 50.082, DemoLng: 14.426),

        new CountryProfile("SK", "EUR", "Europe/Bratislava",
            DemoStreet: "Obchodná", DemoHouseNumber: "21", DemoPostalCode: "811 06",
            DemoCity: "Bratislava",
            DemoPhone: "+421 2 3210 1234",
            DemoPhoneAlt: "+421 2 3210 1235",
            Tld: "sk",
            DemoLat: 48.146, DemoLng: 17.108),

        new CountryProfile("HU", "HUF", "Europe/Budapest",
            DemoStreet: "Váci utca", DemoHouseNumber: "19", DemoPostalCode: "1052",
            DemoCity: "Budapest",
            DemoPhone: "+36 1 210 1234",
            DemoPhoneAlt: "+36 1 210 1235",
            Tld: "hu",
            DemoLat: 47.4935, DemoLng: 19.0525),

        new CountryProfile("RO", "RON", "Europe/Bucharest",
            DemoStreet: "Calea Victoriei", DemoHouseNumber: "48", DemoPostalCode: "010083",
            DemoCity: "București",
            DemoPhone: "+40 21 210 1234",
            DemoPhoneAlt: "+40 21 210 1235",
            Tld: "ro",
            DemoLat: 44.437, DemoLng: 26.097),

        new CountryProfile("BG", "BGN", "Europe/Sofia",
            DemoStreet: "bul. Vitosha", DemoHouseNumber: "24", DemoPostalCode: "1000",
            DemoCity: "Sofia",
            DemoPhone: "+359 2 210 1234",
            DemoPhoneAlt: "+359 2 210 1235",
            Tld: "bg",
            DemoLat: 42.692, DemoLng: 23.3195),

        new CountryProfile("UA", "UAH", "Europe/Kyiv",
            DemoStreet: "vul. Khreshchatyk", DemoHouseNumber: "22", DemoPostalCode: "01001",
            DemoCity: "Kyiv",
            DemoPhone: "+380 44 210 1234",
            DemoPhoneAlt: "+380 44 210 1235",
            Tld: "ua",
            DemoLat: 50.448, DemoLng: 30.5225),

        new CountryProfile("LT", "EUR", "Europe/Vilnius",
            DemoStreet: "Gedimino pr.", DemoHouseNumber: "9", DemoPostalCode: "01103",
            DemoCity: "Vilnius",
            DemoPhone: "+370 5 210 1234",
            DemoPhoneAlt: "+370 5 210 1235",
            Tld: "lt",
            DemoLat: 54.687, DemoLng: 25.279),

        new CountryProfile("LV", "EUR", "Europe/Riga",
            DemoStreet: "Brīvības iela", DemoHouseNumber: "33", DemoPostalCode: "LV-1010",
            DemoCity: "Rīga",
            DemoPhone: "+371 6 721 0123",
            DemoPhoneAlt: "+371 6 721 0124",
            Tld: "lv",
            DemoLat: 56.954, DemoLng: 24.116),

        new CountryProfile("EE", "EUR", "Europe/Tallinn",
            DemoStreet: "Viru tänav", DemoHouseNumber: "12", DemoPostalCode: "10140",
            DemoCity: "Tallinn",
            DemoPhone: "+372 621 0123",
            DemoPhoneAlt: "+372 621 0124",
            Tld: "ee",
            DemoLat: 59.4365, DemoLng: 24.749),

        new CountryProfile("FI", "EUR", "Europe/Helsinki",
            DemoStreet: "Aleksanterinkatu", DemoHouseNumber: "17", DemoPostalCode: "00100",
            DemoCity: "Helsinki",
            DemoPhone: "+358 9 2310 1234",
            DemoPhoneAlt: "+358 9 2310 1235",
            Tld: "fi",
            DemoLat: 60.169, DemoLng: 24.945),

        new CountryProfile("SE", "SEK", "Europe/Stockholm",
            DemoStreet: "Drottninggatan", DemoHouseNumber: "44", DemoPostalCode: "111 21",
            DemoCity: "Stockholm",
            DemoPhone: "+46 8 121 234 56",
            DemoPhoneAlt: "+46 8 121 234 57",
            Tld: "se",
            DemoLat: 59.333, DemoLng: 18.064),

        new CountryProfile("NO", "NOK", "Europe/Oslo",
            DemoStreet: "Karl Johans gate", DemoHouseNumber: "21", DemoPostalCode: "0159",
            DemoCity: "Oslo",
            DemoPhone: "+47 21 23 45 67",
            DemoPhoneAlt: "+47 21 23 45 68",
            Tld: "no",
            DemoLat: 59.913, DemoLng: 10.74),

        new CountryProfile("DK", "DKK", "Europe/Copenhagen",
            DemoStreet: "Vesterbrogade", DemoHouseNumber: "12", DemoPostalCode: "1620",
            DemoCity: "København",
            DemoPhone: "+45 32 12 34 56",
            DemoPhoneAlt: "+45 32 12 34 57",
            Tld: "dk",
            DemoLat: 55.6735, DemoLng: 12.564),

        new CountryProfile("GR", "EUR", "Europe/Athens",
            DemoStreet: "Ermou", DemoHouseNumber: "28", DemoPostalCode: "105 63",
            DemoCity: "Athina",
            DemoPhone: "+30 21 0123 4567",
            DemoPhoneAlt: "+30 21 0123 4568",
            Tld: "gr",
            DemoLat: 37.976, DemoLng: 23.73),

        new CountryProfile("CA", "CAD", "America/Toronto",
            DemoStreet: "Yonge Street", DemoHouseNumber: "250", DemoPostalCode: "ON M5B 2L7",
            DemoCity: "Toronto",
            DemoPhone: "+1 416 555 0170",
            DemoPhoneAlt: "+1 416 555 0171",
            Tld: "ca",
            DemoLat: 43.6544, DemoLng: -79.3807),

        new CountryProfile("AU", "AUD", "Australia/Sydney",
            DemoStreet: "George Street", DemoHouseNumber: "88", DemoPostalCode: "NSW 2000",
            DemoCity: "Sydney",
            DemoPhone: "+61 2 8123 4567",
            DemoPhoneAlt: "+61 2 8123 4568",
            Tld: "com.au",
            DemoLat: -33.859, DemoLng: 151.2085),
    }.ToDictionary(p => p.Code, StringComparer.OrdinalIgnoreCase);
}
