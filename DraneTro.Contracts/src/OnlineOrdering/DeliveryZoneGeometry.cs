namespace DraneTro.Contracts.OnlineOrdering;

/// <summary>
/// Decides whether a place is inside a delivery zone. Kept <b>identical</b> to the browser's
/// geometry and to <see cref="OnlineOrderingRules.FindZone"/>, so that choosing an address and
/// accepting the order can never disagree about which zone - or whether there is one at all.
/// </summary>
public static class DeliveryZoneGeometry
{
    /// <summary>
    /// Mean radius of the earth. The area and the in/out test take this same value, or a great
    /// circle drawn around a point would enclose more or less area than the zone is meant to
    /// cover.
    /// </summary>
    private const double EarthRadiusMeters = 6_371_008.8;

    /// <summary>
    /// Whether these are real coordinates - finite, and within the ranges of latitude and
    /// longitude.
    /// </summary>
    public static bool IsValid(GeoPoint p)
    {
        // NaN fails every comparison, so the finite checks come first and reject NaN or infinity
        // before the range tests.
        return double.IsFinite(p.Lat) && double.IsFinite(p.Lng) && p.Lat is >= -90 and <= 90 && p.Lng is >= -180 and <= 180;
    }

    /// <summary>Distance in metres, haversine.</summary>
    public static double DistanceMeters(GeoPoint a, GeoPoint b)
    {
        var dLat = ToRadians(b.Lat - a.Lat);
        var dLng = ToRadians(b.Lng - a.Lng);
        // h is the haversine term, from 0 for the same point to 1 for antipodal points.
        var h = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) + Math.Cos(ToRadians(a.Lat)) * Math.Cos(ToRadians(b.Lat)) * Math.Sin(dLng / 2) * Math.Sin(dLng / 2);
        // Rounding can push sqrt(h) a hair above 1, where Asin would return NaN; clamping keeps
        // antipodes at half the circumference.
        return 2 * EarthRadiusMeters * Math.Asin(Math.Min(1, Math.Sqrt(h)));
    }

    /// <summary>
    /// The polygon as it is open: if it is already closed - which GeoJSON reads as exactly this -
    /// the closing point is not one more corner, or the ray test would count the same edge twice
    /// (coming and going along it, so counting nothing) and a drawn zone would have no corner of
    /// its own at its last vertex.
    /// </summary>
    public static IReadOnlyList<GeoPoint> Open(IReadOnlyList<GeoPoint>? polygon)
    {
        if (polygon is null || polygon.Count == 0)
        {
            return [];
        }

        // A single point is left alone, so a one-corner list stays one corner rather than becoming
        // empty.
        return polygon.Count > 1 && polygon[0] == polygon[^1]
            ? polygon.Take(polygon.Count - 1).ToList()
            : polygon;
    }

    /// <summary>
    /// Whether a point is inside a polygon, ray-casting. Points on an edge are not expected and
    /// count either way - a drawn edge passes through no road, so it decides nothing that matters.
    /// </summary>
    public static bool IsInPolygon(GeoPoint point, IReadOnlyList<GeoPoint>? polygon)
    {
        var points = Open(polygon);
        // Fewer than three corners enclose nothing, so degenerate or empty zones contain no point.
        if (points.Count < 3)
        {
            return false;
        }

        var inside = false;
        for (var i = 0; i < points.Count; i++)
        {
            // j is the previous corner, wrapping to the last, so the edge from the last corner
            // back to the first is tested too.
            var j = i == 0 ? points.Count - 1 : i - 1;
            // Exactly one endpoint strictly above the point's latitude, so horizontal edges never
            // cross and the division below never divides by zero.
            var crossesRay = points[i].Lat > point.Lat != points[j].Lat > point.Lat;
            // Longitude where the edge meets the point's latitude; each crossing east of the point
            // flips inside.
            if (crossesRay && point.Lng < (points[j].Lng - points[i].Lng) * (point.Lat - points[i].Lat) / (points[j].Lat - points[i].Lat) + points[i].Lng)
            {
                inside = !inside;
            }
        }

        return inside;
    }

    public static bool Contains(DeliveryZoneDto zone, GeoPoint point, GeoPoint? venue)
    {
        return zone.Kind switch
        {
            DeliveryZoneKind.Radius => venue is { } centre && zone.RadiusMeters is > 0 and var radius && DistanceMeters(centre, point) <= radius,
            DeliveryZoneKind.Polygon => IsInPolygon(point, zone.Polygon),
            _ => false,
        };
    }

    /// <summary>
    /// Roughly the ground the zone covers. Where two zones could claim a place, the smaller wins:
    /// it is the more local answer - which is why a zone drawn inside another is drawn inside it.
    /// </summary>
    public static double AreaSquareMeters(DeliveryZoneDto zone)
    {
        switch (zone.Kind)
        {
            case DeliveryZoneKind.Radius:
                // Measured from the venue, which is the same for every zone that counts - a zone
                // with no radius counts as endless, so it never takes a place from one drawn
                // round the venue.
                return zone.RadiusMeters is > 0 and var radius ? Math.PI * radius * radius : double.MaxValue;

            case DeliveryZoneKind.Polygon:
                var points = Open(zone.Polygon);
                if (points.Count < 3)
                {
                    return double.MaxValue;
                }

                // Spread flat about the middle of the zone first, so that a degree of longitude
                // is not counted at the same value as a degree of latitude.
                var lat0 = ToRadians(points.Average(p => p.Lat));
                // Longitude shrinks by the cosine of the mean latitude; at 60 degrees a degree of
                // longitude counts half a degree of latitude.
                double X(GeoPoint p) => ToRadians(p.Lng) * Math.Cos(lat0) * EarthRadiusMeters;
                double Y(GeoPoint p) => ToRadians(p.Lat) * EarthRadiusMeters;
                var twice = 0.0;
                for (var i = 0; i < points.Count; i++)
                {
                    var j = i == 0 ? points.Count - 1 : i - 1;
                    // Shoelace sum over each edge; its sign depends on winding direction, hence
                    // the absolute value below.
                    twice += X(points[j]) * Y(points[i]) - X(points[i]) * Y(points[j]);
                }

                return Math.Abs(twice) / 2;

            default:
                // An unknown kind sorts last, like a zone with no size.
                return double.MaxValue;
        }
    }

    private static double ToRadians(double degrees)
    {
        return degrees * Math.PI / 180;
    }
}
