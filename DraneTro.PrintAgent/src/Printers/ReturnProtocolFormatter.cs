/*
 * Builds the printable lines of a non-fiscal return, complaint or correction protocol, each paired
 * with a double-size flag: 1 for the two title lines, 0 for the rest. Lines are laid out for a
 * 40-character width, and the caller renders them. Item values and the total sit right-aligned,
 * the reason wraps with a hanging indent, and the output ends with seller and buyer signature
 * lines.
 */
using DraneTro.PrintAgent.Models;

namespace DraneTro.PrintAgent.Printers;

/// <summary>
/// Builds the pure-logical content of a non-fiscal return/complaint protocol as a list of lines. The driver renders
/// each line with double-size flagged as needed and decides on autocut.
/// </summary>
public static class ReturnProtocolFormatter
{
    private const int W = 40;

    public static List<(string text, int doubleSize)> BuildLines(ReturnProtocolData p)
    {
        var lines = new List<(string, int)>();
        // Any other Kind value prints as a return protocol.
        lines.Add((p.Kind switch
        {
            ReturnProtocolKind.Complaint => "PROTOKOL REKLAMACJI",
            ReturnProtocolKind.ObviousError => "PROTOKOL KOREKTY (POMYLKA)",
            _ => "PROTOKOL ZWROTU",
        }, 1));
        lines.Add(("(dokument niefiskalny)", 1));
        lines.Add((new string('-', W), 0));

        if (!string.IsNullOrWhiteSpace(p.OriginalReceiptNumber)) lines.Add(("Paragon nr: " + p.OriginalReceiptNumber, 0));
        if (!string.IsNullOrWhiteSpace(p.DeviceUniqueNumber)) lines.Add(("Nr unikatowy: " + p.DeviceUniqueNumber, 0));
        // Dates are converted to the machine's local time zone before formatting.
        lines.Add(($"Data sprzedazy: {p.SaleDate.ToLocalTime():yyyy-MM-dd}", 0));
        lines.Add(($"Data zwrotu:    {p.ReturnDate.ToLocalTime():yyyy-MM-dd}", 0));
        lines.Add((new string('-', W), 0));

        foreach (var it in p.Lines)
        {
            // name on the left (truncated to fit), quantity and value right-aligned at the end of the line.
            var col = $"x{it.Quantity}  {it.ReturnValue,8:N2}";
            // For quantity 2 and value 12.50, col is "x2" + two spaces + "   12.50" = 12
            // characters, so the name is cut to 27 characters.
            var name = it.Name.Length > W - col.Length - 1 ? it.Name[..(W - col.Length - 1)] : it.Name;
            var pad = W - name.Length - col.Length;
            if (pad < 1) pad = 1;
            lines.Add((name + new string(' ', pad) + col, 0));
        }
        lines.Add((new string('-', W), 0));
        lines.Add((Pair("Wartosc zwrotu:", $"{p.TotalReturnValue:N2}"), 0));
        foreach (var l in WrapLabel("Powod: ", p.Reason)) lines.Add((l, 0));
        lines.Add((new string('-', W), 0));
        lines.Add(("Sprzedawca: .........................", 0));
        lines.Add(("Nabywca:    .........................", 0));

        return lines;
    }

    /// <summary>
    /// Pair never truncates, so a long label pushes the line past 40 characters instead of
    /// overlapping the value.
    /// </summary>
    private static string Pair(string label, string value)
    {
        var gap = W - label.Length - value.Length;
        if (gap < 1) gap = 1;
        return label + new string(' ', gap) + value;
    }

    /// <summary>
    /// The text is cut at exactly 40 characters, and each continuation line is indented by the
    /// label's length. With "Powod: " (7 characters), each line carries 33 characters of the
    /// reason.
    /// </summary>
    private static IEnumerable<string> WrapLabel(string label, string text)
    {
        var full = label + text;
        while (full.Length > W)
        {
            yield return full[..W];
            full = new string(' ', label.Length) + full[W..];
        }
        yield return full;
    }
}
