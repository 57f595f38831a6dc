namespace DraneTro.Contracts.OnlineOrdering;

/// <summary>Ergebnis der Zustellbarkeitsprüfung.</summary>
public record DeliveryCheckDto(
    DeliveryCheckStatus Status,
    string ZoneName,
    decimal Fee,
    decimal MinimumOrder,
    decimal? FreeDeliveryFrom,
    int EstimatedMinutes,
    string? PostalCode = null,
    string? City = null);
