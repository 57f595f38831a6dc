/*
 * Provides a source-generated, case-insensitive regex that flags addresses ending in a bare unit
 * keyword.
 */
using System.Text.RegularExpressions;

namespace DraneTro.Core.Services;

public static partial class AddressParser
{
    /// <summary>
    /// Whitespace must precede the keyword, so "Polna 5 m." matches but "Polna 5m" does not.
    /// </summary>
    [GeneratedRegex(
        @"\s(?:lok|lokal|m|mieszk|mieszkanie|apt|apartment|flat|whg|wohnung|кв|квартира)\.?$",
        RegexOptions.IgnoreCase)]
    public static partial Regex TrailingApt { get; }
}
