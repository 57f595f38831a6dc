using DraneTro.Contracts.Order;

namespace DraneTro.Contracts.OnlineOrdering;

/// <summary>
/// The online-ordering rules the settings page, the guest's checkout, the till and the queue
/// share: links and embedding, delivery zones and fees, lead time and slots, busy mode and the
/// state of an order.
/// </summary>
public static class OnlineOrderingRules
{
    /// <summary>The last-order setting ends at most this many minutes before closing.</summary>
    public const int MaxLastOrderMinutes = 240;

    /// <summary>Orders open at most a day before opening.</summary>
    public const int MaxOrdersFromMinutes = 1440;

    /// <summary>A drawn zone has at most this many corners.</summary>
    public const int MaxPolygonCorners = 200;

    /// <summary>A requested refund the provider has not confirmed within this time needs a look.</summary>
    public const int RefundConfirmMinutes = 15;

    private static readonly TimeSpan Quarter = TimeSpan.FromMinutes(15);

    /// <summary>The extra minutes busy mode offers; zero switches it off.</summary>
    public static IReadOnlyList<int> BusyChoices { get; } = [0, 10, 15, 20, 30, 45, 60];

    /// <summary>An optional link is safe when empty or an absolute http(s) address.</summary>
    public static bool IsSafeLink(string? url)
    {
        if (string.IsNullOrWhiteSpace(url))
        {
            return true;
        }
        return Uri.TryCreate(url.Trim(), UriKind.Absolute, out var uri)
            && (uri.Scheme == Uri.UriSchemeHttps || uri.Scheme == Uri.UriSchemeHttp)
            && uri.Host.Length > 0;
    }

    /// <summary>The first problem with the ordering window settings, or null.</summary>
    public static string? WindowSettingsProblem(OnlineOrderingSettingsDto s)
    {
        if (s.OrdersFromMinutesBeforeOpening is < 0 or > MaxOrdersFromMinutes)
        {
            return "orders from";
        }
        return s.LastOrderMinutesBeforeClosing is < 0 or > MaxLastOrderMinutes ? "last order" : null;
    }

    /// <summary>The first zone that could never hold a place, or null when every zone can.</summary>
    public static string? ZoneGeometryProblem(OnlineOrderingSettingsDto s)
    {
        if (s.VenueLocation is { } venue && !DeliveryZoneGeometry.IsValid(venue))
        {
            return "venue location";
        }
        foreach (var zone in s.Zones)
        {
            switch (zone.Kind)
            {
                case DeliveryZoneKind.Radius:
                    if (s.VenueLocation is null)
                    {
                        return "venue location";
                    }
                    if (zone.RadiusMeters is not > 0)
                    {
                        return "zone radius";
                    }
                    break;
                case DeliveryZoneKind.Polygon:
                    var corners = DeliveryZoneGeometry.Open(zone.Polygon);
                    if (corners.Count is < 3 or > MaxPolygonCorners || !corners.All(DeliveryZoneGeometry.IsValid))
                    {
                        return "zone polygon";
                    }
                    break;
            }
        }
        return null;
    }

    /// <summary>A stored busy pause is one of the offered lengths.</summary>
    public static bool IsValidBusy(OnlineBusyDto busy) => busy.Minutes > 0 && BusyChoices.Contains(busy.Minutes);

    /// <summary>
    /// The bare host of a typed domain or address: lower case, without scheme, path, port or a
    /// trailing dot. Empty when nothing is left.
    /// </summary>
    public static string NormalizeHost(string? text)
    {
        var host = text?.Trim().ToLowerInvariant() ?? string.Empty;
        var scheme = host.IndexOf("://", StringComparison.Ordinal);
        if (scheme >= 0)
        {
            host = host[(scheme + 3)..];
        }
        var end = host.IndexOfAny(['/', '?', '#']);
        if (end >= 0)
        {
            host = host[..end];
        }
        var at = host.LastIndexOf('@');
        if (at >= 0)
        {
            host = host[(at + 1)..];
        }
        var port = host.IndexOf(':');
        if (port >= 0)
        {
            host = host[..port];
        }
        return host.TrimEnd('.');
    }

    /// <summary>
    /// Whether the page may show inside <paramref name="host"/>: no host or no listed domains
    /// allow it; otherwise the host must be a listed domain or a subdomain of one.
    /// </summary>
    public static bool IsEmbedHostAllowed(IReadOnlyList<string> allowed, string? host)
    {
        if (host is null || allowed.Count == 0)
        {
            return true;
        }
        var name = NormalizeHost(host);
        return name.Length > 0 && allowed
            .Select(NormalizeHost)
            .Any(d => d.Length > 0 && (name == d || name.EndsWith("." + d, StringComparison.Ordinal)));
    }

    /// <summary>
    /// The zone a place falls in, or null. Drawn zones (radius around the venue, polygon) test the
    /// point as <see cref="DeliveryZoneGeometry"/> does; postal-code zones test the postal code,
    /// or the city when the zone lists no postal codes. Where several zones claim the place the
    /// smallest wins, a postal-code zone counting as the largest; ties keep the zones' order.
    /// </summary>
    public static DeliveryZoneDto? FindZone(
        IReadOnlyList<DeliveryZoneDto> zones, string? postalCode, string? city, GeoPoint? point, GeoPoint? venue)
    {
        var at = point is { } p && DeliveryZoneGeometry.IsValid(p) ? p : null;
        var centre = venue is { } v && DeliveryZoneGeometry.IsValid(v) ? v : null;
        DeliveryZoneDto? best = null;
        var bestArea = double.PositiveInfinity;
        foreach (var zone in zones)
        {
            var claims = zone.Kind == DeliveryZoneKind.PostalCodes
                ? MatchesPlace(zone, postalCode, city)
                : at is not null && DeliveryZoneGeometry.Contains(zone, at, centre);
            if (!claims)
            {
                continue;
            }
            var area = DeliveryZoneGeometry.AreaSquareMeters(zone);
            if (best is null || area < bestArea)
            {
                (best, bestArea) = (zone, area);
            }
        }
        return best;
    }

    /// <summary>The zone the address check found, when the address can be delivered to.</summary>
    public static DeliveryZoneDto? ZoneOf(DeliveryCheckDto? check) =>
        check is { Status: DeliveryCheckStatus.InZone }
            ? new DeliveryZoneDto(
                check.ZoneName,
                string.IsNullOrWhiteSpace(check.PostalCode) ? [] : [check.PostalCode],
                string.IsNullOrWhiteSpace(check.City) ? [] : [check.City],
                check.Fee, check.MinimumOrder, check.FreeDeliveryFrom, check.EstimatedMinutes)
            : null;

    /// <summary>The zone's fee, nothing once the subtotal reaches its free-delivery threshold.</summary>
    public static decimal DeliveryFee(DeliveryZoneDto zone, decimal subtotal) =>
        zone.FreeDeliveryFrom is > 0 and var free && subtotal >= free ? 0m : Math.Max(0m, zone.Fee);

    /// <summary>Whether the zone lists postal codes; then its cities don't count.</summary>
    public static bool HasPostalCodes(DeliveryZoneDto zone) => zone.PostalCodes.Any(c => !string.IsNullOrWhiteSpace(c));

    /// <summary>Whether delivery is charged: it needs a fee line and a zone with a fee.</summary>
    public static bool ChargesDeliveryFee(OnlineOrderingSettingsDto s) =>
        s.DeliveryFeeModifierId is not null && s.Zones.Any(z => z.Fee > 0);

    /// <summary>The earliest pickup slot: <paramref name="leadMinutes"/> after the base time, rounded up to the 15-minute grid, in UTC.</summary>
    public static DateTime EarliestSlot(int leadMinutes, DateTime baseUtc)
    {
        var t = DateTime.SpecifyKind(baseUtc, DateTimeKind.Utc).AddMinutes(Math.Max(0, leadMinutes));
        var remainder = t.Ticks % Quarter.Ticks;
        return remainder == 0 ? t : new DateTime(t.Ticks - remainder, DateTimeKind.Utc).Add(Quarter);
    }

    /// <summary>Minutes until an order placed now is ready, or at the door for a delivery.</summary>
    public static int LeadMinutes(int defaultPrepMinutes, OnlineFulfillment fulfillment, DeliveryZoneDto? zone, int busyMinutes) =>
        Math.Max(0, defaultPrepMinutes) + Math.Max(0, busyMinutes)
        + (fulfillment == OnlineFulfillment.Delivery ? Math.Max(0, zone?.EstimatedMinutes ?? 0) : 0);

    /// <summary>The extra minutes busy mode adds now: none once its end has passed.</summary>
    public static int BusyMinutes(OnlineBusyDto? busy, DateTime utcNow) =>
        busy is { Minutes: > 0 } b && (b.Until is not { } until
            || DateTime.SpecifyKind(until, DateTimeKind.Utc) > DateTime.SpecifyKind(utcNow, DateTimeKind.Utc))
            ? b.Minutes
            : 0;

    /// <summary>The order is accepted but the kitchen's start time has not come yet.</summary>
    public static bool IsKitchenWaiting(DateTime? kitchenStartAt, DateTime utcNow) =>
        kitchenStartAt is { } start
        && DateTime.SpecifyKind(start, DateTimeKind.Utc) > DateTime.SpecifyKind(utcNow, DateTimeKind.Utc);

    /// <summary>
    /// Whole minutes an order is late for the venue's next step: accepting it by its accept-by
    /// time, or having it ready by its estimate. Null when nothing is late.
    /// </summary>
    public static int? OverdueMinutes(OnlineOrderDto o, DateTime utcNow)
    {
        DateTime? due = o.State switch
        {
            OnlineOrderState.AwaitingAcceptance => o.AcceptBy,
            OnlineOrderState.Accepted => o.EstimatedReadyAt,
            _ => null,
        };
        if (due is not { } d)
        {
            return null;
        }
        var late = (DateTime.SpecifyKind(utcNow, DateTimeKind.Utc) - DateTime.SpecifyKind(d, DateTimeKind.Utc)).TotalMinutes;
        return late >= 1 ? (int)Math.Floor(late) : null;
    }

    /// <summary>The order still moves on: it is neither finished, refused, lapsed nor left uncollected.</summary>
    public static bool IsOpen(OnlineOrderState state) => state is OnlineOrderState.AwaitingPayment
        or OnlineOrderState.AwaitingAcceptance or OnlineOrderState.Accepted
        or OnlineOrderState.Ready or OnlineOrderState.OutForDelivery;

    /// <summary>
    /// The kitchen refused the order and it waits to be accepted again, or it refused a line that
    /// nobody has acknowledged yet.
    /// </summary>
    public static bool HasKitchenRejection(OnlineOrderDto o) =>
        (o.KitchenRejected && o.State == OnlineOrderState.AwaitingAcceptance)
        || o.Lines.Any(l => l.Status == OrderItemStatus.Rejected && !l.RejectionAcknowledged && !l.IsDeliveryFee);

    /// <summary>A failed refund, or one asked for that the provider has not confirmed in time.</summary>
    public static bool IsRefundUnconfirmed(OnlineRefundStatus status, DateTime? requestedAt, DateTime utcNow) => status switch
    {
        OnlineRefundStatus.Failed => true,
        OnlineRefundStatus.Pending or OnlineRefundStatus.Requested => requestedAt is { } at
            && DateTime.SpecifyKind(utcNow, DateTimeKind.Utc) - DateTime.SpecifyKind(at, DateTimeKind.Utc)
                >= TimeSpan.FromMinutes(RefundConfirmMinutes),
        _ => false,
    };

    /// <summary>
    /// The refund choices when a guest never collected: with money paid online, a full or a
    /// partial refund (partial only once the order is paid up) or none; with nothing paid, none.
    /// </summary>
    public static IReadOnlyList<OnlineNoShowRefund> NotCollectedRefunds(decimal refundable, bool paid, decimal balanceDue)
    {
        if (refundable <= 0)
        {
            return [OnlineNoShowRefund.None];
        }
        return paid && balanceDue <= 0
            ? [OnlineNoShowRefund.Full, OnlineNoShowRefund.Partial, OnlineNoShowRefund.None]
            : [OnlineNoShowRefund.Full, OnlineNoShowRefund.None];
    }

    /// <summary>
    /// The queue's counters. Orders with a kitchen rejection or left uncollected and not yet
    /// closed are problems and stay out of the other counts. A courier counts deliveries only.
    /// </summary>
    public static OnlineOrderCountsDto Count(IReadOnlyCollection<OnlineOrderDto> orders, bool courierOnly)
    {
        int awaiting = 0, inProgress = 0, ready = 0, inDelivery = 0, kitchenRejected = 0, notCollected = 0;
        DateTime? latest = null;
        foreach (var o in orders)
        {
            if (courierOnly && o.Fulfillment != OnlineFulfillment.Delivery)
            {
                continue;
            }
            if (HasKitchenRejection(o))
            {
                kitchenRejected++;
                continue;
            }
            switch (o.State)
            {
                case OnlineOrderState.AwaitingAcceptance:
                    awaiting++;
                    break;
                case OnlineOrderState.Accepted:
                    inProgress++;
                    break;
                case OnlineOrderState.Ready:
                    ready++;
                    continue;
                case OnlineOrderState.OutForDelivery:
                    inDelivery++;
                    continue;
                case OnlineOrderState.NotCollected when o.NotCollectedRefund is null:
                    notCollected++;
                    continue;
                default:
                    continue;
            }
            if (latest is null || o.CreatedAt > latest)
            {
                latest = o.CreatedAt;
            }
        }
        return new OnlineOrderCountsDto(awaiting, inProgress, ready, kitchenRejected + notCollected,
            latest, inDelivery, kitchenRejected);
    }

    private static bool MatchesPlace(DeliveryZoneDto zone, string? postalCode, string? city)
    {
        if (HasPostalCodes(zone))
        {
            var code = PostalKey(postalCode);
            return code.Length > 0 && zone.PostalCodes.Any(c => PostalKey(c) == code);
        }
        var town = city?.Trim() ?? string.Empty;
        return town.Length > 0 && zone.Cities.Any(c => string.Equals(c.Trim(), town, StringComparison.CurrentCultureIgnoreCase));
    }

    private static string PostalKey(string? code) =>
        new((code ?? string.Empty).Where(char.IsLetterOrDigit).Select(char.ToUpperInvariant).ToArray());
}
