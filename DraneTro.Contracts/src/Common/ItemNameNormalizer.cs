using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace DraneTro.Contracts.Common;

/// <summary>
/// Canonical form of menu item names, so every place that compares two names
/// agrees on what "the same name" means.
///
/// Lower-cased, diacritics stripped, non-alphanumeric collapsed to single spaces:
/// "Łosoś  w  sosie  grzybowym" → "losos w sosie grzybowym". Diacritic removal
/// is what lets "losos" (typed on a keyboard without Polish letters) match the
/// accented form.
/// </summary>
public static partial class ItemNameNormalizer
{
    public static string Normalize(string? text)
    {
        if (string.IsNullOrWhiteSpace(text))
        {
            // Blank input gives an empty string, not null, so callers can compare results
            // directly.
            return string.Empty;
        }

        // ł and ß do not decompose under Unicode normalisation, so map them first.
        var lower = text.Trim().ToLowerInvariant().Replace('ł', 'l').Replace("ß", "ss");
        // FormD splits accented letters into a base letter plus combining marks, for example "ś"
        // becomes "s" followed by U+0301.
        var decomposed = lower.Normalize(NormalizationForm.FormD);

        var builder = new StringBuilder(decomposed.Length);
        foreach (var c in decomposed)
        {
            if (CharUnicodeInfo.GetUnicodeCategory(c) == UnicodeCategory.NonSpacingMark)
            {
                // Combining accent / diaeresis: dropping it is what strips the diacritic.
                continue;
            }

            // Digits are kept, so "250g" survives here. Tokens removes size tokens later.
            builder.Append(char.IsLetterOrDigit(c) ? c : ' ');
        }

        // Runs of punctuation become runs of spaces, which collapse here to one space. Trim drops
        // the edges.
        return Whitespace().Replace(builder.ToString(), " ").Trim();
    }

    /// <summary>
    /// The name as a set of significant words — normalised, one-character words and
    /// stop-words dropped, size-only tokens ("250", "1l", "x2") dropped. Size belongs
    /// to the portion, not to its identity: "Pierogi Ruskie 250g" must not match
    /// "Filet z piersi z kurczaka 250g" on its size. The real differentiators — meat,
    /// fish, "ruskie" — stay.
    /// </summary>
    public static IReadOnlyList<string> Tokens(string? text) =>
        Normalize(text)
            .Split(' ', StringSplitOptions.RemoveEmptyEntries)
            .Where(t => t.Length > 1 && !StopWords.Contains(t) && !SizeToken().IsMatch(t))
            .Distinct()
            .ToList();

    // A token that is only a quantity — "250", "1l", the "x2" prefix — has
    // nothing to match on.
    [GeneratedRegex(@"^(x?\d+([.,]\d+)?(kg|g|mg|l|ml|cl|dl|szt|pcs|pc|st|stk|x)?|x\d+)$")]
    private static partial Regex SizeToken();

    /// <summary>
    /// Ordinal comparison is enough, because tokens are already lower-cased and have no diacritics.
    /// </summary>
    private static readonly HashSet<string> StopWords = new(StringComparer.Ordinal)
    {
        "z", "ze", "w", "i", "na", "do", "od", "bez", "dla", "a", "und", "mit", "ohne", "der", "die", "das", "and", "with", "of", "the", "for"
    };

    /// <summary>
    /// The size a name carries, as the amount and the unit it is written in, so the
    /// caller knows whether it measures weight, volume or pieces. <c>null</c> when the
    /// name says nothing about size or the amount is not positive.
    /// </summary>
    public static (decimal Amount, string Unit)? ReadSize(string? text)
    {
        if (string.IsNullOrWhiteSpace(text))
        {
            return null;
        }

        // A name may put a piece count before its size, so the first quantity is
        // not the size. Take the last one written.
        var matches = SizeInText().Matches(text.ToLowerInvariant());
        // A name with no unit-bearing quantity yields null. A bare "250" has no unit and does not
        // match.
        if (matches.Count == 0)
        {
            return null;
        }

        // For "2 pcs 250g" the last match is taken, giving (250, "g").
        var match = matches[^1];
        // "0,5" becomes "0.5" and is parsed with the invariant culture. An amount of 0 returns
        // null.
        if (!decimal.TryParse(match.Groups["n"].Value.Replace(',', '.'), NumberStyles.Number, CultureInfo.InvariantCulture, out var amount) || amount <= 0)
        {
            return null;
        }

        return (amount, match.Groups["u"].Value);
    }

    [GeneratedRegex(@"\s+")]
    private static partial Regex Whitespace();

    // A quantity with its unit: "0.5L", "250ml", "320g", "1kg", "2 pcs".
    [GeneratedRegex(@"(?<n>\d+(?:[.,]\d+)?)\s*(?<u>kg|g|ml|cl|dl|l|szt|pcs|pc|stk)\b")]
    private static partial Regex SizeInText();
}
