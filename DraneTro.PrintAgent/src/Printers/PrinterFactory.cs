/*
 * Turns the agent's configuration into printer objects: fiscal devices through a switch on vendor
 * and connection type, and kitchen or office printers through a vendor check and then a connection
 * check. The single-printer and multi-printer fiscal paths both end in the same protected builder.
 * That builder returns null instead of throwing for anything it can't build, so callers just drop
 * nulls. Kitchen creation runs through a wrapper that catches exceptions one printer at a time.
 * EscPos connections other than TcpIp go to an overridable hook that only logs by default. Network
 * printers without a port fall back to 9100.
 */
using System;
using System.Collections.Generic;
using Microsoft.Extensions.Logging;
using DraneTro.PrintAgent.Models;
using DraneTro.PrintAgent.Printers.Elzab;
using DraneTro.PrintAgent.Printers.EscPos;
using DraneTro.PrintAgent.Printers.Novitus;
using DraneTro.PrintAgent.Printers.Office;
using DraneTro.PrintAgent.Printers.Posnet;
using DraneTro.PrintAgent.Services;

namespace DraneTro.PrintAgent.Printers;

/// <summary>
/// Creates printer instances from the agent config: the vendor switch.
/// Serial/Usb kitchen printers are left to platform subclasses.
/// </summary>
public class PrinterFactory(ILoggerFactory loggerFactory)
{
    /// <summary>
    /// Used by both the test-print vendor filter and the kitchen vendor check, so the two accept
    /// the same string.
    /// </summary>
    protected const string EscPosVendor = "EscPos";
    /// <summary>
    /// Protected so subclasses can create typed loggers for the platform printers they build.
    /// </summary>
    protected readonly ILoggerFactory _loggerFactory = loggerFactory;
    protected readonly ILogger<PrinterFactory> _logger = loggerFactory.CreateLogger<PrinterFactory>();

    // Single-printer agent: reuses the shared creation path so every fiscal
    // transport stays wired in one place.
    public virtual IFiscalPrinter? CreateFiscalPrinter(AgentConfigDto config)
        => CreateFiscalPrinter(config.FiscalVendor, config.FiscalConnectionType, config.FiscalHost, config.FiscalPort);

    // Multi-printer agents: one fiscal device per configured printer id;
    // entries that fail to build are left out of the map.
    public virtual IReadOnlyDictionary<Guid, IFiscalPrinter> CreateFiscalPrinters(AgentConfigDto config)
    {
        var map = new Dictionary<Guid, IFiscalPrinter>();

        // A missing FiscalPrinters list is treated as empty, so the result is an empty map rather
        // than an exception.
        foreach (var p in config.FiscalPrinters ?? new List<FiscalPrinterDto>())
        {
            var device = CreateFiscalPrinter(p.Vendor, p.ConnectionType, p.Host, p.Port);
            // Uses indexer assignment, so if two entries share a PrinterConfigId the later device
            // replaces the earlier one.
            if (device is not null) map[p.PrinterConfigId] = device;
        }

        return map;
    }

    protected IFiscalPrinter? CreateFiscalPrinter(string? vendor, string? connectionType, string? host, int? port)
    {
        // Either value missing means nothing to build, and null is returned without logging.
        if (vendor is null || connectionType is null) return null;

        // Each case matches vendor and connection type together with ordinal, case-sensitive
        // string comparison. For example, Posnet with a connection other than TcpIp falls through
        // to default and is logged as unsupported.
        switch (vendor)
        {
            case "Posnet" when connectionType == "TcpIp":
            {
                // A whitespace-only host counts as missing, the same as null.
                if (string.IsNullOrWhiteSpace(host))
                {
                    _logger.LogWarning("Posnet TcpIp configured but FiscalHost is missing");
                    return null;
                }

                // When the configured port is null the device connects on 9100.
                _logger.LogInformation("Creating Posnet TCP fiscal printer at {Host}:{Port}", host, port ?? 9100);
                var p = _loggerFactory.CreateLogger<PosnetTcpPrinter>();
                return new PosnetTcpPrinter(host, port ?? 9100, p);
            }
            case "Novitus" when connectionType == "TcpIp":
            {
                if (string.IsNullOrWhiteSpace(host))
                {
                    _logger.LogWarning("Novitus TcpIp configured but FiscalHost is missing");
                    return null;
                }

                _logger.LogInformation("Creating Novitus TCP fiscal printer at {Host}:{Port}", host, port ?? 9100);
                var n = _loggerFactory.CreateLogger<NovitusTcpPrinter>();
                return new NovitusTcpPrinter(host, port ?? 9100, n);
            }
            case "Elzab" when connectionType == "TcpIp":
            {
                if (string.IsNullOrWhiteSpace(host))
                {
                    _logger.LogWarning("Elzab TcpIp configured but FiscalHost is missing");
                    return null;
                }

                _logger.LogInformation("Creating Elzab TCP fiscal printer at {Host}:{Port}", host, port ?? 9100);
                var e = _loggerFactory.CreateLogger<ElzabTcpPrinter>();
                return new ElzabTcpPrinter(host, port ?? 9100, e);
            }
            default:
                _logger.LogWarning("Unsupported fiscal printer: vendor={Vendor} connection={Conn}", vendor, connectionType);
                return null;
        }
    }

    /// <summary>
    /// Lazy iterator: printers are built only as the caller enumerates, and each new enumeration
    /// builds fresh instances. Printers that fail or are unsupported come back as null and are left
    /// out.
    /// </summary>
    public virtual IEnumerable<IKitchenPrinter> CreateKitchenPrinters(AgentConfigDto config)
    {
        foreach (var kp in config.KitchenPrinters)
        {
            var printer = CreateKitchenPrinter(kp);
            if (printer is not null)
                yield return printer;
        }
    }

    /// <summary>Builds a temporary printer for a one-off diagnostics print
    /// targeting a specific configured printer.</summary>
    public IKitchenPrinter? CreateFromTestData(TestPrintData info)
    {
        // Only vendors this factory builds itself are supported here.
        if (info.Vendor != EscPosVendor && info.Vendor != "Office")
        {
            _logger.LogWarning("TestPrint — unsupported vendor '{Vendor}', cannot create temporary printer", info.Vendor);
            return null;
        }

        // Reshapes the test data into a KitchenPrinterDto so the diagnostic print goes through the
        // same creation path and exception handling as configured printers. The station name
        // defaults to "test".
        var kp = new KitchenPrinterDto(
            info.StationName ?? "test", info.Vendor, info.ConnectionType, info.Host, info.Port,
            info.ComPort, null, info.CodePage, info.TextEncoding, info.PaperWidthMm);
        return CreateKitchenPrinter(kp);
    }

    protected IKitchenPrinter? CreateKitchenPrinter(KitchenPrinterDto kp)
    {
        try
        {
            return CreateKitchenPrinterCore(kp);
        }
        catch (Exception ex)
        {
            // A broken/unreachable printer must skip in isolation, never abort
            // the remaining printers or the whole startup.
            _logger.LogError(ex, "Failed to create kitchen printer station={Station} — printer skipped", kp.StationName);
            return null;
        }
    }

    private IKitchenPrinter? CreateKitchenPrinterCore(KitchenPrinterDto kp)
    {
        // Office is checked before the EscPos filter so that it isn't rejected as an unsupported
        // vendor.
        if (kp.Vendor == "Office") return CreateOfficePrinter(kp);

        if (kp.Vendor != EscPosVendor)
        {
            _logger.LogWarning("Unsupported kitchen printer vendor={Vendor} station={Station}", kp.Vendor, kp.StationName);
            return null;
        }

        // Only TcpIp is built here; every other EscPos connection type is passed to the platform
        // hook.
        if (kp.ConnectionType == "TcpIp")
        {
            if (kp.Host is null) { _logger.LogWarning("EscPos TcpIp — Host missing for station={Station}", kp.StationName); return null; }
            _logger.LogInformation("Creating EscPos TCP kitchen printer {Host}:{Port} station={Station}", kp.Host, kp.Port ?? 9100, kp.StationName);
            return new EscPosTcpKitchenPrinter(kp.StationName, kp.Host, kp.Port ?? 9100, kp.CodePage,
                _loggerFactory.CreateLogger<EscPosTcpKitchenPrinter>(), kp.TextEncoding, kp.PaperWidthMm);
        }

        return CreatePlatformKitchenPrinter(kp);
    }

    private IKitchenPrinter? CreateOfficePrinter(KitchenPrinterDto kp)
    {
        // Office printers need both TcpIp and a non-blank host. Anything else is logged with the
        // connection type actually received and then skipped.
        if (kp.ConnectionType != "TcpIp" || string.IsNullOrWhiteSpace(kp.Host))
        {
            _logger.LogWarning("Office printer station={Station} — only a network (TcpIp) connection with a host is supported, got {Conn}",
                kp.StationName, kp.ConnectionType);
            return null;
        }

        _logger.LogInformation("Creating office (PCL) TCP printer {Host}:{Port} station={Station}", kp.Host, kp.Port ?? 9100, kp.StationName);
        return new OfficeTcpPrinter(kp.StationName, kp.Host, kp.Port ?? 9100,
            _loggerFactory.CreateLogger<OfficeTcpPrinter>(), kp.TextEncoding, kp.PaperWidthMm);
    }

    /// <summary>Platform extension point: Serial/Usb kitchen printers.</summary>
    protected virtual IKitchenPrinter? CreatePlatformKitchenPrinter(KitchenPrinterDto kp)
    {
        // Base behaviour has no Serial or Usb support, so the printer is skipped with a warning
        // unless a subclass overrides this method.
        _logger.LogWarning("Unsupported connection type={Conn} for EscPos station={Station} — no platform factory registered",
            kp.ConnectionType, kp.StationName);
        return null;
    }
}
