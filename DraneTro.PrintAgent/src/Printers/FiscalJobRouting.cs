namespace DraneTro.PrintAgent.Printers;

using System;
using System.Collections.Generic;

public static class FiscalJobRouting
{
    /// <summary>Picks the device a fiscal job routes to.</summary>
    /// <param name="jobPrinterId">The job's PrinterConfigId (null for unrouted work)</param>
    /// <param name="routesByPrinter">True on agents configured with multiple fiscal printers</param>
    /// <param name="devices">Connected fiscal printers, keyed by their configured printer id</param>
    /// <param name="primary">The agent's default/first fiscal printer</param>
    /// <param name="error">Set when the job names a printer this agent doesn't drive</param>
    public static IFiscalPrinter? Resolve(
        Guid? jobPrinterId,
        bool routesByPrinter,
        IReadOnlyDictionary<Guid, IFiscalPrinter> devices,
        IFiscalPrinter? primary,
        out string error)
    {
        // Callers should check for a null result, not only the error text, since a primary printer
        // can be returned with an empty error.
        error = string.Empty;

        // A job without a printer id falls through to the primary even when routing is on; a job
        // with an id is routed only when routing is on.
        if (routesByPrinter && jobPrinterId is { } id)
        {
            if (devices.TryGetValue(id, out var device)) return device;

            // An unknown id never falls back to the primary, so a job aimed at another device is
            // not printed on the wrong one.
            error = $"Printer {id} is not a fiscal printer this agent drives";
            return null;
        }

        // This path returns primary as given; the error is set only when there is none.
        if (primary is null)
            error = "No fiscal printer configured for this agent";

        return primary;
    }
}
