/*
 * Builds kitchen and fiscal printers for a device that acts as the venue's print agent, preferring
 * printers saved in this device's settings over the organization configuration passed in. Each
 * override reloads the settings store, so a saved change is picked up on the next call. When the
 * device lists no kitchen printers or no fiscal printer, the base factory's organization-driven
 * result is used instead. On this platform a kitchen station is built only for the "Usb"
 * connection type, printing to a Windows printer whose name is carried in ComPort.
 */
using Microsoft.Extensions.Logging;
using DraneTro.Mobile.Infrastructure.Services.Printing;
using DraneTro.PrintAgent.Printers;
using DraneTro.PrintAgent.Printers.EscPos;
using DraneTro.PrintAgent.Services;

namespace DraneTro.Mobile.Services.Printing;

/// <summary>
/// Printer factory for the mobile (device-as-agent) host. The USB path uses
/// <see cref="EscPosWindowsPrinter"/>, and printers configured on this device take
/// precedence over the organization list.
/// </summary>
public class MobileAgentPrinterFactory : PrinterFactory
{
    private readonly IAutonomousPrintSettingsStore _settingsStore;
    private readonly IFiscalPrinterFactory _fiscalPrinters;

    public MobileAgentPrinterFactory(
        ILoggerFactory loggerFactory,
        IAutonomousPrintSettingsStore settingsStore,
        IFiscalPrinterFactory fiscalPrinters)
        : base(loggerFactory)
    {
        _settingsStore = settingsStore;
        _fiscalPrinters = fiscalPrinters;
    }

    protected override IKitchenPrinter? CreatePlatformKitchenPrinter(KitchenPrinterDto kp)
    {
        // The match is case-sensitive, so only the exact string "Usb" takes this path; any other
        // value falls through to the skip below.
        if (kp.ConnectionType == "Usb")
        {
            // A null, empty or whitespace ComPort yields no printer, because there would be no
            // Windows queue name to send to.
            if (string.IsNullOrWhiteSpace(kp.ComPort))
            {
                _logger.LogWarning("EscPos USB — Windows printer name missing for station={Station}", kp.StationName);
                return null;
            }
            return new EscPosWindowsPrinter(kp.StationName, kp.ComPort, kp.CodePage,
                _loggerFactory.CreateLogger<EscPosWindowsPrinter>(), kp.TextEncoding, kp.PaperWidthMm);
        }

        _logger.LogDebug("Skipping EscPos station={Station}: connection type={Conn} not supported on this platform",
            kp.StationName, kp.ConnectionType);
        return null;
    }

    public override IEnumerable<IKitchenPrinter> CreateKitchenPrinters(AgentConfigDto config)
    {
        // An empty plan is the signal to fall back, so device settings replace the organization
        // list only when they hold at least one printer.
        var plan = VenueAgentPrinterPlan.ForQueue(_settingsStore.Load());
        if (plan.Count == 0)
        {
            _logger.LogInformation("Venue agent — no device printers configured, using the organization list");
            return base.CreateKitchenPrinters(config);
        }
        // Entries the base CreateKitchenPrinter cannot build come back null and are dropped by
        // OfType, so the count logged can be lower than the plan's count.
        var printers = plan.Select(CreateKitchenPrinter).OfType<IKitchenPrinter>().ToList();
        _logger.LogInformation("Venue agent — {Count} printer(s) from this device configuration", printers.Count);
        return printers;
    }

    public override IFiscalPrinter? CreateFiscalPrinter(AgentConfigDto config)
    {
        var target = _settingsStore.Load().FiscalPrinter;
        if (target is null) return base.CreateFiscalPrinter(config);

        _logger.LogInformation("Venue agent — using this device fiscal printer ({Vendor} at {Host}:{Port})",
            target.Vendor, target.Host, target.Port);
        return _fiscalPrinters.Create(target);
    }

    public override IReadOnlyDictionary<Guid, IFiscalPrinter> CreateFiscalPrinters(AgentConfigDto config)
    {
        // The org-configured map — plus this device's printer, filed under its
        // org fiscal-printer id: target.ServerPrinterConfigId when set, otherwise
        // the org printer with the same host and port.
        var map = new Dictionary<Guid, IFiscalPrinter>(base.CreateFiscalPrinters(config));
        var local = _settingsStore.Load().FiscalPrinter;
        if (local is null) return map;
        // An explicit ServerPrinterConfigId wins; otherwise the first org printer with the same
        // host (any casing) and port is chosen, where an org port of null counts as 9100. For
        // example, an org printer with the same host and no port matches a local printer on port
        // 9100.
        var id = local.ServerPrinterConfigId ?? config.FiscalPrinters?
            .FirstOrDefault(fp => string.Equals(fp.Host, local.Host, StringComparison.OrdinalIgnoreCase)
                                  && (fp.Port ?? 9100) == local.Port)?.PrinterConfigId;
        // The local printer overwrites any org entry under that id; if no id is found or Create
        // returns null, the map is returned unchanged.
        if (id is { } pid && _fiscalPrinters.Create(local) is { } printer) map[pid] = printer;
        return map;
    }
}
