namespace DraneTro.Contracts.OnlineOrdering;

using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

/// <summary>Streckenberechnung über die angegebenen Punkte.</summary>
public record CourierRouteRequest(
    CourierTravelMode Mode,
    [Required] IReadOnlyList<GeoPoint> Points);
