// Stand-in for the DraneTro server (see Program.cs): the files it hands out. A document renderer is not rebuilt: a
// PDF (PdfSharpCore, with the machine's fonts) or an XLSX sheet (ClosedXML) holds a document's title and its rows as
// plain text, a line or a sheet row each; an XML file is the stand-in's own serialization of a record, its JSON
// properties as elements.
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Xml.Linq;
using ClosedXML.Excel;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Reports;
using PdfSharpCore;
using PdfSharpCore.Drawing;
using PdfSharpCore.Pdf;
using static DraneTro.ServerStandIn.StandIn;

namespace DraneTro.ServerStandIn;

public static class Files
{
    /// <summary>The rows as a PDF (the default) or an XLSX sheet; another format is refused.</summary>
    public static IResult Send(ReportFileFormat? format, string title, IEnumerable<IReadOnlyList<string>> rows, bool landscape = false) => format switch
    {
        null or ReportFileFormat.Pdf => Results.File(Pdf(title, rows, landscape), "application/pdf", FileName(title, "pdf")),
        ReportFileFormat.Xlsx => Results.File(Xlsx(title, rows), "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", FileName(title, "xlsx")),
        _ => Fail(400, ErrorCode.ValidationError, "Only PDF and XLSX files are made."),
    };

    /// <summary>A report as its screen lays it out: the subtitle and date, then each section's title, headers and rows.</summary>
    public static IResult Report(ReportFileFormat? format, bool? landscape, string title, string subtitle, string generatedOn,
        IEnumerable<(string Title, IReadOnlyList<string> Headers, IReadOnlyList<IReadOnlyList<string>> Rows)> sections)
    {
        IEnumerable<IReadOnlyList<string>> Rows()
        {
            yield return [subtitle];
            yield return [generatedOn];
            foreach (var section in sections)
            {
                yield return [];
                yield return [section.Title];
                if (section.Headers.Any(h => h.Length > 0)) yield return section.Headers;
                foreach (var row in section.Rows) yield return row;
            }
        }
        return Send(format, title, Rows(), landscape == true);
    }

    /// <summary>A record as XML: an element a property, "item" elements for a list's entries.</summary>
    public static IResult Xml(string root, object value)
    {
        static XElement Element(string name, JsonNode? node) => node switch
        {
            JsonObject o => new XElement(name, o.Select(p => Element(p.Key, p.Value))),
            JsonArray a => new XElement(name, a.Select(i => Element("item", i))),
            _ => new XElement(name, node?.ToString()),
        };
        var document = new XDocument(new XDeclaration("1.0", "utf-8", null), Element(root, JsonSerializer.SerializeToNode(value, State.Json)));
        return Results.File(Encoding.UTF8.GetBytes(document.Declaration + "\n" + document), "application/xml", root + ".xml");
    }

    /// <summary>The title in bold, then a line a row with its cells apart, wrapped at the margin; a full page goes on to the next.</summary>
    static byte[] Pdf(string title, IEnumerable<IReadOnlyList<string>> rows, bool landscape)
    {
        const double margin = 40, line = 12;
        var document = new PdfDocument();
        var (bold, regular) = (new XFont("DejaVu Sans", 12, XFontStyle.Bold), new XFont("DejaVu Sans", 8));
        XGraphics page = null!;
        var y = 0.0;
        void NextPage()
        {
            page?.Dispose();
            var added = document.AddPage();
            added.Orientation = landscape ? PageOrientation.Landscape : PageOrientation.Portrait;
            (page, y) = (XGraphics.FromPdfPage(added), margin);
        }
        List<string> Wrap(string text, XFont font)
        {
            var lines = new List<string> { "" };
            foreach (var word in text.Split(' '))
                if (lines[^1].Length > 0 && page.MeasureString(lines[^1] + " " + word, font).Width > page.PageSize.Width - 2 * margin) lines.Add(word);
                else lines[^1] = lines[^1].Length > 0 ? lines[^1] + " " + word : word;
            return lines;
        }
        NextPage();
        foreach (var (text, font) in rows.Select(r => (string.Join("   |   ", r), regular)).Prepend((title, bold)))
        {
            foreach (var piece in Wrap(text, font))
            {
                if (y > page.PageSize.Height - margin) NextPage();
                page.DrawString(piece, font, XBrushes.Black, margin, y);
                y += font == bold ? 1.5 * line : line;
            }
            if (font == bold) y += line;
        }
        page.Dispose();
        using var stream = new MemoryStream();
        document.Save(stream);
        return stream.ToArray();
    }

    /// <summary>One sheet named after the title: the title in its first row, then a row a row, a cell a cell.</summary>
    static byte[] Xlsx(string title, IEnumerable<IReadOnlyList<string>> rows)
    {
        using var book = new XLWorkbook();
        var name = new string([.. title.Where(c => !"[]:*?/\\".Contains(c)).Take(31)]).Trim();
        var sheet = book.AddWorksheet(name.Length > 0 ? name : "Sheet1");
        sheet.Cell(1, 1).Value = title;
        sheet.Cell(1, 1).Style.Font.Bold = true;
        var r = 2;
        foreach (var row in rows)
        {
            for (var c = 0; c < row.Count; c++) sheet.Cell(r, c + 1).Value = row[c];
            r++;
        }
        using var stream = new MemoryStream();
        book.SaveAs(stream);
        return stream.ToArray();
    }

    static string FileName(string title, string extension) => string.Concat(title.Select(c => char.IsLetterOrDigit(c) ? c : '_')) + "." + extension;
}
