// Stand-in for the DraneTro server (see Program.cs): online ordering, as the guest's storefront places an order
// and the staff queue works it through, from the venue's own "online.ordering" setting and catalog. Delivery
// zones are matched by postal code or city: the map service (geocoding, roads) can't be had and answers that it
// is unavailable, and so does online payment (a payment provider: its credentials are kept, its test fails). The
// till checks a delivery address as the storefront does. No SMS is sent to guests, so none is counted.
// The QR menu: the public menu and tables from the venue's catalog and floor plans, and the guest's order at a
// table. Delivery platforms: see DeliveryRoutes.
using System.Security.Cryptography;
using System.Text.Json;
using DraneTro.Contracts.Catalog;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Delivery;
using DraneTro.Contracts.Identity;
using DraneTro.Contracts.OnlineOrdering;
using DraneTro.Contracts.Order;
using DraneTro.Contracts.Public;
using DraneTro.Contracts.TMS;
using static DraneTro.ServerStandIn.StandIn;

namespace DraneTro.ServerStandIn;

public static class OnlineRoutes
{
    const string Public = "/api/public/online-orders/by-slug/{slug}";

    public static void Map(WebApplication app, State state)
    {
        app.MapGet(Public + "/config", (string slug) => Guest(state, slug, org => Ok(Config(state, org))));
        app.MapPost(Public + "/delivery-check", (string slug, DeliveryCheckRequest req) => Guest(state, slug, org => CheckDelivery(state, org, req)));
        app.MapPost(Public + "/quote", (string slug, PlaceOnlineOrderRequest req) => Guest(state, slug, org => Quote(state, org, req)));
        app.MapPost(Public + "/slots", (string slug, PublicSlotsRequest req) => Guest(state, slug, org => Ok(Slots(state, org, req))));
        app.MapPost(Public, (string slug, PlaceOnlineOrderRequest req) => Guest(state, slug, org => Place(state, org, req)));
        app.MapGet(Public + "/status/{token}", (string slug, string token) => Guest(state, slug, org =>
            ByToken(state, org, token) is { } o ? Ok(Status(state, org, o)) : NotFound(ErrorCode.OnlineOrderNotFound)));
        // A short link's code is the start of the order's status token.
        app.MapGet(Public + "/s/{code}", (string slug, string code) => Guest(state, slug, org =>
            Tokens(state, org).Keys.FirstOrDefault(t => code.Length >= 6 && t.StartsWith(code, StringComparison.Ordinal)) is { } token
                ? Ok(new PublicShortLinkDto(token)) : NotFound(ErrorCode.OnlineOrderNotFound)));

        // The QR menu: the catalog as guests see it, on the channel asked for, and the tables of every floor plan.
        app.MapGet("/api/public/menu/slug/{slug}", (string slug, PublicMenuChannel? channel) => Guest(state, slug, org => Ok(Menu(state, org, channel))));
        app.MapGet("/api/public/tables/{organizationId:guid}", (Guid organizationId) =>
        {
            lock (state.Gate)
                return state.Orgs.FirstOrDefault(o => o.Dto.Id == organizationId) is { } org
                    ? Ok(FloorPlans(state, org).SelectMany(p => p.Tables.Select(t => new PublicTableDto(t.Id, t.Name, p.Id, p.Name))).ToList())
                    : NotFound(ErrorCode.OrganizationNotFound);
        });
        app.MapGet("/api/tms/floor-plans", (HttpContext ctx) => { lock (state.Gate) return Ok(FloorPlans(state, SessionOf(ctx).Org)); });
        app.MapPost("/api/tms/floor-plans/{id:guid}/tables", (HttpContext ctx, Guid id, CreateTableRequest req) =>
        {
            var org = SessionOf(ctx).Org;
            lock (state.Gate)
            {
                var tables = state.List<FloorTableDto>(org, $"/api/tms/floor-plans/{id}/tables");
                var table = new FloorTableDto(Guid.NewGuid(), id, req.Name, req.Guests, req.Shape, req.X, req.Y);
                tables.Add(table);
                state.Save(org, $"/api/tms/floor-plans/{id}/tables", tables);
                return Ok(table);
            }
        });
        // A guest's order from the QR menu: priced from the catalog, not from what the guest's page sent.
        app.MapPost("/api/public/orders", (CreateAnonymousOrderRequest req) =>
        {
            lock (state.Gate)
            {
                if (state.Orgs.FirstOrDefault(o => o.Dto.Id == req.OrganizationId) is not { } org) return NotFound(ErrorCode.OrganizationNotFound);
                var catalog = state.List<OfferItemDto>(org, "/api/offer-items");
                if (req.Items.Count == 0 || req.Items.Any(i => catalog.All(c => c.Id != i.OfferItemId || !c.IsAvailable)))
                    return Fail(400, ErrorCode.ValidationError, "An item is not on the menu.");
                var items = OrderRoutes.Items(state, org, req.Items.Select(i => catalog.First(c => c.Id == i.OfferItemId) is var c
                    ? i with { Name = c.Name, UnitPrice = c.Price, TaxId = c.TaxId, AlcoholCategory = c.AlcoholCategory } : i))
                    .Select(i => i with { IsAgeRestricted = i.AlcoholCategory is not null }).ToList();
                var order = OrderRoutes.Totals(new OrderDto(Guid.NewGuid(), org.Orders.Select(o => o.OrderNumber).DefaultIfEmpty().Max() + 1,
                    req.TableId, req.TableName, null, null, null, OrderStatus.Created, req.Type, null, req.SpecialInstructions, 0, 0, 0, 0,
                    PaymentStatus.Pending, null, null, null, DateTime.UtcNow, null, items, [], Source: OrderSource.QrMenu,
                    AgeCheck: items.Any(i => i.AlcoholCategory is not null) ? AgeCheckState.Pending : AgeCheckState.NotRequired,
                    GuestStatusToken: Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant()));
                org.Orders.Add(order);
                return Ok(order);
            }
        });
        // The guest's page follows its order by the token it was given.
        app.MapGet("/api/public/orders/slug/{slug}/status/{token}", (string slug, string token) => Guest(state, slug, org =>
            org.Orders.FirstOrDefault(o => o.GuestStatusToken == token) is { } o
                ? Ok(new PublicQrOrderStatusDto(o.OrderNumber, o.Status, o.AgeCheck)) : NotFound(ErrorCode.OrderNotFound)));

        app.MapGet("/api/online-orders", (HttpContext ctx) => Staff(state, ctx, orders => Ok(orders.Where(o => OnlineOrderingRules.IsOpen(o.State)).ToList())));
        app.MapGet("/api/online-orders/counts", (HttpContext ctx) => Staff(state, ctx, orders => Ok(OnlineOrderingRules.Count(orders, courierOnly: false))));
        app.MapGet("/api/online-orders/history", (HttpContext ctx, DateTime from, DateTime to) => Staff(state, ctx, orders =>
            Ok(orders.Where(o => !OnlineOrderingRules.IsOpen(o.State) && o.CreatedAt >= from.ToUniversalTime() && o.CreatedAt <= to.ToUniversalTime())
                .OrderByDescending(o => o.CreatedAt).ToList())));
        // Couriers: the venue's active staff who may deliver online orders; the owner is marked.
        app.MapGet("/api/users/couriers", (HttpContext ctx) =>
        {
            lock (state.Gate)
                return Ok(state.Users.Where(u => u.Org == SessionOf(ctx).Org && u.User.Dto.Status == UserStatus.Active
                        && u.User.Dto.Permissions.HasFlag(Permission.DeliverOnlineOrders))
                    .Select(u => new CourierDto(u.User.Dto.Id, $"{u.User.Dto.FirstName} {u.User.Dto.LastName}".Trim(), u.User.Dto.RoleName == "Owner"))
                    .ToList());
        });
        app.MapPost("/api/online-orders/{id:guid}/accept", (HttpContext ctx, Guid id, AcceptOnlineOrderRequest req) =>
            Act(state, ctx, id, OnlineOrderState.AwaitingAcceptance, o => o with
            {
                State = OnlineOrderState.Accepted, OrderStatus = OrderStatus.InProgress, AcceptedAt = DateTime.UtcNow,
                EstimatedReadyAt = DateTime.UtcNow.AddMinutes(req.PrepMinutes), AcceptedBy = SessionOf(ctx).User.Dto.Id,
                AcceptedByName = SessionOf(ctx).User.Dto.FirstName,
            }));
        app.MapPost("/api/online-orders/{id:guid}/reject", (HttpContext ctx, Guid id, RejectOnlineOrderRequest req) =>
            Act(state, ctx, id, OnlineOrderState.AwaitingAcceptance, o => o with
            {
                State = OnlineOrderState.Rejected, OrderStatus = OrderStatus.Cancelled, RejectReason = req.Reason, RejectNote = req.Note, BalanceDue = 0,
            }));
        // Changed quantities (none takes the line off) and added items, priced from the catalog, while the order is not yet ready.
        app.MapPut("/api/online-orders/{id:guid}/items", (HttpContext ctx, Guid id, EditOnlineOrderRequest req) => Act(state, ctx, id, null, o =>
        {
            if (o.State is not (OnlineOrderState.AwaitingAcceptance or OnlineOrderState.Accepted)) return null;
            var catalog = state.List<OfferItemDto>(SessionOf(ctx).Org, "/api/offer-items");
            var lines = o.Lines.Select(l => req.Changes.FirstOrDefault(c => c.ItemId == l.ItemId) is { } c
                ? l with { Quantity = c.Quantity, LineTotal = l.UnitPrice * c.Quantity, Status = c.Quantity == 0 ? OrderItemStatus.Cancelled : l.Status } : l).ToList();
            foreach (var a in req.Additions)
            {
                if (catalog.FirstOrDefault(i => i.Id == a.OfferItemId && i.IsAvailable) is not { } offer) return null;
                lines.Add(new(Guid.NewGuid(), offer.Id, a.VariantId, offer.Name, null, a.Quantity, offer.Price, offer.Price * a.Quantity,
                    OrderItemStatus.Pending, [], a.Notes, false));
            }
            var total = lines.Where(l => l.Status != OrderItemStatus.Cancelled).Sum(l => l.LineTotal) + o.DeliveryFee;
            return o with { Lines = lines, Total = total, BalanceDue = total - o.PaidOnline };
        }));
        app.MapPost("/api/online-orders/{id:guid}/ready", (HttpContext ctx, Guid id) =>
            Act(state, ctx, id, OnlineOrderState.Accepted, o => o with { State = OnlineOrderState.Ready, OrderStatus = OrderStatus.Ready, ReadyAt = DateTime.UtcNow }));
        app.MapPost("/api/online-orders/{id:guid}/out-for-delivery", (HttpContext ctx, Guid id, SendOutOnlineOrderRequest req) =>
            Act(state, ctx, id, OnlineOrderState.Ready, o => o.Fulfillment != OnlineFulfillment.Delivery ? null : o with
            {
                State = OnlineOrderState.OutForDelivery, CourierId = req.CourierId, CourierName = req.CourierName, OutForDeliveryAt = DateTime.UtcNow,
            }));
        // Paid at the desk or to the courier; an order is completed only once nothing is due.
        app.MapPost("/api/online-orders/{id:guid}/collect", (HttpContext ctx, Guid id, CollectOnlinePaymentRequest req) =>
            Act(state, ctx, id, null, o => o.State is OnlineOrderState.Ready or OnlineOrderState.OutForDelivery && o.BalanceDue > 0
                ? o with { PaymentStatus = PaymentStatus.Paid, PaidWith = req.Method, BalanceDue = 0 } : null));
        app.MapPost("/api/online-orders/{id:guid}/complete", (HttpContext ctx, Guid id) =>
            Act(state, ctx, id, null, o => o.State is OnlineOrderState.Ready or OnlineOrderState.OutForDelivery && o.BalanceDue <= 0
                ? o with { State = OnlineOrderState.Completed, OrderStatus = OrderStatus.Completed, DeliveredAt = DateTime.UtcNow } : null));
        // Not picked up, or not delivered: closed without being served.
        app.MapPost("/api/online-orders/{id:guid}/not-collected", (HttpContext ctx, Guid id, CloseNotCollectedRequest req) =>
            Act(state, ctx, id, null, o => !(o.State == OnlineOrderState.Ready && o.Fulfillment == OnlineFulfillment.Pickup
                || o.State == OnlineOrderState.OutForDelivery) ? null : o with
            {
                State = OnlineOrderState.NotCollected, OrderStatus = OrderStatus.Cancelled, NotCollectedRefund = req.Refund, RejectNote = req.Note,
            }));
        // The till checks a delivery address as the guest's storefront does; the venue's city fills the address forms.
        app.MapPost("/api/online-ordering/till/delivery-check", (HttpContext ctx, DeliveryCheckRequest req) =>
        {
            lock (state.Gate) return CheckDelivery(state, SessionOf(ctx).Org, req);
        });
        app.MapGet("/api/online-ordering/venue/city", (HttpContext ctx) => Ok(new VenueCityDto(SessionOf(ctx).Org.Dto.AddressParts?.City ?? "")));
        // This month's guest SMS against the plan's monthly limit; the stand-in sends none.
        app.MapGet("/api/subscriptions/me/sms-usage", (HttpContext ctx) =>
        {
            lock (state.Gate)
                return Ok(new SmsUsageDto(DateTime.UtcNow.ToString("yyyy-MM"),
                    (int?)state.Store.GetValueOrDefault(State.Key(SessionOf(ctx).Org, "/api/subscriptions/me"))?["smsPerMonth"] ?? 0, 0, 0));
        });
        // The payment provider (Przelewy24) can't be had: its credentials are kept as the flags the screen shows, never the
        // secrets, and its test always fails.
        app.MapGet("/api/online-ordering/p24", (HttpContext ctx) => { lock (state.Gate) return Ok(P24(state, SessionOf(ctx).Org)); });
        app.MapPut("/api/online-ordering/p24", (HttpContext ctx, SaveP24CredentialRequest req) =>
        {
            var org = SessionOf(ctx).Org;
            lock (state.Gate)
            {
                var old = P24(state, org);
                var kept = new P24CredentialStatusDto(req.Environment, req.MerchantId, req.PosId, old.HasCrc || !string.IsNullOrWhiteSpace(req.Crc),
                    old.HasApiKey || !string.IsNullOrWhiteSpace(req.ApiKey));
                state.Store[State.Key(org, "/api/online-ordering/p24")] = JsonSerializer.SerializeToNode(kept, State.Json)!;
                return Ok(kept);
            }
        });
        app.MapPost("/api/online-ordering/p24/test", () => Ok(new P24TestResultDto(false, "The payment provider can't be reached.")));
        // The map service (geocoding, roads) can't be had: it says so, and the screens keep to the address and their own estimates.
        app.MapPost("/api/online-ordering/map/geocode", () => Ok(new GeocodeAddressDto(GeocodeStatus.Unavailable, null, null)));
        app.MapPost("/api/online-orders/route", () => Ok(new CourierRouteDto(CourierRouteStatus.Unavailable, [], [])));
        DeliveryRoutes.Map(app, state);
    }

    // ---- Guest side ----------------------------------------------------------------------------

    static IResult Guest(State state, string slug, Func<Org, IResult> then)
    {
        lock (state.Gate) return state.OrgBySlug(slug) is { } org ? then(org) : NotFound(ErrorCode.OrganizationNotFound);
    }

    static OnlineOrderingSettingsDto Settings(State state, Org org) => OnlineOrderingSettingsJson.ParseOrDefault(Setting(state, org, "online.ordering"));

    static string? Setting(State state, Org org, string key) =>
        state.List<SettingDto>(org, "/api/settings/organization").FirstOrDefault(s => s.Key == key)?.Value;

    static PublicOnlineOrderingConfigDto Config(State state, Org org)
    {
        var s = Settings(state, org);
        var paused = string.Equals(Setting(state, org, "online.paused"), "true", StringComparison.OrdinalIgnoreCase);
        OnlineClosedReason? closed = !s.Enabled ? OnlineClosedReason.Disabled : paused ? OnlineClosedReason.Paused : null;
        var d = org.Dto;
        return new(d.Id, d.Name, d.LogoUrl, d.Currency, d.CountryCode, closed is null, closed, d.WorkingHours, d.TimeZone, s.PickupEnabled,
            s.DeliveryEnabled, s.PickupPayments, s.DeliveryPayments, s.Zones, s.PickupMinimumOrder, s.DefaultPrepMinutes, s.ScheduleAheadDays,
            s.AllowedEmbedDomains, s.TermsUrl, s.PrivacyUrl, s.RequireTermsAcceptance, s.TermsText,
            OrdersFromMinutesBeforeOpening: s.OrdersFromMinutesBeforeOpening, LastOrderMinutesBeforeClosing: s.LastOrderMinutesBeforeClosing,
            BusyMinutes: OnlineOrderingRules.BusyMinutes(Busy(state, org), DateTime.UtcNow), BusyUntil: Busy(state, org)?.Until,
            DeliveryFeeCharged: OnlineOrderingRules.ChargesDeliveryFee(s));
    }

    static P24CredentialStatusDto P24(State state, Org org) =>
        state.Store.TryGetValue(State.Key(org, "/api/online-ordering/p24"), out var node)
            ? node.Deserialize<P24CredentialStatusDto>(State.Json)! : new(P24Environment.Production, null, null, false, false);

    static OnlineBusyDto? Busy(State state, Org org) => OnlineOrderingSettingsJson.TryParseBusy(Setting(state, org, "online.busy"));

    /// <summary>
    /// Today's pickup or delivery times from the venue's hours and lead time; a time is full once the items booked for it
    /// and the basket's would pass the venue's per-slot limit.
    /// </summary>
    static PublicOnlineSlotsDto Slots(State state, Org org, PublicSlotsRequest req)
    {
        var s = Settings(state, org);
        var d = org.Dto;
        var now = DateTime.UtcNow;
        var window = OnlineOrderingWindow.AsapWindow(s, d.WorkingHours, d.TimeZone, now);
        var zone = req.Fulfillment == OnlineFulfillment.Delivery ? OnlineOrderingRules.ZoneOf(Check(s, req.PostalCode, req.City)) : null;
        var lead = OnlineOrderingRules.LeadMinutes(s.DefaultPrepMinutes, req.Fulfillment, zone, OnlineOrderingRules.BusyMinutes(Busy(state, org), now));
        var open = Config(state, org).ClosedReason is null && window.CanOrder;
        var basket = req.Lines.Sum(l => l.Quantity);
        return new(window.State, open && window.State == OnlineOrderWindowState.Open, open
            ? [.. OnlineOrderingWindow.TodaySlots(window, s.LastOrderMinutesBeforeClosing, d.WorkingHours, d.TimeZone, lead, now)
                .Select(t => new PublicSlotDto(t, s.MaxItemsPerSlot is not { } max || Booked(state, org, t) + basket <= max))]
            : []);
    }

    static int Booked(State state, Org org, DateTime slot) => Orders(state, org)
        .Where(o => o.RequestedFor == slot && o.State is not (OnlineOrderState.Rejected or OnlineOrderState.Expired))
        .Sum(o => o.Lines.Where(l => !l.IsDeliveryFee).Sum(l => l.Quantity));

    static IResult CheckDelivery(State state, Org org, DeliveryCheckRequest req) => Ok(Check(Settings(state, org), req.PostalCode, req.City));

    static DeliveryCheckDto Check(OnlineOrderingSettingsDto s, string? postalCode, string? city)
    {
        if (string.IsNullOrWhiteSpace(postalCode) && string.IsNullOrWhiteSpace(city))
            return new(DeliveryCheckStatus.AddressNotFound, "", 0, 0, null, 0);
        return OnlineOrderingRules.FindZone(s.Zones, postalCode, city, null, s.VenueLocation) is { } z
            ? new(DeliveryCheckStatus.InZone, z.Name, z.Fee, z.MinimumOrder, z.FreeDeliveryFrom, z.EstimatedMinutes, postalCode, city)
            : new(DeliveryCheckStatus.OutsideArea, "", 0, 0, null, 0, postalCode, city);
    }

    /// <summary>The basket priced from the catalog, with the zone's fee and minimum, or why it can't be ordered.</summary>
    static (List<OnlineOrderLineDto> Lines, decimal Subtotal, decimal Fee, decimal Minimum, IResult? Refused) Price(State state, Org org,
        OnlineOrderingSettingsDto s, PlaceOnlineOrderRequest req)
    {
        var catalog = state.List<OfferItemDto>(org, "/api/offer-items");
        var lines = new List<OnlineOrderLineDto>();
        foreach (var item in req.Items)
        {
            if (catalog.FirstOrDefault(i => i.Id == item.OfferItemId && i.IsAvailable) is not { } offer)
                return ([], 0, 0, 0, Fail(409, ErrorCode.OnlineOrderItemUnavailable, "An item is not available."));
            lines.Add(new(Guid.NewGuid(), offer.Id, item.VariantId, offer.Name, null, item.Quantity, offer.Price, offer.Price * item.Quantity,
                OrderItemStatus.Pending, [], item.Notes, false));
        }
        var subtotal = lines.Sum(l => l.LineTotal);
        if (req.Fulfillment != OnlineFulfillment.Delivery) return (lines, subtotal, 0, s.PickupMinimumOrder, null);
        if (!s.DeliveryEnabled || req.Address is null || OnlineOrderingRules.ZoneOf(Check(s, req.Address.PostalCode, req.Address.City)) is not { } zone)
            return ([], 0, 0, 0, Fail(400, ErrorCode.OnlineOrderOutsideDeliveryArea, "The address is outside every delivery zone."));
        return (lines, subtotal, OnlineOrderingRules.ChargesDeliveryFee(s) ? OnlineOrderingRules.DeliveryFee(zone, subtotal) : 0, zone.MinimumOrder, null);
    }

    /// <summary>The stand-in has no coupons or loyalty cards: a code or card given is reported as not found or unavailable.</summary>
    static IResult Quote(State state, Org org, PlaceOnlineOrderRequest req)
    {
        var (_, subtotal, fee, _, refused) = Price(state, org, Settings(state, org), req);
        return refused ?? Ok(new OnlineQuoteDto(subtotal, fee, 0, 0, subtotal + fee, req.CouponCode,
            string.IsNullOrWhiteSpace(req.CouponCode) ? null : OnlineCouponProblem.NotFound, null,
            string.IsNullOrWhiteSpace(req.LoyaltyToken) ? null : OnlineLoyaltyProblem.Unavailable));
    }

    static IResult Place(State state, Org org, PlaceOnlineOrderRequest req)
    {
        var s = Settings(state, org);
        if (Config(state, org).ClosedReason is not null) return Fail(409, ErrorCode.OnlineOrderingClosed, "Online ordering is closed.");
        if (req.Items.Count == 0) return Fail(400, ErrorCode.OnlineOrderEmpty, "The basket is empty.");
        if (s.RequireTermsAcceptance && !req.AcceptedTerms) return Fail(400, ErrorCode.OnlineOrderTermsNotAccepted, "The terms were not accepted.");
        if (!(req.Fulfillment == OnlineFulfillment.Delivery ? s.DeliveryPayments : s.PickupPayments).Contains(req.Payment))
            return Fail(400, ErrorCode.OnlineOrderPaymentNotAllowed, "This payment is not offered.");
        // Online payment goes through a payment provider, which can't be had here.
        if (req.Payment == OnlinePaymentChoice.Online) return Fail(409, ErrorCode.OnlinePaymentNotConfigured, "Online payment is not available.");
        var (lines, subtotal, fee, minimum, refused) = Price(state, org, s, req);
        if (refused is not null) return refused;
        if (subtotal < minimum) return Fail(400, ErrorCode.OnlineOrderBelowMinimum, "The order is below the minimum.");
        if (req.RequestedFor is { } slot && s.MaxItemsPerSlot is { } max && Booked(state, org, slot) + lines.Sum(l => l.Quantity) > max)
            return Fail(409, ErrorCode.OnlineOrderSlotFull, "That time is full.");

        var orders = Orders(state, org);
        var now = DateTime.UtcNow;
        var number = orders.Select(o => o.OrderNumber).Concat(org.Orders.Select(o => o.OrderNumber)).DefaultIfEmpty().Max() + 1;
        var order = new OnlineOrderDto(Guid.NewGuid(), number, OnlineOrderState.AwaitingAcceptance, OrderStatus.Created, req.Fulfillment,
            req.Payment, PaymentStatus.Pending, null, req.Customer.Name.Trim(), req.Customer.Phone, req.Customer.Email, req.Address, req.Notes,
            req.PickupNote, now, req.RequestedFor, now.AddMinutes(s.AcceptDeadlineMinutes), null, null,
            org.Dto.Currency, subtotal + fee, fee, 0, 0, subtotal + fee, null, null, null, req.Origin, req.EmbedHost, lines, [], [],
            MinimumOrder: minimum, AcceptClockStartsAt: now);
        orders.Add(order);
        Save(state, org, orders);
        var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant();
        var tokens = Tokens(state, org);
        tokens[token] = order.Id;
        state.Store[State.Key(org, "/online-order-tokens")] = JsonSerializer.SerializeToNode(tokens, State.Json)!;
        return Ok(new PlaceOnlineOrderResponse(token, number, null));
    }

    static Dictionary<string, Guid> Tokens(State state, Org org) =>
        state.Store.TryGetValue(State.Key(org, "/online-order-tokens"), out var node) ? node.Deserialize<Dictionary<string, Guid>>(State.Json)! : [];

    static OnlineOrderDto? ByToken(State state, Org org, string token) =>
        Tokens(state, org).TryGetValue(token, out var id) ? Orders(state, org).FirstOrDefault(o => o.Id == id) : null;

    static PublicOnlineOrderStatusDto Status(State state, Org org, OnlineOrderDto o) =>
        new(o.OrderNumber, org.Dto.Name, org.Dto.Slug, o.State, o.Fulfillment, o.Payment, o.PaymentStatus == PaymentStatus.Paid || o.BalanceDue <= 0,
            o.CreatedAt, o.RequestedFor, o.EstimatedReadyAt, o.Currency, o.Total, o.DeliveryFee, o.RefundedAmount, o.BalanceDue, o.RejectReason,
            o.RejectNote, false, [.. o.Lines.Select(l => new PublicOnlineOrderLineDto(l.Name, l.VariantName ?? "", l.Quantity, l.LineTotal, l.Modifiers,
                l.OfferItemId, l.VariantId))], org.Dto.TimeZone, Settings(state, org).AllowedEmbedDomains);

    static object Menu(State state, Org org, PublicMenuChannel? channel)
    {
        var settings = state.List<SettingDto>(org, "/api/settings/organization");
        string? Value(string key) => settings.FirstOrDefault(s => s.Key == key)?.Value;
        bool On(string key) => !string.Equals(Value(key), "false", StringComparison.OrdinalIgnoreCase);
        var adult = channel switch { PublicMenuChannel.QrMenu => On("qrmenu.show.adult"), PublicMenuChannel.Online => On("online.show.adult"), _ => true };
        var items = state.List<OfferItemDto>(org, "/api/offer-items").Where(i => i.Status == OfferItemStatus.Active && (adult || i.AlcoholCategory is null))
            .OrderBy(i => i.DisplayOrder).ToList();
        var categories = state.List<CategoryDto>(org, "/api/categories").Where(c => c.IsActive).OrderBy(c => c.DisplayOrder).ToList();
        PublicMenuItemDto Item(OfferItemDto i) => new(i.Id, i.Name, i.Description ?? "", i.Price, i.ImageUrl ?? "", i.IsAvailable, i.IsFavorite,
            i.IsVegan, i.SpicyLevel, i.Calories, i.MeasurementValue, null, null, i.SubcategoryId, null, null, null, null, [], [], [], [],
            IsAgeRestricted: i.AlcoholCategory is not null);
        return new
        {
            OrganizationId = org.Dto.Id, org.Dto.Currency,
            Categories = categories.Select(c => new PublicMenuCategoryDto(c.Id, c.Name, c.Description, c.ImageUrl, c.DisplayOrder, c.Color,
                [.. items.Where(i => i.CategoryId == c.Id).Select(Item)])).ToList(),
            UncategorizedItems = items.Where(i => categories.All(c => c.Id != i.CategoryId)).Select(Item).ToList(),
            QrMenuSettings = new
            {
                DefaultTheme = Value("qrmenu.theme.default") ?? "light", Languages = Value("qrmenu.languages") ?? "en",
                DefaultLanguage = Value("qrmenu.language.default") ?? "en", ShowAllergens = On("qrmenu.show.allergens"),
                ShowCalories = On("qrmenu.show.calories"), ShowPrepTime = On("qrmenu.show.preptime"), ShowAdultItems = On("qrmenu.show.adult"),
                ShowAdultItemsOnline = On("online.show.adult"),
            },
        };
    }

    /// <summary>The floor plans, each with the tables stored in it and those added to it since.</summary>
    static List<FloorPlanDto> FloorPlans(State state, Org org) =>
        [.. state.List<FloorPlanDto>(org, "/api/tms/floor-plans").Select(p => p with
        {
            Tables = [.. (p.Tables ?? []).Concat(state.List<FloorTableDto>(org, $"/api/tms/floor-plans/{p.Id}/tables")).DistinctBy(t => t.Id)],
            Decors = p.Decors ?? [],
        })];

    // ---- Staff side ----------------------------------------------------------------------------

    static List<OnlineOrderDto> Orders(State state, Org org) =>
        [.. state.List<OnlineOrderDto>(org, "/api/online-orders").Select(o => o with { AllowedActions = Actions(o) })];

    static void Save(State state, Org org, List<OnlineOrderDto> orders) => state.Save(org, "/api/online-orders", orders);

    static IReadOnlyList<OnlineOrderAction> Actions(OnlineOrderDto o) => o.State switch
    {
        OnlineOrderState.AwaitingAcceptance => [OnlineOrderAction.Accept, OnlineOrderAction.Reject, OnlineOrderAction.Edit],
        OnlineOrderState.Accepted => [OnlineOrderAction.MarkReady, OnlineOrderAction.Edit],
        OnlineOrderState.Ready when o.Fulfillment == OnlineFulfillment.Delivery => [OnlineOrderAction.OutForDelivery],
        OnlineOrderState.Ready => [o.BalanceDue > 0 ? OnlineOrderAction.CollectPayment : OnlineOrderAction.Complete, OnlineOrderAction.NoShow],
        OnlineOrderState.OutForDelivery => [o.BalanceDue > 0 ? OnlineOrderAction.CollectPayment : OnlineOrderAction.Complete, OnlineOrderAction.DeliveryFailed],
        _ => [],
    };

    static IResult Staff(State state, HttpContext ctx, Func<List<OnlineOrderDto>, IResult> then)
    {
        lock (state.Gate) return then(Orders(state, SessionOf(ctx).Org));
    }

    /// <summary>Moves one order on, from the state given (any, if null); a change that doesn't apply is refused.</summary>
    static IResult Act(State state, HttpContext ctx, Guid id, OnlineOrderState? from, Func<OnlineOrderDto, OnlineOrderDto?> change)
    {
        var org = SessionOf(ctx).Org;
        lock (state.Gate)
        {
            var orders = Orders(state, org);
            var i = orders.FindIndex(o => o.Id == id);
            if (i < 0) return NotFound(ErrorCode.OnlineOrderNotFound);
            if ((from is null || orders[i].State == from) && change(orders[i]) is { } changed)
            {
                orders[i] = changed with { AllowedActions = Actions(changed) };
                Save(state, org, orders);
                return Ok(orders[i]);
            }
            return Fail(409, ErrorCode.OnlineOrderActionNotAllowed, "Not allowed in this state.");
        }
    }
}

/// <summary>
/// Delivery platforms. Real platforms can't be reached from here, so the stand-in offers the platform's own
/// Simulator: its menu is the venue's active catalog (one external item an offer item, keyed "sim-" + position), a
/// simulated order takes the first item twice, and its inbound event fails while a line is unmapped.
/// </summary>
public static class DeliveryRoutes
{
    const string Connections = "/api/delivery/connections", Orders = "/api/delivery/orders", Events = "/api/delivery/events";
    const DeliveryProviderCapabilities Simulator = DeliveryProviderCapabilities.AcceptOrder | DeliveryProviderCapabilities.RejectOrder
        | DeliveryProviderCapabilities.CancelOrder | DeliveryProviderCapabilities.MarkPreparing | DeliveryProviderCapabilities.MarkReady
        | DeliveryProviderCapabilities.MenuSync;

    public static void Map(WebApplication app, State state)
    {
        app.MapGet(Connections, (HttpContext ctx) => With(state, ctx, org => Ok(Load<DeliveryConnectionDto>(state, org, Connections))));
        app.MapGet("/api/delivery/providers", () => Ok(new[] { new DeliveryProviderDto(DeliveryProvider.Simulator, "Simulator", Simulator, []) }));
        app.MapPost(Connections, (HttpContext ctx, CreateDeliveryConnectionRequest req) => With(state, ctx, org =>
        {
            if (req.Provider != DeliveryProvider.Simulator) return Fail(400, ErrorCode.DeliveryProviderUnavailable, "This platform can't be reached.");
            var all = Load<DeliveryConnectionDto>(state, org, Connections);
            var id = Guid.NewGuid();
            var connection = new DeliveryConnectionDto(id, req.Provider, req.DisplayName.Trim(), string.IsNullOrWhiteSpace(req.ExternalStoreId) ? $"sim-{id:N}" : req.ExternalStoreId,
                false, req.AutoAccept, CredentialStatus.Configured, req.Settings ?? [], [.. (req.Secrets ?? []).Keys], $"/api/delivery/webhooks/simulator/{id}",
                Simulator, null, null, null, DateTime.UtcNow, FeeModifierId: req.FeeModifierId);
            if (all.Any(c => c.Provider == req.Provider && c.ExternalStoreId == connection.ExternalStoreId))
                return Fail(409, ErrorCode.DeliveryConnectionDuplicate, "This store is already connected.");
            state.Save(org, Connections, [.. all, connection]);
            return Ok(connection);
        }));
        app.MapPut(Connections + "/{id:guid}", (HttpContext ctx, Guid id, UpdateDeliveryConnectionRequest req) => Change(state, ctx, id, c => c with
        {
            DisplayName = req.DisplayName.Trim(), ExternalStoreId = req.ExternalStoreId ?? c.ExternalStoreId, AutoAccept = req.AutoAccept,
            Settings = req.Settings ?? [], FeeModifierId = req.FeeModifierId,
        }));
        app.MapPost(Connections + "/{id:guid}/enable", (HttpContext ctx, Guid id) => Change(state, ctx, id, c => c with { IsEnabled = true }));
        app.MapPost(Connections + "/{id:guid}/disable", (HttpContext ctx, Guid id) => Change(state, ctx, id, c => c with { IsEnabled = false }));
        app.MapPost(Connections + "/{id:guid}/test", (HttpContext ctx, Guid id) =>
            Change(state, ctx, id, c => c with { LastSuccessfulSyncAt = DateTime.UtcNow }, _ => new DeliveryConnectionTestResultDto(true, "Simulator reachable.")));
        app.MapPost(Connections + "/{id:guid}/menu/sync", (HttpContext ctx, Guid id) =>
            Change(state, ctx, id, c => c with { LastSuccessfulSyncAt = DateTime.UtcNow }, _ => true));

        app.MapGet(Connections + "/{id:guid}/mappings", (HttpContext ctx, Guid id) => With(state, ctx, org => Ok(Mappings(state, org, id))));
        app.MapPost(Connections + "/{id:guid}/mappings", (HttpContext ctx, Guid id, UpsertDeliveryMenuMappingRequest req) => With(state, ctx, org =>
        {
            var mapping = Mappings(state, org, id).FirstOrDefault(m => m.ExternalItemId == req.ExternalItemId) is { } m
                ? m with { OfferItemId = req.OfferItemId, VariantId = req.VariantId, ModifierId = req.ModifierId, Status = DeliveryMappingStatus.Manual }
                : new DeliveryMenuMappingDto(Guid.NewGuid(), id, req.ExternalItemId, req.ExternalName, req.OfferItemId, req.VariantId, req.ModifierId,
                    DeliveryMappingStatus.Manual, null, null);
            Keep(state, org, id, mapping);
            return Ok(mapping);
        }));
        // Maps each unmapped platform item to the one catalog item of the same name.
        app.MapPost(Connections + "/{id:guid}/mappings/auto-map", (HttpContext ctx, Guid id) => With(state, ctx, org =>
        {
            var catalog = state.List<OfferItemDto>(org, "/api/offer-items").Where(i => i.Status == OfferItemStatus.Active).ToList();
            int mapped = 0, still = 0;
            foreach (var m in Mappings(state, org, id).Where(m => m.Status == DeliveryMappingStatus.Unmapped))
            {
                var same = catalog.Where(i => string.Equals(i.Name.Trim(), m.ExternalName.Trim(), StringComparison.OrdinalIgnoreCase)).ToList();
                if (same.Count != 1) { still++; continue; }
                Keep(state, org, id, m with { OfferItemId = same[0].Id, Status = DeliveryMappingStatus.AutoMapped });
                mapped++;
            }
            return Ok(new DeliveryAutoMapResultDto(mapped, still));
        }));

        app.MapPost(Connections + "/{id:guid}/simulate-order", (HttpContext ctx, Guid id) => With(state, ctx, org =>
        {
            if (Load<DeliveryConnectionDto>(state, org, Connections).FirstOrDefault(c => c.Id == id) is not { IsEnabled: true } connection)
                return Fail(409, ErrorCode.DeliveryActionNotAllowed, "The connection is not enabled.");
            if (Mappings(state, org, id).FirstOrDefault() is not { } first) return Fail(409, ErrorCode.DeliveryActionNotAllowed, "The menu is empty.");
            var price = state.List<OfferItemDto>(org, "/api/offer-items").FirstOrDefault(i => i.Name == first.ExternalName)?.Price ?? 0;
            var now = DateTime.UtcNow;
            var number = Load<DeliveryOrderDto>(state, org, Orders).Count + 1;
            var order = new DeliveryOrderDto(Guid.NewGuid(), id, connection.Provider, connection.DisplayName, $"SIM-{number}", $"#{number}",
                DeliveryOrderStatus.AwaitingAcceptance, null, null, "Simulated guest", null, "ul. Testowa 1", null, org.Dto.Currency, price * 2, 0, 0,
                price * 2, MarketplacePaymentState.PaidExternally, PaymentCollector.Platform, DeliveredBy.Platform, now, now.AddMinutes(10), null,
                false, false, false, false, null, [], [new(Guid.NewGuid(), first.ExternalItemId, first.ExternalName, 2, price, price * 2)]);
            state.Save(org, Orders, [.. Load<DeliveryOrderDto>(state, org, Orders), order]);
            var inbound = new DeliveryEventDto(Guid.NewGuid(), id, connection.Provider, DeliveryEventDirection.Inbound, "order.created",
                order.ExternalOrderId, DeliveryProcessingStatus.Pending, 0, null, now, null);
            state.Save(org, Events, [.. Load<DeliveryEventDto>(state, org, Events), Process(state, org, inbound)]);
            return Ok(true);
        }));
        app.MapPost(Events + "/{id:guid}/retry", (HttpContext ctx, Guid id) => With(state, ctx, org =>
        {
            var events = Load<DeliveryEventDto>(state, org, Events);
            var i = events.FindIndex(e => e.Id == id);
            if (i < 0) return NotFound(ErrorCode.DeliveryEventNotFound);
            if (events[i].Status is not (DeliveryProcessingStatus.Failed or DeliveryProcessingStatus.DeadLettered))
                return Fail(409, ErrorCode.DeliveryActionNotAllowed, "Only a failed event is retried.");
            events[i] = Process(state, org, events[i]);
            state.Save(org, Events, events);
            return Ok(true);
        }));
        app.MapGet(Events, (HttpContext ctx, int take, Guid? connectionId, bool? failedOnly) => With(state, ctx, org => Ok(Load<DeliveryEventDto>(state, org, Events)
            .Where(e => (connectionId is null || e.ConnectionId == connectionId) && (failedOnly != true || e.Status is DeliveryProcessingStatus.Failed or DeliveryProcessingStatus.DeadLettered))
            .OrderByDescending(e => e.CreatedAt).Take(take).ToList())));

        app.MapGet(Orders, (HttpContext ctx, int take, bool? attention, string? statuses, DateTime? since) => With(state, ctx, org =>
        {
            var wanted = statuses?.Split(',').Select(Enum.Parse<DeliveryOrderStatus>).ToList();
            return Ok(Load<DeliveryOrderDto>(state, org, Orders)
                .Where(o => (wanted is null || wanted.Contains(o.Status)) && (since is null || o.ReceivedAt >= since.Value.ToUniversalTime())
                    && (attention != true || o.NeedsPosAttention || o.NeedsRefund || o.Status == DeliveryOrderStatus.Failed))
                .OrderByDescending(o => o.ReceivedAt).Take(take).ToList());
        }));
        app.MapGet(Orders + "/counts", (HttpContext ctx) => With(state, ctx, org =>
        {
            var all = Load<DeliveryOrderDto>(state, org, Orders);
            return Ok(new DeliveryOrderCountsDto(all.Count(o => o.Status is DeliveryOrderStatus.Received or DeliveryOrderStatus.AwaitingAcceptance),
                all.Count(o => o.Status is DeliveryOrderStatus.Accepted or DeliveryOrderStatus.Preparing or DeliveryOrderStatus.Ready or DeliveryOrderStatus.PickedUp),
                all.Count(o => o.Status == DeliveryOrderStatus.Failed)));
        }));
        app.MapPost(Orders + "/{id:guid}/accept", (HttpContext ctx, Guid id) => Act(state, ctx, id, [DeliveryOrderStatus.Received, DeliveryOrderStatus.AwaitingAcceptance],
            (org, o) => o.HasUnmappedLines ? null : Kitchen(state, org, o) with { Status = DeliveryOrderStatus.Accepted }));
        app.MapPost(Orders + "/{id:guid}/reject", (HttpContext ctx, Guid id, RejectDeliveryOrderRequest req) =>
            Act(state, ctx, id, [DeliveryOrderStatus.Received, DeliveryOrderStatus.AwaitingAcceptance], (_, o) => o with { Status = DeliveryOrderStatus.Rejected }));
        app.MapPost(Orders + "/{id:guid}/prepare", (HttpContext ctx, Guid id) =>
            Act(state, ctx, id, [DeliveryOrderStatus.Accepted], (_, o) => o with { Status = DeliveryOrderStatus.Preparing }));
        app.MapPost(Orders + "/{id:guid}/ready", (HttpContext ctx, Guid id) =>
            Act(state, ctx, id, [DeliveryOrderStatus.Accepted, DeliveryOrderStatus.Preparing], (_, o) => o with { Status = DeliveryOrderStatus.Ready }));
        app.MapPost(Orders + "/{id:guid}/cancel", (HttpContext ctx, Guid id, CancelDeliveryOrderRequest req) =>
            Act(state, ctx, id, [DeliveryOrderStatus.Accepted, DeliveryOrderStatus.Preparing, DeliveryOrderStatus.Ready], (_, o) => o with { Status = DeliveryOrderStatus.Cancelled }));
    }

    static IResult With(State state, HttpContext ctx, Func<Org, IResult> then)
    {
        lock (state.Gate) return then(SessionOf(ctx).Org);
    }

    static List<T> Load<T>(State state, Org org, string path) => state.List<T>(org, path);

    static IResult Change(State state, HttpContext ctx, Guid id, Func<DeliveryConnectionDto, DeliveryConnectionDto> change,
        Func<DeliveryConnectionDto, object>? reply = null) => With(state, ctx, org =>
    {
        var all = Load<DeliveryConnectionDto>(state, org, Connections);
        var i = all.FindIndex(c => c.Id == id);
        if (i < 0) return NotFound(ErrorCode.DeliveryConnectionNotFound);
        all[i] = change(all[i]);
        state.Save(org, Connections, all);
        return Ok(reply is null ? all[i] : reply(all[i]));
    });

    /// <summary>The Simulator's menu, each item with its stored mapping or unmapped.</summary>
    static List<DeliveryMenuMappingDto> Mappings(State state, Org org, Guid connection)
    {
        var stored = Load<DeliveryMenuMappingDto>(state, org, $"{Connections}/{connection}/mappings");
        return [.. state.List<OfferItemDto>(org, "/api/offer-items").Where(i => i.Status == OfferItemStatus.Active).Select((item, n) =>
            stored.FirstOrDefault(m => m.ExternalItemId == $"sim-{n + 1}")
                ?? new DeliveryMenuMappingDto(Guid.NewGuid(), connection, $"sim-{n + 1}", item.Name, null, null, null, DeliveryMappingStatus.Unmapped, null, null))];
    }

    static void Keep(State state, Org org, Guid connection, DeliveryMenuMappingDto mapping)
    {
        var path = $"{Connections}/{connection}/mappings";
        state.Save(org, path, [.. Load<DeliveryMenuMappingDto>(state, org, path).Where(m => m.ExternalItemId != mapping.ExternalItemId), mapping]);
    }

    /// <summary>Brings an inbound order event's lines onto the catalog: processed when every line is mapped, failed while one isn't.</summary>
    static DeliveryEventDto Process(State state, Org org, DeliveryEventDto e)
    {
        var orders = Load<DeliveryOrderDto>(state, org, Orders);
        var i = orders.FindIndex(o => o.ConnectionId == e.ConnectionId && o.ExternalOrderId == e.ExternalOrderId);
        if (i < 0) return e with { Status = DeliveryProcessingStatus.Failed, Attempts = e.Attempts + 1, Error = "The order is unknown." };
        var mappings = Mappings(state, org, e.ConnectionId);
        var lines = orders[i].Lines.Select(l => mappings.FirstOrDefault(m => m.ExternalItemId == l.ExternalItemId && m.OfferItemId is not null) is { } m
            ? l with { OfferItemId = m.OfferItemId, VariantId = m.VariantId, IsMapped = true } : l with { IsMapped = false }).ToList();
        var unmapped = lines.Where(l => !l.IsMapped).Select(l => l.Name).ToList();
        orders[i] = orders[i] with { Lines = lines, HasUnmappedLines = unmapped.Count > 0 };
        state.Save(org, Orders, orders);
        return e with
        {
            Status = unmapped.Count > 0 ? DeliveryProcessingStatus.Failed : DeliveryProcessingStatus.Processed, Attempts = e.Attempts + 1,
            Error = unmapped.Count > 0 ? "Unmapped: " + string.Join(", ", unmapped) : null, ProcessedAt = DateTime.UtcNow,
        };
    }

    /// <summary>An accepted order goes to the kitchen as a delivery order of the venue's own.</summary>
    static DeliveryOrderDto Kitchen(State state, Org org, DeliveryOrderDto o)
    {
        var catalog = state.List<OfferItemDto>(org, "/api/offer-items");
        var items = OrderRoutes.Items(state, org, o.Lines.Select(l => catalog.First(c => c.Id == l.OfferItemId) is var c
            ? new CreateOrderItemRequest(c.Id, c.Name, l.UnitPrice, l.Quantity, "", [], TaxId: c.TaxId) : null!));
        var order = OrderRoutes.Totals(new OrderDto(Guid.NewGuid(), org.Orders.Select(x => x.OrderNumber).DefaultIfEmpty().Max() + 1, null, null, null, null,
            null, OrderStatus.Created, OrderType.Delivery, o.ExternalDisplayCode, o.Notes, 0, 0, 0, 0, PaymentStatus.Paid, null, null, null, DateTime.UtcNow, null,
            items, [], DeliveryAddress: o.DeliveryAddress, Source: OrderSource.Marketplace, MarketplaceProvider: o.Provider,
            ExternalOrderCode: o.ExternalDisplayCode));
        org.Orders.Add(order);
        return o with { PosOrderId = order.Id, PosOrderNumber = order.OrderNumber };
    }

    static IResult Act(State state, HttpContext ctx, Guid id, DeliveryOrderStatus[] from, Func<Org, DeliveryOrderDto, DeliveryOrderDto?> change) => With(state, ctx, org =>
    {
        var orders = Load<DeliveryOrderDto>(state, org, Orders);
        var i = orders.FindIndex(o => o.Id == id);
        if (i < 0) return NotFound(ErrorCode.DeliveryOrderNotFound);
        if (!from.Contains(orders[i].Status)) return Fail(409, ErrorCode.DeliveryActionNotAllowed, "Not allowed in this state.");
        if (change(org, orders[i]) is not { } changed) return Fail(409, ErrorCode.DeliveryOrderHasUnmappedLines, "The order has unmapped lines.");
        orders[i] = changed;
        state.Save(org, Orders, orders);
        return Ok(changed);
    });
}
