using System;
using System.Collections.Generic;
using DraneTro.Contracts.Printer;

namespace DraneTro.Mobile.Infrastructure.Services.Printing;

/// <summary>
/// The printer configuration — the printers this organization has and the
/// station assignments routing jobs to them — together with the time it was fetched.
/// </summary>
public sealed record PrintTargetSnapshot(
    List<DraneTro.Contracts.Printer.PrinterConfigDto> Printers,
    List<DraneTro.Contracts.Printer.StationAssignmentDto> StationAssignments,
    DateTime FetchedAtUtc);
