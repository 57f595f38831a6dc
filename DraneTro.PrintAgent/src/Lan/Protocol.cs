using System.Collections.Generic;

namespace DraneTro.PrintAgent.Lan;

/// <summary>Agent → client: the outcome of a kitchen ticket print request.</summary>
/// <param name="Printed">True when the agent committed the ticket to the local printer; false when it could not (offline, no job).</param>
/// <param name="FailedStations">The station(s) that didn't print, for the operator prompt.</param>
public sealed record LanKitchenPrintResponse(string Id, bool Printed, IReadOnlyList<string> FailedStations);

/// <summary>The caller's recovery when the LAN hop fails: the station(s) it couldn't print, for the operator prompt.</summary>
public sealed record OfflineKitchenPrintResult(bool Printed, IReadOnlyList<string> FailedStations)
{
    /// <summary>
    /// Printed is always false here; the stations are copied into a new list, so later changes to
    /// the caller's sequence don't alter the result, and an empty sequence gives an empty list.
    /// </summary>
    public static OfflineKitchenPrintResult Failed(IEnumerable<string> stations) => new(false, [.. stations]);
}

/// <summary>
/// The single source of truth for how a ticket's routing station is labelled when it can't be printed on the LAN hop.
/// </summary>
public static class KitchenStations
{
    /// <summary>The label used for a ticket that has no routing station.</summary>
    public const string NoStation = "(no station)";

    /// <summary>
    /// Null, empty and whitespace-only stations all collapse to the one shared NoStation label, so
    /// tickets without a station merge under it in the prompt.
    /// </summary>
    public static string Label(string station) => string.IsNullOrWhiteSpace(station) ? NoStation : station;
}
