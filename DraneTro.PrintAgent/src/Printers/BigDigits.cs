namespace DraneTro.PrintAgent.Printers;

/// <summary>
/// Renders text as large 5x4 block characters built from '@' — used for the "BIG order number" so the bartender can read
/// it across an open slot at the pass. Each glyph is 4 wide, rows separated by a single space. Characters not in the font
/// render as blank cells.
/// </summary>
public static class BigDigits
{
    private const int Rows = 5;

    public static List<string> Render(string text)
    {
        var value = (text ?? string.Empty).Trim();
        var rows = new List<string>(Rows);
        for (var row = 0; row < Rows; row++)
        {
            // Unknown characters fall back to the blank glyph, so letters or punctuation in the
            // number leave a 4-wide gap rather than throwing.
            var parts = value.Select(c => (Font.TryGetValue(c, out var glyph) ? glyph : Font[' '])[row]);
            // Output width is 5n - 1 for n characters; "123" gives 14-column rows, and a null or
            // blank input gives five empty strings.
            rows.Add(string.Join(" ", parts));
        }
        return rows;
    }

    /// <summary>
    /// Every glyph must have exactly five rows of four cells, because Render indexes each one by
    /// row.
    /// </summary>
    private static readonly Dictionary<char, string[]> Font = new()
    {
        ['0'] = ["@@@@", "@  @", "@  @", "@  @", "@@@@"],
        ['1'] = [" @@ ", "  @ ", "  @ ", "  @ ", " @@@"],
        ['2'] = ["@@@@", "   @", "@@@@", "@   ", "@@@@"],
        ['3'] = ["@@@@", "   @", " @@@", "   @", "@@@@"],
        ['4'] = ["@  @", "@  @", "@@@@", "   @", "   @"],
        ['5'] = ["@@@@", "@   ", "@@@@", "   @", "@@@@"],
        ['6'] = ["@@@@", "@   ", "@@@@", "@  @", "@@@@"],
        ['7'] = ["@@@@", "   @", "  @ ", " @  ", " @  "],
        ['8'] = ["@@@@", "@  @", "@@@@", "@  @", "@@@@"],
        ['9'] = ["@@@@", "@  @", "@@@@", "   @", "@@@@"],
        ['-'] = ["    ", "    ", "@@@@", "    ", "    "],
        [' '] = ["    ", "    ", "    ", "    ", "    "],
    };
}
