/*
 * Declares the result shapes of printer discovery: network hosts with ports, serial ports,
 * installed printer names, USB devices and an optional error.
 */
using DraneTro.PrintAgent.Models;

namespace DraneTro.PrintAgent.Services;

public sealed record FoundPrinter(string Host, int Port);
public sealed record UsbDevice(string VendorId, string ProductId, string Name);

public sealed record DiscoveryResult(
    List<FoundPrinter> Printers,
    List<string> ComPorts,
    List<string> InstalledPrinters,
    List<UsbDevice> UsbDevices,
    string? Error
);
