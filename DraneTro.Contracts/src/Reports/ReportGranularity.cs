using System.Text.Json.Serialization;

namespace DraneTro.Contracts.Reports;

/// <summary>
/// Reporting grain of the time axis.
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum ReportGranularity { Day = 1, Hour, Week, Month }
