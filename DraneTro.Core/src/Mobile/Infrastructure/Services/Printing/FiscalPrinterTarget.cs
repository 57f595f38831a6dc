using System;
using DraneTro.Contracts.Printer;

namespace DraneTro.Mobile.Infrastructure.Services.Printing;

/// <summary>The owner-local leg of a fiscal printer.</summary>
/// <remarks>
///   This record holds the printer's vendor and network location. It can also
///   hold the id of the matching fiscal printer configuration on the server.
///   A target with no host or no valid port is filtered out when the printer is
///   opened. It does not crash at start-up.
/// </remarks>
public sealed record FiscalPrinterTarget(FiscalPrinterVendor Vendor, string Host, int Port,
                                         Guid? ServerPrinterConfigId = null);
