using System.Text;
using DraneTro.PrintAgent.Models;

namespace DraneTro.PrintAgent.Printers.EscPos;

/// <summary>
/// ESC/POS command bytes and the small text helpers the formatters share.
/// Every ticket starts with the two-byte <see cref="Init"/> (ESC @), which
/// PrepareForPrinter relies on when it inserts the code-page selection.
/// </summary>
public static class EscPosBytes
{
    private const byte ESC = 0x1B;
    private const byte GS  = 0x1D;
    private const byte LF  = 0x0A;

    static EscPosBytes()
    {
        // Cp437 and the other OEM code pages are not built into .NET Core.
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
    }

    public static readonly byte[] Init         = [ESC, (byte)'@'];
    public static readonly byte[] AlignLeft    = [ESC, (byte)'a', 0];
    public static readonly byte[] AlignCenter  = [ESC, (byte)'a', 1];
    public static readonly byte[] AlignRight   = [ESC, (byte)'a', 2];
    public static readonly byte[] BoldOn       = [ESC, (byte)'E', 1];
    public static readonly byte[] BoldOff      = [ESC, (byte)'E', 0];
    public static readonly byte[] DoubleSize   = [GS, (byte)'!', 0x11];
    public static readonly byte[] DoubleHeight = [GS, (byte)'!', 0x01];
    public static readonly byte[] NormalSize   = [GS, (byte)'!', 0x00];
    public static readonly byte[] Feed         = [LF];
    public static readonly byte[] FontA        = [ESC, (byte)'M', 0];
    public static readonly byte[] FontB        = [ESC, (byte)'M', 1];
    public static readonly byte[] FullCut      = [GS, (byte)'V', 0];
    public static readonly byte[] PartialCut   = [GS, (byte)'V', 1];

    /// <summary>Font A columns: 58 mm (and unknown) paper → 32, 80 mm and wider → 48.</summary>
    public static int CharsPerLine(int? paperWidthMm) => paperWidthMm is >= 80 ? 48 : 32;

    /// <summary>0 = ASCII, 1 = Cp437, null or anything else = UTF-8.</summary>
    public static Encoding ResolveEncoding(int? textEncoding) => textEncoding switch
    {
        0 => Encoding.ASCII,
        1 => Encoding.GetEncoding(437),
        _ => new UTF8Encoding(false),
    };

    /// <summary>The text in the given encoding, ended by a line feed.</summary>
    public static byte[] Text(string? text, Encoding enc) => [.. enc.GetBytes(text ?? string.Empty), LF];

    public static byte[] Separator(int width) => Text(new string('-', Math.Max(0, width)), Encoding.ASCII);

    /// <summary>
    /// Wraps on spaces to <paramref name="width"/> columns, splitting words longer than a line.
    /// Always yields at least one line, an empty one for empty or null text.
    /// </summary>
    public static IEnumerable<string> WordWrap(string? text, int width)
    {
        width = Math.Max(1, width);
        var lines = new List<string>();
        foreach (var paragraph in (text ?? string.Empty).Replace("\r", "").Split('\n'))
        {
            var current = new StringBuilder();
            foreach (var word in paragraph.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            {
                var rest = word;
                if (current.Length > 0 && current.Length + 1 + rest.Length <= width)
                {
                    current.Append(' ').Append(rest);
                    continue;
                }
                if (current.Length > 0) { lines.Add(current.ToString()); current.Clear(); }
                while (rest.Length > width) { lines.Add(rest[..width]); rest = rest[width..]; }
                current.Append(rest);
            }
            lines.Add(current.ToString());
        }
        return lines;
    }

    /// <summary>ESC d n: prints the buffer and feeds n lines.</summary>
    public static byte[] FeedLines(int lines) => [ESC, (byte)'d', (byte)Math.Clamp(lines, 0, 255)];

    /// <summary>ESC t n: selects character code table n.</summary>
    public static byte[] SelectCodePage(byte codePage) => [ESC, (byte)'t', codePage];

    /// <summary>Native QR code (GS ( k): model 2, the given module size, error level M, store, print.</summary>
    public static byte[] QrCode(string data, byte moduleSize)
    {
        var payload = Encoding.UTF8.GetBytes(data);
        var len = payload.Length + 3;
        return
        [
            GS, (byte)'(', (byte)'k', 4, 0, 49, 65, 50, 0,
            GS, (byte)'(', (byte)'k', 3, 0, 49, 67, moduleSize,
            GS, (byte)'(', (byte)'k', 3, 0, 49, 69, 49,
            GS, (byte)'(', (byte)'k', (byte)(len & 0xFF), (byte)(len >> 8), 49, 80, 48, .. payload,
            GS, (byte)'(', (byte)'k', 3, 0, 49, 81, 48,
        ];
    }

    /// <summary>The printable text of a ticket, with the ESC and GS commands above left out.</summary>
    public static string DecodeTextForLog(byte[] data, Encoding enc)
    {
        var text = new List<byte>(data.Length);
        for (var i = 0; i < data.Length; i++)
        {
            var b = data[i];
            if (b == ESC && i + 1 < data.Length)
            {
                // ESC @ has no argument; the others used here take one byte.
                i += data[i + 1] == (byte)'@' ? 1 : 2;
            }
            else if (b == GS && i + 1 < data.Length)
            {
                // GS ( k carries a two-byte little-endian length after the function letter.
                if (data[i + 1] == (byte)'(' && i + 4 < data.Length)
                    i += 4 + data[i + 3] + (data[i + 4] << 8);
                else
                    i += 2;
            }
            else if (b == LF || b >= 0x20)
            {
                text.Add(b);
            }
        }
        return enc.GetString(text.ToArray());
    }

    /// <summary>
    /// The diagnostics ticket: a title, the time, the given lines, the code page and encoding
    /// in use with a sample of national characters, then a cut.
    /// </summary>
    public static byte[] BuildTestTicket(TestPrintData? info, List<string> lines, Encoding enc, byte? codePage, int cols)
    {
        var buf = new List<byte>(512);
        buf.AddRange(Init);
        if (codePage is { } cp) buf.AddRange(SelectCodePage(cp));
        buf.AddRange([.. AlignCenter, .. BoldOn, .. DoubleHeight]);
        buf.AddRange(Text("DraneTro - Test Print", enc));
        buf.AddRange([.. NormalSize, .. BoldOff]);
        buf.AddRange(Text((info?.TestedAt is { } at && at != default ? at : DateTime.UtcNow).ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss"), enc));
        buf.AddRange(AlignLeft);
        buf.AddRange(Separator(cols));
        foreach (var line in lines)
            foreach (var part in WordWrap(line, cols))
                buf.AddRange(Text(part, enc));
        buf.AddRange(Text("Code page: " + (codePage?.ToString() ?? "default"), enc));
        buf.AddRange(Text("Encoding:  " + enc.WebName, enc));
        buf.AddRange(Text("ąćęłńóśźż ĄĆĘŁŃÓŚŹŻ", enc));
        buf.AddRange(Separator(cols));
        buf.AddRange([.. AlignCenter, .. BoldOn]);
        buf.AddRange(Text("CONNECTION OK", enc));
        buf.AddRange([.. BoldOff, .. AlignLeft]);
        buf.AddRange(FeedLines(4));
        buf.AddRange(PartialCut);
        return buf.ToArray();
    }
}
