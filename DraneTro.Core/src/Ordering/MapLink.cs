using System.Globalization;
using DraneTro.Contracts.OnlineOrdering;

namespace DraneTro.Core.Ordering;

/// <summary>
/// Map links for the courier: a place, the way to one drop, and a route through several. Real
/// coordinates are used where there are some; the address text is searched otherwise.
/// </summary>
public static class MapLink
{
    private const string Base = "https://www.google.com/maps/";

    /// <summary>Directions take at most ten stops: nine waypoints and the destination.</summary>
    public const int MaxRouteStops = 10;

    public static string For(GeoPoint? point, OnlineDeliveryAddressDto? address)
        => Base + "search/?api=1&query=" + Target(point, address);

    public static string DirectionsTo(GeoPoint? point, OnlineDeliveryAddressDto? address, CourierTravelMode mode)
        => Base + "dir/?api=1&destination=" + Target(point, address) + "&travelmode=" + Mode(mode);

    /// <summary>The route through the stops in order; stops without coordinates are left out.</summary>
    public static string Route(IReadOnlyList<GeoPoint?> stops, CourierTravelMode mode)
    {
        var points = stops.OfType<GeoPoint>().Where(DeliveryZoneGeometry.IsValid).Take(MaxRouteStops).ToList();
        if (points.Count == 0) return Base;
        var link = Base + "dir/?api=1&destination=" + Coordinates(points[^1]) + "&travelmode=" + Mode(mode);
        return points.Count == 1
            ? link
            : link + "&waypoints=" + Uri.EscapeDataString(string.Join('|', points.Take(points.Count - 1).Select(Coordinates)));
    }

    private static string Target(GeoPoint? point, OnlineDeliveryAddressDto? address)
        => point is { } p && DeliveryZoneGeometry.IsValid(p)
            ? Coordinates(p)
            : Uri.EscapeDataString(AddressText(address));

    private static string Coordinates(GeoPoint p)
        => p.Lat.ToString("0.######", CultureInfo.InvariantCulture) + "," + p.Lng.ToString("0.######", CultureInfo.InvariantCulture);

    /// <summary>"Street 12, 00-001 City"; the apartment and instructions do not help a map.</summary>
    private static string AddressText(OnlineDeliveryAddressDto? a)
        => a is null
            ? string.Empty
            : string.Join(", ", new[] { $"{a.Street} {a.HouseNumber}".Trim(), $"{a.PostalCode} {a.City}".Trim() }
                .Where(s => s.Length > 0));

    /// <summary>By bike, on foot, or by car, which is the default.</summary>
    private static string Mode(CourierTravelMode mode) => mode.ToString() switch
    {
        "Bike" or "Bicycle" => "bicycling",
        "InPerson" or "Walk" or "Walking" => "walking",
        _ => "driving",
    };
}
