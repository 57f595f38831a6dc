using System.Collections.Generic;
using System.Linq;
using DraneTro.Contracts.Printer;

namespace DraneTro.Mobile.Infrastructure.Services.Printing;

/// <summary>The terminal's autonomous-printing setup, persisted on the device.</summary>
/// <remarks>
///   Stored as one JSON blob behind a single key via <c>IStorageService</c> and
///   re-serialised on each edit. It carries no versioning beyond the key suffix.
///   Every field is optional, so a missing or unreadable blob reads back as "off".
/// </remarks>
public sealed record AutonomousPrintSettings(
    bool Enabled = false,
    LocallyPrintedDocuments EnabledDocuments = LocallyPrintedDocuments.None,
    IReadOnlyList<LocalPrinterTarget>? Printers = null,
    IReadOnlyDictionary<string, string>? StationToPrinterId = null,
    string? DefaultPrinterId = null,
    FiscalPrinterTarget? FiscalPrinter = null) {

    /// <summary>Off - the default, and the state for a fresh install.</summary>
    public static readonly AutonomousPrintSettings Off = new();

    /// <summary>
    /// A null list reads as empty, so callers never need a null check; a fresh empty array is not
    /// allocated because the shared empty instance is used.
    /// </summary>
    public IReadOnlyList<LocalPrinterTarget> PrinterList => Printers ?? System.Array.Empty<LocalPrinterTarget>();

    /// <summary>
    /// A new empty dictionary is built on each read when no map is stored, so writes to it are
    /// never kept.
    /// </summary>
    public IReadOnlyDictionary<string, string> StationMap =>
        StationToPrinterId ?? new Dictionary<string, string>();

    /// <returns>
    ///   True when this terminal should print <paramref name="document"/> itself.
    ///   That needs three things: the feature is on, the document class is
    ///   enabled, and a printer for it is configured. A fiscal document needs
    ///   the fiscal printer; every other class needs at least one printer.
    /// </returns>
    public bool Handles(LocallyPrintedDocuments document) =>
        Enabled && EnabledDocuments.HasFlag(document) && document switch {
            LocallyPrintedDocuments.FiscalReceipt => FiscalPrinter is not null,
            _ => PrinterList.Count > 0,
        };

    /// <summary>The target a kitchen ticket should go to, or null when nothing
    /// can serve it - routing falls through to the default printer.</summary>
    public LocalPrinterTarget? ResolveForStation(string? stationName) {
        var printers = PrinterList;
        if (printers.Count == 0) return null;

        if (!string.IsNullOrWhiteSpace(stationName)) {
            // Station names match case-insensitively by a linear scan, so "Grill" and "grill" hit
            // the same entry; with duplicate keys differing only by case, the first in enumeration
            // order wins.
            var mapped = StationMap.FirstOrDefault(kv =>
                string.Equals(kv.Key, stationName, System.StringComparison.OrdinalIgnoreCase)).Value;
            // A mapping to an id no longer in the printer list is ignored rather than returning
            // null, so the ticket still reaches the default.
            if (!string.IsNullOrWhiteSpace(mapped) &&
                printers.FirstOrDefault(p => p.Id == mapped) is { } mappedPrinter) return mappedPrinter;
        }

        return ResolveDefault();
    }

    /// <summary>The printer everything unrouted falls back to.</summary>
    public LocalPrinterTarget? ResolveDefault() {
        var printers = PrinterList;
        if (printers.Count == 0) return null;

        // An unknown or stale default id falls through to the first printer instead of failing.
        if (!string.IsNullOrWhiteSpace(DefaultPrinterId) &&
            printers.FirstOrDefault(p => p.Id == DefaultPrinterId) is { } preferred) return preferred;

        // Safe to index because the empty case returned above; list order therefore decides the
        // fallback.
        return printers[0];
    }
}
