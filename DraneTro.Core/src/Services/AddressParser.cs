/*
 * Exposes a compiled regex that detects an address ending with an apartment or unit word.
 */
using System.Text.RegularExpressions;

namespace DraneTro.Core.Services;

public static partial class AddressParser
{
    /// <summary>
    /// The trailing dot is optional, so both "Main 3 apt" and "Main 3 apt." match.
    /// </summary>
    [GeneratedRegex(
        @"\s(?:lok|lokal|m|mieszk|mieszkanie|apt|apartment|flat|whg|wohnung|кв|квартира)\.?$",
        RegexOptions.IgnoreCase)]
    public static partial Regex TrailingApt { get; }
}
