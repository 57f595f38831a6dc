using System.Text.Json.Serialization;
using DraneTro.Contracts.Printer;

namespace DraneTro.Contracts.Reports;

/// <summary>
/// Which stage of a station's lead time a detail request resolves.
/// </summary>
public enum KdsPerformanceDetailStage
{
    /// <summary>
    /// Zero is Queue, the wait before cooking starts.
    /// </summary>
    Queue = 0,
    Cooking = 1,
}
