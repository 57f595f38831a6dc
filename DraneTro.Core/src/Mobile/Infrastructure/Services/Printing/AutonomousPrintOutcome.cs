using DraneTro.Contracts.Printer;

namespace DraneTro.Mobile.Infrastructure.Services.Printing;

/// <summary>
/// What a print on this device achieved: the documents printed, the stations that failed, and
/// whether staff must be told because no failed station can fall back to the shared agent.
/// </summary>
public sealed record AutonomousPrintOutcome(
    LocallyPrintedDocuments Printed,
    IReadOnlyList<string> FailedStations,
    bool RequiresAttention)
{
    /// <summary>Nothing was attempted, so nothing failed either.</summary>
    public static readonly AutonomousPrintOutcome NothingPrinted =
        new(LocallyPrintedDocuments.None, Array.Empty<string>(), false);
}
