using DraneTro.Contracts.Reports;

namespace DraneTro.Core.Formatting;

/// <summary>
/// The file extension and MIME type of an export reply: PDF and XLSX by the
/// requested format, otherwise ZIP when the bytes open with a ZIP signature
/// and CSV when they do not.
/// </summary>
public static class ExportFile
{
    public const string PdfMime = "application/pdf";

    public const string XlsxMime = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";

    public const string CsvMime = "text/csv";
    public const string ZipMime = "application/zip";

    public static (string Extension, string Mime) TypeOf(ReportFileFormat format, ReadOnlySpan<byte> bytes)
    {
        switch (format)
        {
            case ReportFileFormat.Pdf:
                return (".pdf", PdfMime);
            case ReportFileFormat.Xlsx:
                return (".xlsx", XlsxMime);
            default:
                // Any format other than PDF or XLSX is judged by its bytes: a ZIP signature means
                // ZIP, anything else is treated as CSV.
                return IsZip(bytes)
                    ? (".zip", ZipMime)
                    : (".csv", CsvMime);
        }
    }

    /// <summary>
    /// "PK\x03\x04" is the ZIP local file header signature; fewer than four bytes never count as
    /// ZIP.
    /// </summary>
    private static bool IsZip(ReadOnlySpan<byte> bytes) =>
        bytes.Length >= 4
        && bytes[0] == (byte)'P'
        && bytes[1] == (byte)'K'
        && bytes[2] == 0x03
        && bytes[3] == 0x04;
}
