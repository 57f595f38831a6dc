/*
 * Builds one ESC/POS byte stream for an invoice receipt by appending printer commands and encoded
 * text to a single growing buffer. Local helpers share that buffer, the encoding and the column
 * width, so every line is wrapped or padded to the same width. Sections run in a fixed order:
 * init, optional notes banner, title and meta rows, seller and buyer, invoice lines, totals,
 * optional QR code, footer and not-fiscal note, then feed and partial cut. Row also formats
 * label/value pairs as a standalone string.
 */
using System.Text;
using DraneTro.PrintAgent.Models;

namespace DraneTro.PrintAgent.Printers.EscPos;

/// <summary>Formats an <see cref="InvoicePrintoutData"/> into ESC/POS bytes for a 58/80 mm
/// receipt printer, driven entirely by the localized printout DTO.</summary>
public static class EscPosInvoiceFormatter
{
    public static byte[] Format(InvoicePrintoutData invoice, Encoding? enc = null,
        int? paperWidthMm = null)
    {
        // The column count comes from the paper width, and a null width is passed through to
        // CharsPerLine.
        var width = EscPosBytes.CharsPerLine(paperWidthMm);
        enc ??= Encoding.UTF8;
        var buf = new List<byte>(2048);

        void Add(params byte[][] parts) { foreach (var p in parts) buf.AddRange(p); }
        // Only Text word-wraps; Row output and the QR caption are encoded without wrapping.
        void Text(string? s) { foreach (var l in EscPosBytes.WordWrap(s, width)) buf.AddRange(EscPosBytes.Text(l, enc)); }
        void Row(string label, string value) => buf.AddRange(enc.GetBytes(EscPosInvoiceFormatter.Row(label, value, width) + "\n"));
        void Party(InvoicePrintoutParty party)
        {
            Text(party.Heading);
            Add(EscPosBytes.BoldOn);
            Text(party.Name);
            Add(EscPosBytes.BoldOff);
            foreach (var l in party.Lines) Text(l);
        }

        Add(EscPosBytes.Init);

        // Optional notes banner printed first.
        if (invoice.Notes.Count > 0)
        {
            Add(EscPosBytes.AlignCenter, EscPosBytes.BoldOn);
            foreach (var n in invoice.Notes) Text(n);
            Add(EscPosBytes.BoldOff);
            buf.AddRange(EscPosBytes.Separator(width));
        }

        // Title — number — meta rows.
        Add(EscPosBytes.AlignCenter, EscPosBytes.DoubleHeight, EscPosBytes.BoldOn);
        Text(invoice.Title);
        Add(EscPosBytes.NormalSize, EscPosBytes.BoldOff);
        Text(invoice.Number);
        Add(EscPosBytes.AlignLeft);
        foreach (var m in invoice.Meta) Row(m.Label, m.Value);

        buf.AddRange(EscPosBytes.Separator(width));
        Party(invoice.Seller);
        Text("");
        Party(invoice.Buyer);

        buf.AddRange(EscPosBytes.Separator(width));
        foreach (var l in invoice.Lines)
        {
            Text(l.Description);
            Row(l.Detail, l.Amount);
        }
        buf.AddRange(EscPosBytes.Separator(width));

        foreach (var t in invoice.Totals) Row(t.Label, t.Value);
        Add(EscPosBytes.BoldOn);
        Row(invoice.GrandTotal.Label, invoice.GrandTotal.Value);
        Add(EscPosBytes.BoldOff);

        buf.AddRange(EscPosBytes.Separator(width));
        Add(EscPosBytes.AlignCenter);
        if (!string.IsNullOrWhiteSpace(invoice.QrCodeUrl))
        {
            // The QR module size is 6 when the paper is 80 mm or wider and 4 otherwise, including
            // when no width is given.
            Add(EscPosBytes.QrCode(invoice.QrCodeUrl, paperWidthMm is >= 80 ? (byte)6 : (byte)4), EscPosBytes.Feed);
            if (!string.IsNullOrWhiteSpace(invoice.QrCaption))
            {
                // A caption longer than the line switches to font B. Font A is restored afterwards
                // whether or not it was switched.
                if (invoice.QrCaption.Length > width) Add(EscPosBytes.FontB);
                buf.AddRange(EscPosBytes.Text(invoice.QrCaption, enc));
                Add(EscPosBytes.FontA);
            }
        }

        if (!string.IsNullOrWhiteSpace(invoice.Footer)) Text(invoice.Footer);
        if (!string.IsNullOrWhiteSpace(invoice.NotFiscal)) Text($"* {invoice.NotFiscal} *");

        Add(EscPosBytes.AlignLeft, EscPosBytes.FeedLines(3), EscPosBytes.PartialCut);
        return buf.ToArray();
    }

    /// <summary>Label + value, padded to the column width; wraps to two lines when the value
    /// would not fit next to the label.</summary>
    internal static string Row(string label, string value, int width)
    {
        // The pair fits on one line, for example width 32, label "Total" and value "12.50": 5 + 5
        // + 1 = 11 ≤ 32, so 22 spaces go between them.
        if (label.Length + value.Length + 1 <= width)
        {
            return label + new string(' ', width - label.Length - value.Length) + value;
        }
        // Otherwise the label is wrapped. The value shares the last fragment's line if that fits,
        // else it goes right-aligned on a line of its own.
        var parts = EscPosBytes.WordWrap(label, width).ToList();
        var last = parts[^1];
        var tail = last.Length + value.Length + 1 <= width
            ? last + new string(' ', width - last.Length - value.Length) + value
            : last + "\n" + value.PadLeft(width);
        return string.Join("\n", parts.Take(parts.Count - 1).Append(tail));
    }
}
