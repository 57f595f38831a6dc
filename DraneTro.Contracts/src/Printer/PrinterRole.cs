using System.Text.Json.Serialization;

namespace DraneTro.Contracts.Printer;

/// <summary>
/// Which printer a print job is meant for.
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum PrinterRole
{
    /// <summary>
    /// Serialized by name, so renaming a member breaks exchanged jobs.
    /// </summary>
    Fiscal = 1,
    Kitchen = 2,
}
