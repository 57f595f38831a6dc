namespace DraneTro.Core.Formatting;

/// <summary>
/// The countries a number can live in: the two-letter <c>Code</c>, its name,
/// and its <c>Flag</c> emoji, as the country picker offers them.
///
/// Blank <c>Code</c> stays meaningful: country is optional and an unset
/// location means "not specified" rather than a guess at Poland.
/// </summary>
public static class Countries
{
    // The picker's order, with the unspecified entry last.
    public static readonly IReadOnlyList<CountryOption> All =
    [
        new(Code: "PL", Name: "Poland", Flag: "🇵🇱"),
        new(Code: "US", Name: "United States", Flag: "🇺🇸"),
        new(Code: "GB", Name: "United Kingdom", Flag: "🇬🇧"),
        new(Code: "IE", Name: "Ireland", Flag: "🇮🇪"),
        new(Code: "DE", Name: "Germany", Flag: "🇩🇪"),
        new(Code: "FR", Name: "France", Flag: "🇫🇷"),
        new(Code: "ES", Name: "Spain", Flag: "🇪🇸"),
        new(Code: "PT", Name: "Portugal", Flag: "🇵🇹"),
        new(Code: "IT", Name: "Italy", Flag: "🇮🇹"),
        new(Code: "NL", Name: "Netherlands", Flag: "🇳🇱"),
        new(Code: "BE", Name: "Belgium", Flag: "🇧🇪"),
        new(Code: "LU", Name: "Luxembourg", Flag: "🇱🇺"),
        new(Code: "AT", Name: "Austria", Flag: "🇦🇹"),
        new(Code: "CH", Name: "Switzerland", Flag: "🇨🇭"),
        new(Code: "CZ", Name: "Czechia", Flag: "🇨🇿"),
        new(Code: "SK", Name: "Slovakia", Flag: "🇸🇰"),
        new(Code: "HU", Name: "Hungary", Flag: "🇭🇺"),
        new(Code: "RO", Name: "Romania", Flag: "🇷🇴"),
        new(Code: "BG", Name: "Bulgaria", Flag: "🇧🇬"),
        new(Code: "UA", Name: "Ukraine", Flag: "🇺🇦"),
        new(Code: "LT", Name: "Lithuania", Flag: "🇱🇹"),
        new(Code: "LV", Name: "Latvia", Flag: "🇱🇻"),
        new(Code: "EE", Name: "Estonia", Flag: "🇪🇪"),
        new(Code: "FI", Name: "Finland", Flag: "🇫🇮"),
        new(Code: "SE", Name: "Sweden", Flag: "🇸🇪"),
        new(Code: "NO", Name: "Norway", Flag: "🇳🇴"),
        new(Code: "DK", Name: "Denmark", Flag: "🇩🇰"),
        new(Code: "GR", Name: "Greece", Flag: "🇬🇷"),
        new(Code: "CA", Name: "Canada", Flag: "🇨🇦"),
        new(Code: "AU", Name: "Australia", Flag: "🇦🇺"),
        new(Code: "", Name: "Not specified", Flag: "🌐"),
    ];

    /// <summary>
    /// The entry for <paramref name="code"/>, or null when the code is not one
    /// this list offers. A null code resolves to the unspecified entry.
    /// </summary>
    public static CountryOption Find(string? code) =>
        All.FirstOrDefault(c => string.Equals(
            c.Code, code ?? string.Empty, StringComparison.OrdinalIgnoreCase));

    /// <summary>
    /// Only Poland takes a NIP; the match ignores case, and null or blank gives false.
    /// </summary>
    public static bool SupportsNip(string? code) =>
        string.Equals(code, "PL", StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Fiscal handling is offered only for Poland; null or blank gives false.
    /// </summary>
    public static bool SupportsFiscal(string? code) =>
        string.Equals(code, "PL", StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Whether this location has to choose an alcohol permit's category; only
    /// Poland does.
    /// </summary>
    public static bool HasAlcoholPermitCategories(string? code) =>
        string.Equals(code, "PL", StringComparison.OrdinalIgnoreCase);

    // Each mask places the national number; MaskIncludesTrunk marks the masks
    // that also hold the trunk prefix.
    private sealed record PhoneFormat(string Mask, string DialCode, string Trunk = "", bool MaskIncludesTrunk = false);

    /// <summary>
    /// Lookup ignores case, so "pl" and "PL" both match. A country missing here gets no mask, dial
    /// code or trunk, and the phone helpers then leave its numbers as typed.
    /// </summary>
    private static readonly Dictionary<string, PhoneFormat> Formats = new(StringComparer.OrdinalIgnoreCase)
    {
        ["PL"] = new PhoneFormat(Mask: "### ### ###", DialCode: "+48"),
        ["US"] = new PhoneFormat(Mask: "(###) ###-####", DialCode: "+1"),
        ["CA"] = new PhoneFormat(Mask: "(###) ###-####", DialCode: "+1"),
        ["ES"] = new PhoneFormat(Mask: "### ### ###", DialCode: "+34"),
        ["PT"] = new PhoneFormat(Mask: "### ### ###", DialCode: "+351"),
        ["IT"] = new PhoneFormat(Mask: "### ### ####", DialCode: "+39"),
        ["LU"] = new PhoneFormat(Mask: "### ### ###", DialCode: "+352"),
        ["CZ"] = new PhoneFormat(Mask: "### ### ###", DialCode: "+420"),
        ["LV"] = new PhoneFormat(Mask: "#### ####", DialCode: "+371"),
        ["EE"] = new PhoneFormat(Mask: "#### ####", DialCode: "+372"),
        ["NO"] = new PhoneFormat(Mask: "## ## ## ##", DialCode: "+47"),
        ["DK"] = new PhoneFormat(Mask: "## ## ## ##", DialCode: "+45"),
        ["GR"] = new PhoneFormat(Mask: "### ### ####", DialCode: "+30"),
        ["GB"] = new PhoneFormat(Mask: "##### ######", DialCode: "+44", Trunk: "0", MaskIncludesTrunk: true),
        ["IE"] = new PhoneFormat(Mask: "### ### ####", DialCode: "+353", Trunk: "0", MaskIncludesTrunk: true),
        ["DE"] = new PhoneFormat(Mask: "#### #######", DialCode: "+49", Trunk: "0", MaskIncludesTrunk: true),
        ["FR"] = new PhoneFormat(Mask: "## ## ## ## ##", DialCode: "+33", Trunk: "0", MaskIncludesTrunk: true),
        ["NL"] = new PhoneFormat(Mask: "## #### ####", DialCode: "+31", Trunk: "0", MaskIncludesTrunk: true),
        ["BE"] = new PhoneFormat(Mask: "#### ## ## ##", DialCode: "+32", Trunk: "0", MaskIncludesTrunk: true),
        ["AT"] = new PhoneFormat(Mask: "#### ######", DialCode: "+43", Trunk: "0", MaskIncludesTrunk: true),
        ["CH"] = new PhoneFormat(Mask: "### ### ## ##", DialCode: "+41", Trunk: "0", MaskIncludesTrunk: true),
        ["RO"] = new PhoneFormat(Mask: "### ### ####", DialCode: "+40", Trunk: "0", MaskIncludesTrunk: true),
        ["BG"] = new PhoneFormat(Mask: "### ### ####", DialCode: "+359", Trunk: "0", MaskIncludesTrunk: true),
        ["UA"] = new PhoneFormat(Mask: "### ### ####", DialCode: "+380", Trunk: "0", MaskIncludesTrunk: true),
        ["FI"] = new PhoneFormat(Mask: "### ### ####", DialCode: "+358", Trunk: "0", MaskIncludesTrunk: true),
        ["SE"] = new PhoneFormat(Mask: "###-### ## ##", DialCode: "+46", Trunk: "0", MaskIncludesTrunk: true),
        ["AU"] = new PhoneFormat(Mask: "#### ### ###", DialCode: "+61", Trunk: "0", MaskIncludesTrunk: true),
        ["SK"] = new PhoneFormat(Mask: "### ### ###", DialCode: "+421", Trunk: "0"),
        ["HU"] = new PhoneFormat(Mask: "## ### ####", DialCode: "+36", Trunk: "06"),
        ["LT"] = new PhoneFormat(Mask: "#### ####", DialCode: "+370", Trunk: "8"),
    };

    /// <summary>
    /// A null or blank code never reaches the dictionary; it means no known format, the same as an
    /// unlisted code.
    /// </summary>
    private static PhoneFormat? FormatFor(string? countryCode)
    {
        if (string.IsNullOrEmpty(countryCode) || !Formats.TryGetValue(countryCode, out var format))
            return null;
        return format;
    }

    /// Mask for a country, or null when the format is unknown.
    public static string? GetPhoneMask(string? countryCode) => FormatFor(countryCode)?.Mask;

    /// Dial code for a country, or null when the format is unknown.
    public static string? GetDialCode(string? countryCode) => FormatFor(countryCode)?.DialCode;

    /// The country's trunk/long-distance prefix, or empty when the format has none.
    public static string GetTrunkPrefix(string? countryCode) => FormatFor(countryCode)?.Trunk ?? "";

    /// Subscriber digits after the national prefix, or null when the format is unknown.
    public static int? GetSubscriberLength(string? countryCode)
    {
        var format = FormatFor(countryCode);
        // Null when the format is unknown, so callers skip every dial-code or trunk rule.
        if (format is null) return null;

        // Counts the # slots, so a mask that also holds the trunk yields fewer subscriber digits:
        // GB "##### ######" has 11 slots, less trunk "0" gives 10.
        var maskDigits = format.Mask.Count(c => c == '#');
        if (format.MaskIncludesTrunk)
            return maskDigits - format.Trunk.Length;
        return maskDigits;
    }
}
