using DraneTro.PrintAgent.Printers;

namespace DraneTro.Mobile.Infrastructure.Services.Printing;

/// <summary>
/// Opens a local printer connection over one transport. Network, Bluetooth SPP, and USB OTG
/// each implement this, so nothing above the transport has to know which one a printer uses.
/// </summary>
public interface IPrinterTransport
{
    /// <summary>The transport this provider opens. Used to pick the right one for a target.</summary>
    PrinterTransportKind Kind { get; }

    /// <summary>
    /// Builds the printer for a local target.
    /// </summary>
    IKitchenPrinter? Create(LocalPrinterTarget target);
}

/// <summary>
/// Dispatches to the transport that matches a target's <see cref="PrinterTransportKind"/>.
/// </summary>
public interface IPrinterTransportFactory
{
    /// <summary>The printer for <paramref name="target"/>, on whichever transport it uses.</summary>
    IKitchenPrinter? Create(LocalPrinterTarget target);

    /// <summary>True when a transport is registered that can reach this kind of printer.</summary>
    bool Supports(PrinterTransportKind kind);
}
