using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Reports;

/// <summary>
/// File format for an exported report.
/// </summary>
public enum ReportFileFormat
{
    /// <summary>Portable Document Format.</summary>
    Pdf = 0,

    /// <summary>Microsoft Excel workbook (.xlsx).</summary>
    Xlsx = 1,

    /// <summary>Comma-separated values.</summary>
    Csv = 2,
}
