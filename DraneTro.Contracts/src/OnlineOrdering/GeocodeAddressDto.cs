namespace DraneTro.Contracts.OnlineOrdering;

/// <summary>Ergebnis der Geokodierung.</summary>
public record GeocodeAddressDto(
    GeocodeStatus Status,
    GeoPoint? Point,
    string? DisplayName);
