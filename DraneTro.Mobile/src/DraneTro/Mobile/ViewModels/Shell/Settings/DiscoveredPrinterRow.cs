/*
 * Wraps one discovery hit for display. TCP printers show host and port, and other kinds show their
 * address or an empty string. The kind maps to a fixed label, and the settings screen sets
 * IsAlreadyAdded, which notifies the view.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Mobile.Infrastructure.Services.Printing;

namespace DraneTro.Mobile.ViewModels.Shell.Settings;

/// <summary>One discovery hit in the sheet, tagged if already bookmarked.</summary>
public partial class DiscoveredPrinterRow(DiscoveredPrinter printer) : ObservableObject
{
    public DiscoveredPrinter Printer { get; } = printer;
    public string Name => Printer.Name;

    public string Detail => Printer.Kind == PrinterTransportKind.Tcp
        ? $"{Printer.Host}:{Printer.Port}"
        : Printer.Address ?? string.Empty;

    public string KindLabel => Printer.Kind switch
    {
        PrinterTransportKind.Tcp => "Wi-Fi",
        PrinterTransportKind.Bluetooth => "Bluetooth",
        PrinterTransportKind.Usb => "USB",
        _ => string.Empty,
    };

    [ObservableProperty] private bool _isAlreadyAdded;
}
