using System.Text.RegularExpressions;

namespace DraneTro.Contracts.Common;

/// <summary>
/// Format rules for the VAT number of an EU counterparty, shared by the server
/// validator and the web UI. Scope: the 27 Member States of the EU plus Northern
/// Ireland (<c>XI</c>).
///
/// This is a format check only; where no useful structural rule exists, the
/// length check alone stands.
/// </summary>
public static class EuVatRules
{
    /// <summary>
    /// VAT prefix → format of the number without its prefix. Greece's ISO 3166 code
    /// is <c>GR</c>, but its VAT prefix is <c>EL</c>, so it is listed under <c>EL</c>.
    /// </summary>
    private static readonly Dictionary<string, Regex> Formats = new(StringComparer.Ordinal)
    {
        ["AT"] = Pattern("U[0-9]{8}"),
        ["BE"] = Pattern("[01][0-9]{9}"),
        ["BG"] = Pattern("[0-9]{9,10}"),
        ["CY"] = Pattern("[0-9]{8}[A-Z]"),
        ["CZ"] = Pattern("[0-9]{8,10}"),
        ["DE"] = Pattern("[0-9]{9}"),
        ["DK"] = Pattern("[0-9]{8}"),
        ["EE"] = Pattern("[0-9]{9}"),
        ["EL"] = Pattern("[0-9]{9}"),
        ["ES"] = Pattern("[A-Z0-9][0-9]{7}[A-Z0-9]"),
        ["FI"] = Pattern("[0-9]{8}"),
        ["FR"] = Pattern("[A-HJ-NP-Z0-9]{2}[0-9]{9}"),
        ["HR"] = Pattern("[0-9]{11}"),
        ["HU"] = Pattern("[0-9]{8}"),
        ["IE"] = Pattern("[0-9]{7}[A-W][A-IW]?|[0-9][A-Z+*][0-9]{5}[A-W]"),
        ["IT"] = Pattern("[0-9]{11}"),
        ["LT"] = Pattern("[0-9]{9}|[0-9]{12}"),
        ["LU"] = Pattern("[0-9]{8}"),
        ["LV"] = Pattern("[0-9]{11}"),
        ["MT"] = Pattern("[0-9]{8}"),
        ["NL"] = Pattern("[0-9]{9}B[0-9]{2}"),
        ["PL"] = Pattern("[0-9]{10}"),
        ["PT"] = Pattern("[0-9]{9}"),
        ["RO"] = Pattern("[1-9][0-9]{1,9}"),
        ["SE"] = Pattern("[0-9]{10}01"),
        ["SI"] = Pattern("[0-9]{8}"),
        ["SK"] = Pattern("[0-9]{10}"),
        ["XI"] = Pattern("[0-9]{9}|[0-9]{12}|GD[0-4][0-9]{2}|HA[5-9][0-9]{2}"),
    };

    /// <summary>Every country a value can be checked against, for the UI's picker.</summary>
    public static IReadOnlyCollection<string> Countries => Formats.Keys;

    /// <summary>
    /// The country prefix a stored <paramref name="country"/> uses on its
    /// VAT numbers. Greece is stored as <c>GR</c>, its ISO 3166 code, but its VAT
    /// prefix is <c>EL</c>. Every other country uses the code as it stands.
    /// </summary>
    public static string VatCountry(string country)
    {
        // The code is trimmed and upper-cased, so " gr " and "GR" both map to the "EL" key.
        var code = country.Trim().ToUpperInvariant();
        return code == "GR" ? "EL" : code;
    }

    /// <summary>Whether <paramref name="country"/> takes part in the EU VAT system at all.</summary>
    public static bool IsEuCountry(string country)
    {
        // Blank input is checked first, because VatCountry would throw on a null country.
        return !string.IsNullOrWhiteSpace(country) && Formats.ContainsKey(VatCountry(country));
    }

    /// <summary>
    /// Upper-cases the number, keeps only letters, digits, <c>*</c> and <c>+</c>, drops a
    /// typed-in country prefix when the number does not match with it, and returns it
    /// only when it matches the country's format. Blank, malformed or an unknown
    /// country yields <c>null</c>.
    /// </summary>
    public static string? Normalize(string? taxId, string country)
    {
        if (string.IsNullOrWhiteSpace(taxId))
        {
            return null;
        }

        var prefix = VatCountry(country);
        if (!Formats.TryGetValue(prefix, out var pattern))
        {
            return null;
        }

        // Upper-casing comes before filtering, so a lower-case "de123456789" keeps its letters.
        // Spaces, dots and dashes are dropped.
        var value = new string(taxId.ToUpperInvariant().Where(ch => char.IsAsciiLetterOrDigit(ch) || ch is '*' or '+').ToArray());

        // The prefix is stripped only when the whole value fails without it. A Romanian number
        // such as "RO12" is therefore tried as-is first, then as "12". A value that matches either
        // way is never stripped.
        if (value.StartsWith(prefix, StringComparison.Ordinal) && !pattern.IsMatch(value))
        {
            value = value[prefix.Length..];
        }

        // An all-punctuation input reaches this line as an empty string, and no pattern accepts an
        // empty string.
        return pattern.IsMatch(value) ? value : null;
    }

    /// <summary>Whether <paramref name="taxId"/> is a well-formed VAT number of <paramref name="country"/>.</summary>
    public static bool IsValid(string? taxId, string country) => Normalize(taxId, country) is not null;

    /// <summary>
    /// The anchors wrap the body in a group, so every alternative must match the whole value.
    /// Without the group, "^" would bind only to the first alternative of "A|B".
    /// </summary>
    private static Regex Pattern(string body) =>
        new("^(?:" + body + ")$", RegexOptions.Compiled | RegexOptions.CultureInvariant);
}
