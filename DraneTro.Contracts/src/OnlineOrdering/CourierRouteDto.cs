using DraneTro.Contracts.Order;

namespace DraneTro.Contracts.OnlineOrdering;

/// <summary>
/// One planned courier route, the payload behind the live map.
/// </summary>
/// <param name="Status">Where in the delivery the order stands (a finer grain than its <see cref="OrderStatus"/>).</param>
/// <param name="Path">The route path in stop order.</param>
/// <param name="Legs">Per-leg distance and duration along the path.</param>
public record CourierRouteDto(
    CourierRouteStatus Status,
    IReadOnlyList<GeoPoint> Path,
    IReadOnlyList<CourierRouteLegDto> Legs);
