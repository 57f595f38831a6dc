using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.OnlineOrdering;

/// <summary>A latitude/longitude point, in degrees. Used for the venue location and
/// a drawn service-zone corner.</summary>
public record GeoPoint(double Lat, double Lng);

/// <summary>A delivery zone with its fee, minimum order and estimated delivery time.</summary>
public record DeliveryZoneDto(
    [property: Required] string Name,
    IReadOnlyList<string> PostalCodes,
    IReadOnlyList<string> Cities,
    decimal Fee,
    decimal MinimumOrder,
    decimal? FreeDeliveryFrom,
    int EstimatedMinutes,
    DeliveryZoneKind Kind = DeliveryZoneKind.PostalCodes,
    int? RadiusMeters = null,
    IReadOnlyList<GeoPoint>? Polygon = null);
