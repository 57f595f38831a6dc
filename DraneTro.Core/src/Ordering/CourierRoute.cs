using DraneTro.Contracts.OnlineOrdering;

namespace DraneTro.Core.Ordering;

/// <summary>
/// One unassigned delivery as the dispatcher sees it: where it is, and when
/// someone told their customer it would be there.
/// </summary>
public sealed record RouteStop(
    Guid Id,
    GeoPoint Point,
    DateTime? DueAtUtc);

/// <summary>
/// A stop on a drawn route: where it falls in the order, and its ETA.
/// <see cref="IsLate"/> means that ETA is past its promise.
/// </summary>
public sealed record PlannedStop(
    Guid Id,
    int Number,
    DateTime EtaUtc,
    bool IsLate);

/// <summary>
/// Order and ETAs for one courier's deliveries, starting from a given point
/// and optional heading.
///
/// Each leg is priced from the straight-line distance, stretched to roads,
/// at the courier's pace; a handover takes three minutes. Order is exact
/// for up to eight stops and improved by 2-opt beyond that.
///
/// Self-driving couriers are priced at a slower pace than in-person ones.
/// </summary>
public static class CourierRoute
{
    /// <summary>
    /// Pace in km/h for in-person couriers; together with DetourFactor it turns metres into
    /// minutes, so changing either shifts every ETA and every cost.
    /// </summary>
    public const double KmPerHour = 22;       // delivery rider's pace
    /// <summary>
    /// Used only for SelfDriving; being lower than KmPerHour, the same leg is priced longer for
    /// that mode.
    /// </summary>
    public const double BikeKmPerHour = 15;   // self-driving pace
    public const double DetourFactor = 1.35;  // straight line -> roads
    public const double HandoverMinutes = 3;
    /// <summary>
    /// Each minute past a promise costs as much as two minutes of riding, so the planner will add
    /// up to two minutes of riding to save one late minute.
    /// </summary>
    public const double LatePenalty = 2;      // weight on minutes past the promise

    /// <summary>
    /// Added to a first leg that heads more than 90 degrees away from the
    /// courier's current heading.
    /// </summary>
    public const double TurnAroundMinutes = 2;

    /// <summary>
    /// At nine stops the search would cover 9! = 362,880 orders, so beyond eight the route is built
    /// greedily and then improved with 2-opt.
    /// </summary>
    public const int ExhaustiveUpTo = 8;

    public static double KmPerHourFor(CourierTravelMode mode) =>
        mode == CourierTravelMode.Bike ? BikeKmPerHour : KmPerHour;

    public static IReadOnlyList<PlannedStop> Plan(
        GeoPoint start,
        double? headingDegrees,
        IReadOnlyList<RouteStop> stops,
        DateTime utcNow,
        CourierTravelMode mode = CourierTravelMode.Car)
    {
        if (stops.Count == 0) return [];

        // Exhaustive search gives the lowest Cost order; the heuristic path gives a good order
        // with no such guarantee.
        var ordered = stops.Count <= ExhaustiveUpTo
            ? Exhaustive(start, headingDegrees, stops, utcNow, mode)
            : Improve(start, headingDegrees, NearestFirst(start, stops), utcNow, mode);

        return Schedule(start, headingDegrees, ordered, utcNow, mode);
    }

    /// <summary>
    /// ETAs for a route whose leg drive times were already priced upstream,
    /// one leg per stop, with a handover after each stop.
    ///
    /// Returns null when the number of legs does not match the stops.
    /// </summary>
    public static IReadOnlyList<PlannedStop>? ScheduleFromLegs(
        IReadOnlyList<RouteStop> ordered,
        IReadOnlyList<double> legSeconds,
        DateTime utcNow)
    {
        // One leg per stop is required; a mismatch yields null rather than a partial schedule.
        if (legSeconds.Count != ordered.Count) return null;

        var stops = new List<PlannedStop>(ordered.Count);
        var minutes = 0.0;

        for (var i = 0; i < ordered.Count; i++)
        {
            // Leg i runs up to stop i and already includes any handover before it is added; e.g.
            // legs of 600 s and 300 s give ETAs at 10 and 18 minutes.
            minutes += legSeconds[i] / 60;
            // SpecifyKind relabels the value as UTC without converting it, so callers must pass
            // times that are already UTC.
            var eta = DateTime.SpecifyKind(utcNow, DateTimeKind.Utc)
                              .AddMinutes(minutes);

            var stop = ordered[i];
            stops.Add(new PlannedStop(
                stop.Id,
                Number: i + 1,
                EtaUtc: eta,
                IsLate: stop.DueAtUtc is { } due &&
                        eta > DateTime.SpecifyKind(due, DateTimeKind.Utc)));

            minutes += HandoverMinutes;
        }

        return stops;
    }

    public static IReadOnlyList<PlannedStop> Schedule(
        GeoPoint start,
        double? headingDegrees,
        IReadOnlyList<RouteStop> ordered,
        DateTime utcNow,
        CourierTravelMode mode = CourierTravelMode.Car)
    {
        var stops = new List<PlannedStop>(ordered.Count);
        var from = start;
        var minutes = 0.0;

        for (var i = 0; i < ordered.Count; i++)
        {
            var stop = ordered[i];
            // Only the first leg is checked against the heading; after a stop the courier's
            // direction is unknown.
            minutes += LegMinutes(from, stop.Point, i == 0 ? headingDegrees : null, mode);

            var eta = DateTime.SpecifyKind(utcNow, DateTimeKind.Utc)
                              .AddMinutes(minutes);

            stops.Add(new PlannedStop(
                stop.Id,
                Number: i + 1,
                EtaUtc: eta,
                IsLate: stop.DueAtUtc is { } due &&
                        eta > DateTime.SpecifyKind(due, DateTimeKind.Utc)));

            minutes += HandoverMinutes;
            from = stop.Point;
        }

        return stops;
    }

    public static double Cost(
        GeoPoint start,
        double? headingDegrees,
        IReadOnlyList<RouteStop> ordered,
        DateTime utcNow,
        CourierTravelMode mode = CourierTravelMode.Car)
    {
        var cost = 0.0;
        var minutes = 0.0;
        var from = start;

        for (var i = 0; i < ordered.Count; i++)
        {
            var leg = LegMinutes(from, ordered[i].Point, i == 0 ? headingDegrees : null, mode);
            minutes += leg;

            // A leg's cost is its ride minutes plus weighted lateness at arrival; handover minutes
            // move later ETAs but are never charged themselves.
            cost += leg + LatePenalty * LateMinutes(ordered[i], utcNow, minutes);
            minutes += HandoverMinutes;
            from = ordered[i].Point;
        }

        return cost;
    }

    public static double DriveMinutes(GeoPoint from, GeoPoint to, CourierTravelMode mode = CourierTravelMode.Car)
    {
        var meters = DeliveryZoneGeometry.DistanceMeters(from, to);
        // E.g. 1,000 m straight becomes 1.35 km by road; at 22 km/h that is about 3.68 minutes.
        return meters * DetourFactor / 1000 / KmPerHourFor(mode) * 60;
    }

    /// <summary>
    /// Compass bearing of <paramref name="to"/> from <paramref name="from"/>,
    /// degrees clockwise from north.
    /// </summary>
    public static double BearingDegrees(GeoPoint from, GeoPoint to)
    {
        var lat1 = from.Lat * Math.PI / 180;
        var lat2 = to.Lat * Math.PI / 180;
        var dLng = (to.Lng - from.Lng) * Math.PI / 180;

        var y = Math.Sin(dLng) * Math.Cos(lat2);
        var x = Math.Cos(lat1) * Math.Sin(lat2)
              - Math.Sin(lat1) * Math.Cos(lat2) * Math.Cos(dLng);

        // Atan2 returns -180..180; adding 360 and taking % 360 maps the result to 0..360.
        return (Math.Atan2(y, x) * 180 / Math.PI + 360) % 360;
    }

    /// <summary>
    /// Drive minutes with a turn-around priced. A leg of at least fifty metres
    /// that heads more than 90 degrees away from the given heading is charged
    /// <see cref="TurnAroundMinutes"/> on top.
    /// </summary>
    private static double LegMinutes(GeoPoint from, GeoPoint to, double? headingDegrees, CourierTravelMode mode)
    {
        var minutes = DriveMinutes(from, to, mode);

        if (headingDegrees is not { } heading || !double.IsFinite(heading)) return minutes;
        // Under 50 m the bearing is unreliable, so no turn-around is charged.
        if (DeliveryZoneGeometry.DistanceMeters(from, to) < 50) return minutes;

        // Folds the difference into 0..180 whatever the sign or wrap; e.g. bearing 10 against
        // heading 350 gives 20.
        var delta = Math.Abs(((BearingDegrees(from, to) - heading) % 360 + 540) % 360 - 180);

        return delta > 90 ? minutes + TurnAroundMinutes : minutes;
    }

    private static double LateMinutes(RouteStop stop, DateTime utcNow, double minutesFromNow)
    {
        if (stop.DueAtUtc is not { } due) return 0;

        var eta = DateTime.SpecifyKind(utcNow, DateTimeKind.Utc).AddMinutes(minutesFromNow);
        return Math.Max(0, (eta - DateTime.SpecifyKind(due, DateTimeKind.Utc)).TotalMinutes);
    }

    private static IReadOnlyList<RouteStop> Exhaustive(
        GeoPoint start,
        double? heading,
        IReadOnlyList<RouteStop> stops,
        DateTime utcNow,
        CourierTravelMode mode)
    {
        // Seeding with the greedy order gives a finite bound from the start, so worse branches are
        // cut right away.
        var best = NearestFirst(start, stops);
        var bestCost = Cost(start, heading, best, utcNow, mode);
        var path = new List<RouteStop>(stops.Count);
        var used = new bool[stops.Count];

        void Visit(GeoPoint at, double minutes, double cost)
        {
            // Cost only rises along a path, so a partial route at or above the best full one can
            // be dropped.
            if (cost >= bestCost) return;

            if (path.Count == stops.Count)
            {
                bestCost = cost;
                best = [.. path];
                return;
            }

            for (var i = 0; i < stops.Count; i++)
            {
                if (used[i]) continue;

                var stop = stops[i];
                var leg = LegMinutes(at, stop.Point, path.Count == 0 ? heading : null, mode);
                var arrivesAt = minutes + leg;
                var stopCost = leg + LatePenalty * LateMinutes(stop, utcNow, arrivesAt);

                used[i] = true;
                path.Add(stop);
                // The handover is added to the clock before the next leg but left out of the cost,
                // as in Cost.
                Visit(stop.Point, arrivesAt + HandoverMinutes, cost + stopCost);
                path.RemoveAt(path.Count - 1);
                used[i] = false;
            }
        }

        Visit(start, 0, 0);
        return best;
    }

    private static List<RouteStop> NearestFirst(GeoPoint start, IReadOnlyList<RouteStop> stops)
    {
        var remaining = stops.ToList();
        var ordered = new List<RouteStop>(stops.Count);
        var at = start;

        while (remaining.Count > 0)
        {
            // Ties go to the first stop in input order, since MinBy keeps the first minimum.
            var next = remaining.MinBy(s => DeliveryZoneGeometry.DistanceMeters(at, s.Point))!;
            remaining.Remove(next);
            ordered.Add(next);
            at = next.Point;
        }

        return ordered;
    }

    private static IReadOnlyList<RouteStop> Improve(
        GeoPoint start,
        double? heading,
        List<RouteStop> order,
        DateTime utcNow,
        CourierTravelMode mode)
    {
        var cost = Cost(start, heading, order, utcNow, mode);
        const double epsilon = 1e-9;
        var improved = true;

        while (improved)
        {
            improved = false;
            for (var i = 0; i < order.Count - 1; i++)
            for (var j = i + 1; j < order.Count; j++)
            {
                // Reverses stops i..j in place; on no gain a second reversal restores the order,
                // so order is always the best found so far.
                order.Reverse(i, j - i + 1);
                var swept = Cost(start, heading, order, utcNow, mode);

                // The epsilon keeps floating-point noise from counting as a gain, which could
                // otherwise loop forever.
                if (swept < cost - epsilon)
                {
                    cost = swept;
                    improved = true;
                }
                else
                {
                    order.Reverse(i, j - i + 1);
                }
            }
        }

        return order;
    }
}
