/*
 * Turns a header list and rows of text into file bytes, either as CSV or as a minimal one-sheet
 * XLSX package. The CSV path escapes each cell through Escape and puts a UTF-8 byte order mark in
 * front. The XLSX path builds the worksheet XML row by row with AppendRow, cleaning each cell with
 * XmlSafe, then zips it with four fixed package parts through Add. Every cell is written as a
 * string, so nothing arrives typed as a number, and the row enumerable is walked once.
 */
using System.IO.Compression;
using System.Security;
using System.Text;

namespace DraneTro.Core.Formatting;

/// <summary>
/// A table of text written as a CSV file or as a one-sheet XLSX workbook: a header row, then one
/// row per record, every cell text.
/// </summary>
public static class SimpleSheet
{
    /// <summary>UTF-8 with a byte order mark, so spreadsheets read the accents right.</summary>
    public static byte[] ToCsv(IReadOnlyList<string> headers, IEnumerable<IReadOnlyList<string>> rows)
    {
        var sb = new StringBuilder();
        // The header goes through the same escaping as the data, so a header holding a comma still
        // stays one column.
        sb.AppendLine(string.Join(',', headers.Select(Escape)));
        foreach (var row in rows)
            sb.AppendLine(string.Join(',', row.Select(Escape)));
        return [.. Encoding.UTF8.GetPreamble(), .. Encoding.UTF8.GetBytes(sb.ToString())];
    }

    public static byte[] ToXlsx(string sheetName, IReadOnlyList<string> headers, IEnumerable<IReadOnlyList<string>> rows)
    {
        var sheet = new StringBuilder();
        sheet.Append("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>")
            .Append("<worksheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\"><sheetData>");
        // The header takes row 1, so the first record is row 2; r is incremented after each use.
        var r = 1;
        AppendRow(sheet, r++, headers);
        foreach (var row in rows)
            AppendRow(sheet, r++, row);
        sheet.Append("</sheetData></worksheet>");

        // leaveOpen keeps the memory stream usable after the archive is disposed at the end of the
        // inner block; the archive writes its central directory on disposal, so ToArray must come
        // after that block.
        using var stream = new MemoryStream();
        using (var zip = new ZipArchive(stream, ZipArchiveMode.Create, leaveOpen: true))
        {
            // Cells are inline strings, so no shared-strings or styles part is needed; the
            // relationship parts below chain the package to workbook.xml and workbook.xml to
            // sheet1.xml, each through rId1.
            Add(zip, "[Content_Types].xml",
                "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>"
                + "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\">"
                + "<Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/>"
                + "<Default Extension=\"xml\" ContentType=\"application/xml\"/>"
                + "<Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/>"
                + "<Override PartName=\"/xl/worksheets/sheet1.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/>"
                + "</Types>");
            Add(zip, "_rels/.rels",
                "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>"
                + "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">"
                + "<Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument\" Target=\"xl/workbook.xml\"/>"
                + "</Relationships>");
            // The name is first cut to Excel's rules by SheetName, then XML-escaped for use inside
            // the attribute.
            Add(zip, "xl/workbook.xml",
                "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>"
                + "<workbook xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\">"
                + $"<sheets><sheet name=\"{SecurityElement.Escape(SheetName(sheetName))}\" sheetId=\"1\" r:id=\"rId1\"/></sheets>"
                + "</workbook>");
            Add(zip, "xl/_rels/workbook.xml.rels",
                "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>"
                + "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">"
                + "<Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/worksheet\" Target=\"worksheets/sheet1.xml\"/>"
                + "</Relationships>");
            Add(zip, "xl/worksheets/sheet1.xml", sheet.ToString());
        }
        return stream.ToArray();
    }

    /// <summary>
    /// Cells with a comma, quote or line break are quoted, inner quotes doubled; a cell that opens
    /// like a formula gets a leading tab so a spreadsheet does not run it.
    /// </summary>
    private static string Escape(string value)
    {
        // Example: =SUM(A1) becomes a tab followed by =SUM(A1), and that added tab also triggers
        // the quoting below.
        if (value.Length > 0 && value[0] is '=' or '+' or '-' or '@')
            value = "\t" + value;
        // Example: a"b holds a quote, so it is written as "a""b" with the inner quote doubled and
        // the cell wrapped.
        return value.IndexOfAny([',', '"', '\n', '\r', '\t']) >= 0
            ? "\"" + value.Replace("\"", "\"\"") + "\""
            : value;
    }

    private static void AppendRow(StringBuilder sheet, int rowNumber, IReadOnlyList<string> cells)
    {
        // Cells carry no column reference, so their order in the list sets their columns.
        sheet.Append("<row r=\"").Append(rowNumber).Append("\">");
        // Control characters are removed before XML escaping because escaping cannot make them
        // legal; xml:space preserve keeps leading and trailing spaces.
        foreach (var cell in cells)
            sheet.Append("<c t=\"inlineStr\"><is><t xml:space=\"preserve\">")
                .Append(SecurityElement.Escape(XmlSafe(cell)))
                .Append("</t></is></c>");
        sheet.Append("</row>");
    }

    /// <summary>Control characters other than tab and line breaks are not allowed in XML.</summary>
    private static string XmlSafe(string value)
        => new(value.Where(c => c >= ' ' || c is '\t' or '\n' or '\r').ToArray());

    /// <summary>Excel takes at most 31 characters, none of : \ / ? * [ ].</summary>
    private static string SheetName(string name)
    {
        // Example: "Sales: Q1/Q2" loses the colon and slash and becomes "Sales Q1Q2"; trimming
        // comes before the 31-character cut, and a name with nothing left falls back to Sheet1.
        var clean = new string(name.Where(c => c is not (':' or '\\' or '/' or '?' or '*' or '[' or ']')).ToArray()).Trim();
        if (clean.Length == 0) clean = "Sheet1";
        return clean.Length > 31 ? clean[..31] : clean;
    }

    private static void Add(ZipArchive zip, string path, string content)
    {
        var entry = zip.CreateEntry(path, CompressionLevel.Optimal);
        // Disposing the writer closes the entry before the next CreateEntry, which an archive in
        // Create mode requires; the encoding writes no byte order mark into the parts.
        using var writer = new StreamWriter(entry.Open(), new UTF8Encoding(false));
        writer.Write(content);
    }
}
