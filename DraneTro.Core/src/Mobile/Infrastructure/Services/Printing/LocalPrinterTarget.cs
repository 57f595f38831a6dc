namespace DraneTro.Mobile.Infrastructure.Services.Printing;

/// <summary>
/// One printer this device prints to: a row seeded from the server's printer list
/// (<paramref name="ServerPrinterConfigId"/> set) or one added on this device only.
/// </summary>
/// <param name="Id">Stable key that station routes and the default printer refer to.</param>
/// <param name="Host">Network printers: the address to connect to.</param>
/// <param name="Address">Bluetooth, USB and installed printers: the device address or queue name.</param>
public sealed record LocalPrinterTarget(
    string Id,
    string Name,
    PrinterTransportKind Kind,
    Guid? ServerPrinterConfigId = null,
    string? Host = null,
    int? Port = null,
    string? Address = null,
    byte? CodePage = null,
    int? TextEncoding = null,
    int? PaperWidthMm = null)
{
    /// <summary>
    /// True when the target names somewhere to connect: a host (and a valid port, when one is
    /// given) for a network printer, an address for every other kind.
    /// </summary>
    public bool IsReachableInPrinciple => Kind == PrinterTransportKind.Tcp
        ? !string.IsNullOrWhiteSpace(Host) && Port is null or (> 0 and <= 65535)
        : !string.IsNullOrWhiteSpace(Address);

    /// <summary>
    /// True for a printer the server knows, which the shared print agent can still reach when
    /// this device cannot; a printer paired with this device only has no such fallback.
    /// </summary>
    public bool CanFallBackToSharedAgent => ServerPrinterConfigId.HasValue;
}
