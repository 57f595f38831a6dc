using DraneTro.PrintAgent.Services;

namespace DraneTro.Mobile.Infrastructure.Services.Printing;

/// <summary>
/// The printers the tablet is carrying, in the shape the print agent's
/// printing queue stores them (<see cref="KitchenPrinterDto"/>).
///
/// A tablet with no printers at all yields an empty plan.
/// </summary>
public static class VenueAgentPrinterPlan
{
    /// <summary>
    /// The station name of the default printer, which serves every station
    /// without a mapping of its own.
    /// </summary>
    public const string CatchAllStation = "*";

    /// <summary>
    /// A station mapped to a printer that is not reachable or has no supported
    /// transport is dropped.
    /// </summary>
    public static IReadOnlyList<KitchenPrinterDto> ForQueue(AutonomousPrintSettings settings)
    {
        // With no printers at all, even the default and the station mappings are skipped.
        var printers = settings.PrinterList;
        if (printers.Count == 0)
            return Array.Empty<KitchenPrinterDto>();

        var plan = new List<KitchenPrinterDto>();

        // The catch-all entry comes first, ahead of the station mappings, and only when a default
        // resolves to a usable printer.
        var fallback = settings.ResolveDefault();
        if (fallback != null && Describe(fallback, CatchAllStation) is { } catchAll)
            plan.Add(catchAll);

        foreach (var (station, printerId) in settings.StationMap)
        {
            // A mapping to a printer id that is not in the list is dropped silently.
            var target = printers.FirstOrDefault(p => p.Id == printerId);
            if (target != null && Describe(target, station) is { } dto)
                plan.Add(dto);
        }

        return plan;
    }

    private static KitchenPrinterDto? Describe(LocalPrinterTarget target, string stationName)
    {
        if (!target.IsReachableInPrinciple)
            return null;

        var connectionType = ConnectionTypeFor(target.Kind);
        // An empty connection type marks a transport the agent cannot use, so the printer is left
        // out of the plan.
        if (connectionType.Length == 0)
            return null;

        return new KitchenPrinterDto(
            StationName: stationName,
            Vendor: "EscPos",
            ConnectionType: connectionType,
            Host: target.Host,
            Port: target.Port,
            ComPort: target.Address,
            CodePage: target.CodePage,
            TextEncoding: target.TextEncoding,
            PaperWidthMm: target.PaperWidthMm);
    }

    private static string ConnectionTypeFor(PrinterTransportKind kind) => kind switch
    {
        // These are the names the agent's printer service switches on.
        PrinterTransportKind.Tcp => "TcpIp",
        PrinterTransportKind.Bluetooth => "Bluetooth",
        PrinterTransportKind.Usb => "Usb",
        // The device-as-agent factory opens "Usb" rows as an installed queue named by ComPort.
        PrinterTransportKind.Installed => "Usb",
        _ => string.Empty,
    };
}
