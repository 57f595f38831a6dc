namespace DraneTro.Mobile.Infrastructure.Services.Printing;

/// <summary>
/// A printer one discovery source found. Network hits carry <paramref name="Host"/> and
/// <paramref name="Port"/>; the other kinds carry <paramref name="Address"/>.
/// </summary>
public sealed record DiscoveredPrinter(
    string Name,
    PrinterTransportKind Kind,
    string? Host = null,
    int? Port = null,
    string? DefaultStationName = null,
    string? Model = null,
    string? Address = null);
