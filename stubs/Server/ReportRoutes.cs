// Stand-in for the DraneTro server (see Program.cs): the back office's reports, settings, clients and profile
// routes whose answers are worked out rather than stored as sent. From the organization's orders and stock: the
// rush-hour report, the best sellers, the cost of goods sold (stock movements, recipes' plate costs), the stock
// value, the usage, the purchases and the stocktake variance, the item demand that a supply plan is forecast from,
// the alcohol sales by permit category (recounted against the catalog, and undone), the yearly alcohol declarations
// made from them, and the online
// orders report from the online orders kept by OnlineRoutes. The notification grid is the contracts' default rules
// under what was saved; CRM clients get the ids, tags and dates the server fills in, one phone number a client, and are
// found by a phone number's digits; an
// app download is stamped with its caller and time; the organization's adult age is checked against the policy; a
// user's own names, password and PIN are changed on the user that signs in.
using System.Text.Json;
using System.Text.Json.Nodes;
using DraneTro.Contracts.CRM;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Identity;
using DraneTro.Contracts.Inventory;
using DraneTro.Contracts.Notifications;
using DraneTro.Contracts.OnlineOrdering;
using DraneTro.Contracts.Order;
using DraneTro.Contracts.Reports;
using DraneTro.Contracts.TMS;
using static DraneTro.ServerStandIn.StandIn;

namespace DraneTro.ServerStandIn;

public static class ReportRoutes
{
    const string Clients = "/api/crm/clients", Downloads = "/api/app-downloads", Rules = "/api/notification-settings";

    public static void Map(WebApplication app, State state)
    {
        MapProfile(app, state);
        MapClients(app, state);
        MapFiles(app, state);

        app.MapPost(Downloads, (HttpContext ctx, RecordAppDownloadRequest r) =>
        {
            var s = SessionOf(ctx);
            lock (state.Gate)
            {
                var row = new AppDownloadDto(Guid.NewGuid(), s.Org.Dto.Id, s.Org.Dto.Name, s.User.Dto.Id, s.User.Dto.UserName, r.Version, r.Build, r.Source, r.Platform, DateTime.UtcNow);
                state.Save(null, Downloads, state.List<AppDownloadDto>(null!, Downloads).Append(row));
                return Ok(row);
            }
        });
        app.MapGet(Downloads, () => { lock (state.Gate) return Ok(state.List<AppDownloadDto>(null!, Downloads)); });

        app.MapGet(Rules, (HttpContext ctx) => { lock (state.Gate) return Ok(NotificationGrid(state, SessionOf(ctx).Org)); });
        app.MapPut(Rules, (HttpContext ctx, UpdateNotificationSettingsRequest r) =>
        {
            var org = SessionOf(ctx).Org;
            lock (state.Gate)
            {
                state.Save(org, Rules, state.List<UpdateNotificationRuleItem>(org, Rules).Where(x => r.Rules.All(n => n.Event != x.Event)).Concat(r.Rules));
                return Ok(NotificationGrid(state, org));
            }
        });

        app.MapPut("/api/organizations/me/adult-age", (HttpContext ctx, UpdateAdultAgeRequest r) =>
        {
            var org = SessionOf(ctx).Org;
            if (!AdultAgePolicy.IsValid(r.AdultAge)) return Fail(400, ErrorCode.ValidationError, "Not an adult age.");
            lock (state.Gate) return Ok(org.Dto = org.Dto with { AdultAge = r.AdultAge });
        });

        app.MapGet("/api/reports/orders/top-items", (HttpContext ctx, DateTime from, DateTime to, int? limit) =>
        {
            lock (state.Gate) return Ok(TopItems(Sold(SessionOf(ctx).Org, from.ToUniversalTime(), to.ToUniversalTime()), limit ?? 20));
        });
        app.MapGet("/api/inventory/reports/cogs", (HttpContext ctx, DateTime from, DateTime to) =>
        {
            var org = SessionOf(ctx).Org;
            lock (state.Gate) return Ok(Cogs(state, org, from.ToUniversalTime(), to.ToUniversalTime()));
        });
        app.MapGet("/api/inventory/reports/stock-value", (HttpContext ctx) => { lock (state.Gate) return Ok(StockValue(state, SessionOf(ctx).Org)); });
        app.MapGet("/api/inventory/reports/usage", (HttpContext ctx, DateTime from, DateTime to) =>
        {
            lock (state.Gate) return Ok(Usage(state, SessionOf(ctx).Org, from.ToUniversalTime(), to.ToUniversalTime()));
        });
        app.MapGet("/api/reports/orders/alcohol-sales", (HttpContext ctx, DateTime from, DateTime to) =>
        {
            lock (state.Gate) return Ok(AlcoholSales(SessionOf(ctx).Org, from.ToUniversalTime(), to.ToUniversalTime()));
        });
        app.MapGet("/api/reports/orders/online", (HttpContext ctx, DateTime from, DateTime to, OnlineFulfillment? fulfillment, OnlineOrderOrigin? origin) =>
        {
            var org = SessionOf(ctx).Org;
            lock (state.Gate) return Ok(Online(state, org, from.ToUniversalTime(), to.ToUniversalTime(), fulfillment, origin));
        });

        app.MapGet("/api/reports/orders/rush-hour", (HttpContext ctx, DateTime from, DateTime to, RushHourMetric? metric, OrderType? orderType) =>
        {
            var org = SessionOf(ctx).Org;
            lock (state.Gate) return Ok(RushHour(state, org, from.ToUniversalTime(), to.ToUniversalTime(), metric ?? RushHourMetric.Orders, orderType));
        });

        app.MapGet("/api/reports/orders/item-demand", (HttpContext ctx, DateTime from, DateTime to, bool? byWeekday) =>
        {
            lock (state.Gate) return Ok(ItemDemand(SessionOf(ctx).Org, from.ToUniversalTime(), to.ToUniversalTime(), byWeekday == true));
        });
        app.MapGet("/api/inventory/reports/purchases", (HttpContext ctx, DateTime from, DateTime to) =>
        {
            lock (state.Gate) return Ok(Purchases(state, SessionOf(ctx).Org, from.ToUniversalTime(), to.ToUniversalTime()));
        });
        app.MapGet("/api/inventory/reports/variance", (HttpContext ctx, DateTime from, DateTime to) =>
        {
            lock (state.Gate) return Ok(Variance(state, SessionOf(ctx).Org, from.ToUniversalTime(), to.ToUniversalTime()));
        });
        app.MapPost("/api/reports/orders/alcohol-sales/recount", (HttpContext ctx, AlcoholRecountRequest r) => Recount(state, SessionOf(ctx).Org, r, undo: false));
        app.MapPost("/api/reports/orders/alcohol-sales/recount/undo", (HttpContext ctx, AlcoholRecountRequest r) => Recount(state, SessionOf(ctx).Org, r, undo: true));
        MapDeclarations(app, state);
    }

    // ---- Files -------------------------------------------------------------------------------------

    /// <summary>
    /// The reports' files as their screens lay them out (each section's title, headers and rows), as a PDF or an XLSX
    /// sheet; a stored alcohol declaration's document as the contracts' AlcoholDeclarationDocument lays it out, from its
    /// fee plan, the organization's declaration profile and venue, a correction naming the filing it corrects.
    /// </summary>
    static void MapFiles(WebApplication app, State state)
    {
        app.MapPost("/api/inventory/reports/pdf", (InventoryReportPdfRequest r, bool? landscape, ReportFileFormat? format) =>
            Files.Report(format, landscape, r.Title, r.Subtitle, r.GeneratedOn, r.Sections.Select(s => (s.Title, s.Headers, s.Rows))));
        app.MapPost("/api/reports/orders/alcohol-sales/pdf", (AlcoholSalesPdfRequest r, bool? landscape, ReportFileFormat? format) =>
            Files.Report(format, landscape, r.Title, r.Subtitle, r.GeneratedOn, r.Sections.Select(s => (s.Title, s.Headers, s.Rows))));
        app.MapGet("/api/reports/orders/alcohol-declarations/{id:guid}/document", (HttpContext ctx, Guid id) =>
        {
            var org = SessionOf(ctx).Org;
            lock (state.Gate)
            {
                var declarations = state.List<AlcoholDeclarationDto>(org, Declarations);
                if (declarations.FirstOrDefault(d => d.Id == id) is not { } declaration) return NotFound();
                var profile = Profile(state, org);
                var corrected = declarations.FirstOrDefault(d => d.Id == declaration.SupersedesId)?.FiledAt;
                var r = AlcoholDeclarationDocument.Build(declaration.Plan, profile ?? AlcoholDeclarationProfile.Empty, new(org.Dto.Name, org.Dto.Address, org.Dto.Nip),
                    corrected is { } filed ? DateOnly.FromDateTime(filed) : null);
                return Files.Report(ReportFileFormat.Pdf, false, r.Title, r.Subtitle, $"{r.GeneratedOn} {DateTime.UtcNow:yyyy-MM-dd}", r.Sections.Select(s => (s.Title, s.Headers, s.Rows)));
            }
        });
    }

    // ---- Profile -------------------------------------------------------------------------------

    static void MapProfile(WebApplication app, State state)
    {
        app.MapPut("/api/users/{id:guid}", (HttpContext ctx, Guid id, UpdateUserRequest r) =>
        {
            lock (state.Gate)
            {
                if (UserOf(state, ctx, id) is not { } user) return NotFound();
                user.Dto = user.Dto with { UserName = r.UserName, FirstName = r.FirstName, LastName = r.LastName };
                return Ok(user.Dto);
            }
        });
        app.MapPost("/api/users/{id:guid}/change-password", (HttpContext ctx, Guid id, ChangePasswordRequest r) =>
        {
            lock (state.Gate)
            {
                if (UserOf(state, ctx, id) is not { } user) return NotFound();
                if (user.PasswordHash is null || !BCrypt.Net.BCrypt.Verify(r.CurrentPassword, user.PasswordHash))
                    return Fail(400, ErrorCode.InvalidCredentials, "The current password is wrong.");
                user.PasswordHash = BCrypt.Net.BCrypt.HashPassword(r.NewPassword);
                return Ok(true);
            }
        });
        app.MapPost("/api/users/me/pin", (HttpContext ctx, SetPinRequest r) =>
        {
            lock (state.Gate)
            {
                var user = SessionOf(ctx).User;
                if (r.Pin.Length != 4 || !r.Pin.All(char.IsAsciiDigit)) return Fail(400, ErrorCode.ValidationError, "A PIN is four digits.");
                user.PinHash = BCrypt.Net.BCrypt.HashPassword(r.Pin);
                user.Dto = user.Dto with { HasPin = true };
                return Ok(true);
            }
        });
    }

    static User? UserOf(State state, HttpContext ctx, Guid id) =>
        state.Users.FirstOrDefault(u => u.Org == SessionOf(ctx).Org && u.User.Dto.Id == id).User;

    // ---- CRM clients ---------------------------------------------------------------------------

    static void MapClients(WebApplication app, State state)
    {
        // A search made of a phone number's digits and its separators matches the digits, whatever spaces either number holds.
        app.MapGet(Clients, (HttpContext ctx, string? search, Guid? tag, bool? includeInactive) =>
        {
            static string Digits(string v) => new([.. v.Where(char.IsAsciiDigit)]);
            var digits = search is { } q && q.Any(char.IsAsciiDigit) && q.All(ch => char.IsAsciiDigit(ch) || " +-()".Contains(ch)) ? Digits(q) : null;
            lock (state.Gate)
                return Ok(state.List<ClientDto>(SessionOf(ctx).Org, Clients)
                    .Where(c => (c.IsActive || includeInactive == true) && (tag is null || c.Tags.Any(t => t.Id == tag))
                        && (string.IsNullOrWhiteSpace(search) || new[] { c.FirstName, c.LastName, c.Email, c.CompanyName }.Concat(c.Phones.Select(p => p.Number))
                            .Any(v => v?.Contains(search.Trim(), StringComparison.OrdinalIgnoreCase) == true)
                            || digits is not null && c.Phones.Any(p => Digits(p.Number).Contains(digits))))
                    .Select(c => new ClientListItemDto(c.Id, c.FirstName, c.LastName, (c.Phones.FirstOrDefault(p => p.IsPrimary) ?? c.Phones.FirstOrDefault())?.Number,
                        c.Email, c.Tags, c.IsActive, c.CreatedAt, c.CompanyName, c.TaxId))
                    .ToList());
        });
        app.MapGet(Clients + "/{id:guid}", (HttpContext ctx, Guid id) =>
        {
            lock (state.Gate) return state.List<ClientDto>(SessionOf(ctx).Org, Clients).FirstOrDefault(c => c.Id == id) is { } c ? Ok(c) : NotFound(ErrorCode.ClientNotFound);
        });
        app.MapPost(Clients, (HttpContext ctx, UpdateClientRequest r) => SaveClient(state, SessionOf(ctx).Org, null, r));
        app.MapPut(Clients + "/{id:guid}", (HttpContext ctx, Guid id, UpdateClientRequest r) => SaveClient(state, SessionOf(ctx).Org, id, r));
        app.MapDelete(Clients + "/{id:guid}", (HttpContext ctx, Guid id) =>
        {
            var org = SessionOf(ctx).Org;
            lock (state.Gate)
            {
                var clients = state.List<ClientDto>(org, Clients);
                if (clients.RemoveAll(c => c.Id == id) == 0) return NotFound(ErrorCode.ClientNotFound);
                state.Save(org, Clients, clients);
                return Ok(true);
            }
        });
    }

    /// <summary>A create reads as an update that is active; a phone number already on another client is refused.</summary>
    static IResult SaveClient(State state, Org org, Guid? id, UpdateClientRequest r)
    {
        lock (state.Gate)
        {
            var clients = state.List<ClientDto>(org, Clients);
            var old = clients.FirstOrDefault(c => c.Id == id);
            if (id is not null && old is null) return NotFound(ErrorCode.ClientNotFound);
            var phones = r.Phones ?? [];
            if (clients.Any(c => c.Id != id && c.Phones.Any(p => phones.Any(n => n.Number == p.Number))))
                return Fail(409, ErrorCode.DuplicateClientPhone, "A client with this phone exists.");
            var tags = state.List<ClientTagDto>(org, Clients + "/tags");
            var client = new ClientDto(old?.Id ?? Guid.NewGuid(), r.FirstName, r.LastName ?? "", r.Email, r.Notes, r.IsActive,
                [.. phones.Select(p => new ClientPhoneDto(Guid.NewGuid(), p.Number, p.Description, p.IsPrimary))],
                [.. (r.Addresses ?? []).Select(a => new ClientAddressDto(Guid.NewGuid(), a.Label, a.Street, a.HouseNumber, a.Flat, a.EntryInfo, a.City ?? "",
                    a.Region, a.PostalCode, a.CountryCode ?? org.Dto.CountryCode, a.Notes, a.IsPrimary))],
                [.. tags.Where(t => r.TagIds?.Contains(t.Id) == true)], old?.CreatedAt ?? DateTime.UtcNow, old is null ? null : DateTime.UtcNow,
                r.CompanyName, r.TaxId, r.SendInvoiceCopies, r.InvoiceEmail);
            clients.Remove(old!);
            clients.Add(client);
            state.Save(org, Clients, clients);
            return Ok(client);
        }
    }

    // ---- Notification settings -----------------------------------------------------------------

    /// <summary>Every event of the catalog with its saved rule, else the default one; the roles are those the staff hold.</summary>
    static NotificationSettingsDto NotificationGrid(State state, Org org)
    {
        var staff = state.Users.Where(u => u.Org == org && u.User.Dto.RoleId is not null).Select(u => u.User.Dto).ToList();
        var roles = staff.GroupBy(u => u.RoleId!.Value).Select(g => new NotificationRoleDto(g.Key, g.First().RoleName ?? "", g.First().RoleLevel)).ToList();
        var saved = state.List<UpdateNotificationRuleItem>(org, Rules);
        var rules = NotificationCatalog.All.Select(e =>
        {
            var shape = NotificationCatalog.Shape(e);
            var rule = NotificationDefaults.For(e);
            return saved.FirstOrDefault(x => x.Event == e) is { } s
                ? new NotificationRuleDto(e, shape.Category, shape.Priority, s.IsEnabled, s.Channels, s.Audience, s.RoleIds, false)
                : new NotificationRuleDto(e, shape.Category, shape.Priority, rule.IsEnabled, rule.Channels, rule.Audience,
                    [.. staff.Where(u => (u.Permissions & rule.RolePermissions) != 0).Select(u => u.RoleId!.Value).Distinct()], true);
        }).ToList();
        return new NotificationSettingsDto(rules, roles, PushTransportReady: false);
    }

    // ---- Sales and their cost -----------------------------------------------------------------

    /// <summary>The lines of the orders placed in the range, cancelled orders and modifier lines left out.</summary>
    static List<OrderItemDto> Sold(Org org, DateTime from, DateTime to) =>
        [.. org.Orders.Where(o => o.CreatedAt >= from && o.CreatedAt <= to && o.Status != OrderStatus.Cancelled).SelectMany(o => o.Items).Where(i => !i.IsModifierLine)];

    static List<TopItemDto> TopItems(List<OrderItemDto> sold, int limit)
    {
        var revenue = sold.Sum(i => i.TotalPrice);
        return [.. sold.GroupBy(i => i.OfferItemId).Select(g => new TopItemDto(g.Key, g.First().Name, "", g.Sum(i => i.Quantity), g.Sum(i => i.TotalPrice),
            revenue == 0 ? 0 : (double)(g.Sum(i => i.TotalPrice) / revenue * 100))).OrderByDescending(t => t.TotalRevenue).Take(limit)];
    }

    /// <summary>
    /// What the orders paid in [from, to) sold of each item, variant and modifier. By weekday, each day of the range (24
    /// hours from its start) is named by the venue's weekday at its middle, and a row counts the days of its weekday.
    /// </summary>
    static List<ItemDemandDto> ItemDemand(Org org, DateTime from, DateTime to, bool byWeekday)
    {
        var zone = org.Zone;
        var days = (int)Math.Ceiling((to - from).TotalDays);
        int DayOf(int n) => (int)TimeZoneInfo.ConvertTimeFromUtc(DateTime.SpecifyKind(from.AddDays(n).AddHours(12), DateTimeKind.Utc), zone).DayOfWeek;
        var sold = org.Orders.Where(o => o.PaymentStatus == PaymentStatus.Paid && o.PaidAt >= from && o.PaidAt < to).SelectMany(o => o.Items
            .Where(i => !i.IsModifierLine && i.Status is not (OrderItemStatus.Cancelled or OrderItemStatus.Rejected))
            .SelectMany(i => i.Modifiers.Select(m => (Key: (i.OfferItemId, (Guid?)null, (Guid?)m.ModifierId), m.Name, i.Quantity))
                .Prepend((Key: (i.OfferItemId, i.VariantId, null), Name: i.VariantName is null ? i.Name : $"{i.Name} — {i.VariantName}", i.Quantity)))
            .Select(x => (x.Key, x.Name, x.Quantity, Day: byWeekday ? DayOf((int)(o.PaidAt!.Value - from).TotalDays) : (int?)null)));
        return [.. sold.GroupBy(x => (x.Key, x.Day)).Select(g => new ItemDemandDto(g.Key.Key.OfferItemId, g.Key.Key.Item2, g.Key.Key.Item3, g.First().Name, g.Key.Day,
            g.Sum(x => x.Quantity), g.Key.Day is { } day ? Enumerable.Range(0, days).Count(n => DayOf(n) == day) : days))];
    }

    /// <summary>
    /// What the stock movements of the range cost (consumption and sales, waste, refunds put back), and each dish sold
    /// costed at its recipe's plate cost.
    /// </summary>
    static CogsReportDto Cogs(State state, Org org, DateTime from, DateTime to)
    {
        var moves = state.List<StockMovementDto>(org, "/api/inventory/movements").Where(m => m.OccurredAt >= from && m.OccurredAt <= to).ToList();
        static bool Used(StockMovementDto m) => m.Type is StockMovementType.Consumption or StockMovementType.Sale;
        decimal Cost(Func<StockMovementDto, bool> kind) => moves.Where(kind).Sum(m => Math.Abs(m.CostAmount));
        var products = moves.Where(m => Used(m) || m.Type == StockMovementType.Waste).GroupBy(m => m.ProductId).Select(g => new ProductCogsDto(g.Key,
            g.First().ProductName, g.First().UnitAbbreviation ?? "", g.Where(Used).Sum(m => Math.Abs(m.Quantity)), g.Where(Used).Sum(m => Math.Abs(m.CostAmount)),
            g.Where(m => m.Type == StockMovementType.Waste).Sum(m => Math.Abs(m.Quantity)), g.Where(m => m.Type == StockMovementType.Waste).Sum(m => Math.Abs(m.CostAmount)))).ToList();
        var recipes = state.List<RecipeDto>(org, "/api/inventory/recipes").Where(r => r.TargetType == RecipeTargetType.OfferItem && r.IsActive).ToList();
        var dishes = Sold(org, from, to).GroupBy(i => (i.OfferItemId, i.VariantId)).SelectMany(g =>
            recipes.FirstOrDefault(r => r.TargetId == g.Key.OfferItemId) is { } r && (r.UseManualCost ? r.ManualCost : r.PlateCost) is { } plate
                ? [new MenuItemCogsDto(g.Key.OfferItemId, g.Key.VariantId, g.Sum(i => i.Quantity), plate * g.Sum(i => i.Quantity))] : Array.Empty<MenuItemCogsDto>()).ToList();
        return new CogsReportDto(from, to, Cost(Used), Cost(m => m.Type == StockMovementType.Waste), Cost(m => m.Type == StockMovementType.RefundRestock), products, dishes);
    }

    /// <summary>The alcohol lines sold in the range by permit category, refunds taken off, and how many lines a recount corrected.</summary>
    static AlcoholSalesReportDto AlcoholSales(Org org, DateTime from, DateTime to)
    {
        var lines = org.Orders.Where(o => o.CreatedAt >= from && o.CreatedAt <= to && o.Status != OrderStatus.Cancelled)
            .SelectMany(o => o.Items.Where(i => i.AlcoholCategory is { } c && c != AlcoholCategory.NonAlcoholic).Select(i => (Refund: o.Type == OrderType.Refund, Item: i))).ToList();
        return new AlcoholSalesReportDto([.. lines.GroupBy(l => l.Item.AlcoholCategory!.Value).Select(g =>
            {
                var (gross, returned) = (g.Where(l => !l.Refund).Sum(l => l.Item.TotalPrice), g.Where(l => l.Refund).Sum(l => Math.Abs(l.Item.TotalPrice)));
                return new AlcoholCategoryTotalDto(g.Key, g.Where(l => !l.Refund).Sum(l => l.Item.Quantity), gross, returned, gross - returned, null, null);
            })], [], [], lines.Count, StockUnavailable: true, [],
            org.Orders.Where(o => o.CreatedAt >= from && o.CreatedAt <= to).SelectMany(o => o.Items).Count(i => org.Recounted.ContainsKey(i.Id)),
            RefundAnomalies: [], Channels: [], Period: new AlcoholReportPeriodDto(from, to, org.Dto.TimeZone), DiscountReconciliation: []);
    }

    /// <summary>
    /// The online orders placed in the range, by outcome: served, refused, never answered, expired, not collected and
    /// not delivered (closed after the courier left); the acceptance times, the promises kept, the money, the heat map,
    /// the origins, fulfilments, refusal reasons and couriers. An order keeps no delivery zone and the queue no paused or
    /// busy time here, so those parts stay empty.
    /// </summary>
    static OnlineOrdersReportDto Online(State state, Org org, DateTime from, DateTime to, OnlineFulfillment? fulfillment, OnlineOrderOrigin? origin)
    {
        var zone = org.Zone;
        var orders = state.List<OnlineOrderDto>(org, "/api/online-orders").Where(o => o.CreatedAt >= from && o.CreatedAt <= to
            && (fulfillment is null || o.Fulfillment == fulfillment) && (origin is null || o.Origin == origin)).ToList();
        var done = orders.Where(o => o.State == OnlineOrderState.Completed).ToList();
        var accept = orders.Where(o => o.AcceptedAt is not null).Select(o => (o.AcceptedAt!.Value - o.CreatedAt).TotalMinutes).Order().ToList();
        double? Rank(double share) => accept.Count == 0 ? null : accept[(int)Math.Ceiling(share * accept.Count) - 1];
        bool Measured(OnlineOrderDto o) => o.State == OnlineOrderState.Completed && o.EstimatedReadyAt is not null && (o.ReadyAt ?? o.DeliveredAt) is not null;
        bool OnTime(OnlineOrderDto o) => Measured(o) && (o.ReadyAt ?? o.DeliveredAt) <= o.EstimatedReadyAt;
        var revenue = done.Sum(o => o.Total);
        var totals = new OnlineReportTotalsDto(orders.Count, orders.Count(o => o.AcceptedAt is not null), done.Count,
            orders.Count(o => o.State == OnlineOrderState.Rejected && o.RejectReason != OnlineRejectReason.NotAnswered),
            orders.Count(o => o.State == OnlineOrderState.Expired), orders.Count(o => o.State == OnlineOrderState.Rejected && o.RejectReason == OnlineRejectReason.NotAnswered),
            orders.Count(o => o.State == OnlineOrderState.NotCollected && o.OutForDeliveryAt is null), orders.Count(o => o.State == OnlineOrderState.NotCollected && o.OutForDeliveryAt is not null),
            orders.Count(o => o.State is < OnlineOrderState.Completed), orders.Count(o => o.Payment == OnlinePaymentChoice.Online),
            orders.Count(o => o.Payment == OnlinePaymentChoice.Online && o.PaidOnline > 0), Rank(0.5), Rank(0.9), orders.Count(Measured), orders.Count(OnTime),
            revenue, done.Count == 0 ? 0 : revenue / done.Count, done.Sum(o => o.DeliveryFee), orders.Sum(o => o.RefundedAmount), done.Sum(o => o.CouponDiscount + o.CardDiscount));
        return new OnlineOrdersReportDto(totals,
            [.. orders.GroupBy(o => TimeZoneInfo.ConvertTimeFromUtc(DateTime.SpecifyKind(o.CreatedAt, DateTimeKind.Unspecified), zone) is var at ? (at.DayOfWeek, at.Hour) : default)
                .Select(g => new OnlineReportHeatCellDto(g.Key.DayOfWeek, g.Key.Hour, g.Count()))],
            [.. orders.GroupBy(o => o.Origin).Select(g => new OnlineReportOriginDto(g.Key, g.Count(), g.Count(o => o.State == OnlineOrderState.Completed),
                g.Where(o => o.State == OnlineOrderState.Completed).Sum(o => o.Total)))],
            [.. orders.GroupBy(o => o.Fulfillment).Select(g => new OnlineReportFulfillmentDto(g.Key, g.Count(), g.Count(o => o.State == OnlineOrderState.Completed),
                g.Where(o => o.State == OnlineOrderState.Completed).Sum(o => o.Total), g.Count(Measured), g.Count(OnTime)))],
            [], [.. orders.Where(o => o.State == OnlineOrderState.Rejected && o.RejectReason is not null).GroupBy(o => o.RejectReason!.Value)
                .Select(g => new OnlineReportRejectReasonDto(g.Key, g.Count()))],
            [.. done.Where(o => o.CourierId is not null).GroupBy(o => o.CourierId!.Value).Select(g => new OnlineReportCourierDto(g.Key, g.First().CourierName ?? "", g.Count(),
                g.Where(o => o.OutForDeliveryAt is not null && o.DeliveredAt is not null).Select(o => (o.DeliveredAt!.Value - o.OutForDeliveryAt!.Value).TotalMinutes)
                    .DefaultIfEmpty().Average()))],
            new OnlineStateTimeDto(0, 0), zone.Id);
    }

    // ---- Inventory reports ---------------------------------------------------------------------

    const int ExpiryWindowDays = 7;

    /// <summary>Each product's open lots: what is on hand and its value, the lots that expire within the window, the oldest lot's age.</summary>
    static StockValueReportDto StockValue(State state, Org org)
    {
        var now = DateTime.UtcNow;
        var soon = DateOnly.FromDateTime(now).AddDays(ExpiryWindowDays);
        var lots = state.List<StockLotDto>(org, "/api/inventory/lots").Where(l => !l.IsClosed).ToList();
        return new StockValueReportDto(now, ExpiryWindowDays, [.. state.List<ProductDto>(org, "/api/inventory/products").Select(p =>
        {
            var open = lots.Where(l => l.ProductId == p.Id).ToList();
            var expiring = open.Where(l => l.ExpiryDate <= soon).ToList();
            var onHand = open.Sum(l => l.RemainingQuantity);
            return new ProductStockValueDto(p.Id, p.Name, p.CategoryId, p.StockUnitAbbreviation, p.IsActive, onHand, open.Sum(l => l.RemainingValue), p.MinStock,
                p.MinStock is { } min && onHand < min, expiring.Count, expiring.Sum(l => l.RemainingValue), open.Count == 0 ? null : (int)(now - open.Min(l => l.ReceivedAt)).TotalDays);
        })]);
    }

    /// <summary>What each product consumed and wasted in the range, the waste also by reason and by who booked it.</summary>
    static UsageReportDto Usage(State state, Org org, DateTime from, DateTime to)
    {
        var category = state.List<ProductDto>(org, "/api/inventory/products").ToDictionary(p => p.Id, p => p.CategoryId);
        var moves = state.List<StockMovementDto>(org, "/api/inventory/movements")
            .Where(m => m.OccurredAt >= from && m.OccurredAt <= to && m.Type is StockMovementType.Consumption or StockMovementType.Sale or StockMovementType.Waste).ToList();
        var waste = moves.Where(m => m.Type == StockMovementType.Waste).ToList();
        Guid CategoryOf(StockMovementDto m) => category.GetValueOrDefault(m.ProductId);
        return new UsageReportDto(from, to,
            [.. moves.GroupBy(m => m.ProductId).Select(g => new ProductUsageDto(g.Key, g.First().ProductName, CategoryOf(g.First()), g.First().UnitAbbreviation ?? "",
                g.Where(m => m.Type != StockMovementType.Waste).Sum(m => Math.Abs(m.Quantity)), g.Where(m => m.Type != StockMovementType.Waste).Sum(m => Math.Abs(m.CostAmount)),
                g.Where(m => m.Type == StockMovementType.Waste).Sum(m => Math.Abs(m.Quantity)), g.Where(m => m.Type == StockMovementType.Waste).Sum(m => Math.Abs(m.CostAmount))))],
            [.. waste.GroupBy(m => (m.Reason, CategoryOf(m))).Select(g => new WasteByReasonDto(g.Key.Reason, g.Key.Item2, g.Sum(m => Math.Abs(m.CostAmount)), g.Count()))],
            [.. waste.GroupBy(m => (m.UserId, CategoryOf(m))).Select(g => new WasteByUserDto(g.Key.UserId, g.First().UserName ?? "", g.Key.Item2, g.Sum(m => Math.Abs(m.CostAmount)), g.Count()))]);
    }

    /// <summary>The deliveries received in the range: each product's quantity, spend, deliveries and unit costs; each supplier's spend by product category.</summary>
    static PurchasesReportDto Purchases(State state, Org org, DateTime from, DateTime to)
    {
        var category = state.List<ProductDto>(org, "/api/inventory/products").ToDictionary(p => p.Id, p => p.CategoryId);
        var lines = state.List<DeliveryDto>(org, "/api/inventory/deliveries").Where(d => d.ReceivedAt >= from && d.ReceivedAt <= to)
            .SelectMany(d => d.Lines.Select(l => (Delivery: d, Line: l, Category: category.GetValueOrDefault(l.ProductId)))).ToList();
        return new PurchasesReportDto(from, to,
            [.. lines.GroupBy(x => x.Line.ProductId).Select(g => (g, Quantity: g.Sum(x => x.Line.Quantity), Spend: g.Sum(x => x.Line.LineTotal))).Select(p => new ProductPurchaseDto(p.g.Key,
                p.g.First().Line.ProductName, p.g.First().Category, p.g.First().Line.UnitAbbreviation, p.Quantity, p.Spend, p.g.Select(x => x.Delivery.Id).Distinct().Count(),
                p.g.Min(x => x.Line.UnitCost), p.g.Max(x => x.Line.UnitCost), p.Quantity == 0 ? 0 : Math.Round(p.Spend / p.Quantity, 4)))],
            [.. lines.GroupBy(x => (x.Delivery.SupplierId, x.Category)).Select(g => new SupplierPurchaseDto(g.Key.SupplierId, g.First().Delivery.SupplierName ?? "", g.Key.Category,
                g.Sum(x => x.Line.LineTotal), [.. g.Select(x => x.Delivery.Id).Distinct()], g.Select(x => x.Line.ProductId).Distinct().Count()))]);
    }

    /// <summary>The stocktakes completed in the range: what each product's counts came short or over, in quantity and value.</summary>
    static VarianceReportDto Variance(State state, Org org, DateTime from, DateTime to)
    {
        var category = state.List<ProductDto>(org, "/api/inventory/products").ToDictionary(p => p.Id, p => p.CategoryId);
        var takes = state.List<StocktakeDto>(org, "/api/inventory/stocktakes").Where(s => s.Status == StocktakeStatus.Completed && s.CompletedAt >= from && s.CompletedAt <= to).ToList();
        return new VarianceReportDto(from, to, takes.Count, [.. takes.SelectMany(s => s.Lines.Where(l => l.Difference is not null)).GroupBy(l => l.ProductId).Select(g =>
        {
            var (shortage, surplus) = (g.Where(l => l.Difference < 0).ToList(), g.Where(l => l.Difference > 0).ToList());
            return new ProductVarianceDto(g.Key, g.First().ProductName, category.GetValueOrDefault(g.Key), g.First().UnitAbbreviation, -shortage.Sum(l => l.Difference!.Value),
                -shortage.Sum(l => l.CostImpact ?? 0m), surplus.Sum(l => l.Difference!.Value), surplus.Sum(l => l.CostImpact ?? 0m), g.Count());
        })]);
    }

    // ---- Rush hour -----------------------------------------------------------------------------

    /// <summary>
    /// The orders placed in the range (cancelled ones left out), by weekday and hour of the venue's clock; each
    /// day's busiest hour under the metric is a window, busiest first. The capacity is the floor plans' tables and seats.
    /// </summary>
    static RushHourReportDto RushHour(State state, Org org, DateTime from, DateTime to, RushHourMetric metric, OrderType? type)
    {
        var zone = org.Zone;
        var orders = org.Orders.Where(o => o.CreatedAt >= from && o.CreatedAt < to && o.Status != OrderStatus.Cancelled && (type is null || o.Type == type))
            .Select(o => (Order: o, At: TimeZoneInfo.ConvertTimeFromUtc(DateTime.SpecifyKind(o.CreatedAt, DateTimeKind.Unspecified), zone))).ToList();
        static int Items(OrderDto o) => o.Items.Where(i => !i.IsModifierLine).Sum(i => i.Quantity);
        var cells = orders.GroupBy(x => (x.At.DayOfWeek, x.At.Hour)).Select(g => new RushHourCellDto(g.Key.DayOfWeek, g.Key.Hour,
            g.Select(x => x.At.Date).Distinct().Count(), g.Count(), g.Sum(x => Items(x.Order)), g.Sum(x => x.Order.Total),
            g.Select(x => x.Order.TableId).OfType<Guid>().Distinct().Count(), g.Sum(x => x.Order.GuestCount ?? 0))).ToList();
        decimal Value(RushHourCellDto c) => metric switch { RushHourMetric.Items => c.Items, RushHourMetric.Revenue => c.Revenue, _ => c.Orders };
        var windows = cells.GroupBy(c => c.Day).Select(g => g.OrderByDescending(Value).First()).OrderByDescending(Value).Select(c => new RushHourWindowDto(
            c.Day, c.Hour, c.Hour + 1, c.Days, c.Orders, c.Items, c.Revenue, c.Orders == 0 ? 0 : c.Revenue / c.Orders, c.PeakTables, c.PeakGuests,
            [.. orders.Where(x => x.At.DayOfWeek == c.Day && x.At.Hour == c.Hour).SelectMany(x => x.Order.Items).Where(i => !i.IsModifierLine)
                .GroupBy(i => (i.OfferItemId, i.Name)).Select(i => new RushHourItemDto(i.Key.OfferItemId, i.Key.Name, i.Sum(x => x.Quantity), i.Sum(x => x.TotalPrice)))
                .OrderByDescending(i => i.Quantity)])).ToList();
        var revenue = orders.Sum(x => x.Order.Total);
        var tables = state.List<FloorPlanDto>(org, "/api/tms/floor-plans").SelectMany(p => state.List<FloorTableDto>(org, $"/api/tms/floor-plans/{p.Id}/tables")).ToList();
        return new RushHourReportDto(metric, type, new RushHourTotalsDto(orders.Count, orders.Sum(x => Items(x.Order)), revenue,
            orders.Count == 0 ? 0 : revenue / orders.Count, orders.Sum(x => x.Order.GuestCount ?? 0)), cells, windows, new FloorCapacityDto(tables.Count, tables.Sum(t => t.Guests)), zone.Id);
    }

    // ---- Alcohol recount and declarations ------------------------------------------------------

    const string Declarations = "/api/reports/orders/alcohol-declarations";

    /// <summary>
    /// The lines sold in the range take their items' current alcohol category, each one's earlier category kept; an undo
    /// puts back what the recount changed in the range. The answer counts the lines changed.
    /// </summary>
    static IResult Recount(State state, Org org, AlcoholRecountRequest r, bool undo)
    {
        lock (state.Gate)
        {
            var (from, to) = (r.From.ToUniversalTime(), r.To.ToUniversalTime());
            var catalog = state.List<DraneTro.Contracts.Catalog.OfferItemDto>(org, "/api/offer-items").ToDictionary(i => i.Id, i => i.AlcoholCategory);
            var changed = 0;
            OrderItemDto Line(OrderItemDto i)
            {
                if (undo ? !org.Recounted.Remove(i.Id, out var before) : !catalog.TryGetValue(i.OfferItemId, out before) || before == i.AlcoholCategory) return i;
                if (!undo) org.Recounted.TryAdd(i.Id, i.AlcoholCategory);
                changed++;
                return i with { AlcoholCategory = before };
            }
            for (var n = 0; n < org.Orders.Count; n++)
                if (org.Orders[n] is var o && o.CreatedAt >= from && o.CreatedAt <= to && o.Status != OrderStatus.Cancelled)
                    org.Orders[n] = o with { Items = [.. o.Items.Select(Line)] };
            return Ok(new AlcoholRecountResultDto(changed));
        }
    }

    /// <summary>
    /// Yearly declarations made from the year's alcohol sales (the venue's calendar year): the fee from the contracts'
    /// planner over the saved declaration profile, the blocks from the contracts' rules. A draft is recalculated and
    /// acknowledged, finalized when nothing blocks it, reopened or filed; a filed one is reconciled with the returns
    /// entered after it was calculated, and corrected by a new version, which supersedes it once filed. A step taken in
    /// another status is refused.
    /// </summary>
    static void MapDeclarations(WebApplication app, State state)
    {
        app.MapGet(Declarations, (HttpContext ctx) =>
        {
            lock (state.Gate)
                return Ok(state.List<AlcoholDeclarationDto>(SessionOf(ctx).Org, Declarations).OrderByDescending(d => d.CreatedAt).Select(d => new AlcoholDeclarationSummaryDto(d.Id,
                    d.SalesYear, d.Status, d.Plan.Lines.Sum(l => l.SalesValue), d.Plan.Total, d.CalculatedAt, d.FiledAt, d.SupersedesId)).ToList());
        });
        app.MapGet(Declarations + "/{id:guid}", (HttpContext ctx, Guid id) =>
        {
            lock (state.Gate)
                return state.List<AlcoholDeclarationDto>(SessionOf(ctx).Org, Declarations).FirstOrDefault(d => d.Id == id) is { } d ? Ok(d) : NotFound(ErrorCode.AlcoholDeclarationNotFound);
        });
        app.MapPost(Declarations + "/prepare", (HttpContext ctx, CreateAlcoholDeclarationRequest r) =>
        {
            var s = SessionOf(ctx);
            lock (state.Gate)
            {
                var all = state.List<AlcoholDeclarationDto>(s.Org, Declarations);
                // A year has one version open at a time, which preparing again opens.
                if (all.FirstOrDefault(d => d.SalesYear == r.SalesYear && d.Status is AlcoholDeclarationStatus.Draft or AlcoholDeclarationStatus.Final) is { } open) return Ok(open);
                var now = DateTime.UtcNow;
                var filed = all.Where(d => d.SalesYear == r.SalesYear && d.Status == AlcoholDeclarationStatus.Filed).MaxBy(d => d.FiledAt);
                var draft = Calculate(state, s.Org, new AlcoholDeclarationDto(Guid.NewGuid(), r.SalesYear, AlcoholDeclarationStatus.Draft, filed?.Id, null, now, now, "", 0, "", null,
                    r.ReturnPolicy, AlcoholReturnPolicies.Version, null!, [], [], [], [], [], [new(AlcoholDeclarationEventKind.DraftCreated, now, s.User.Dto.Id, null)], 0, "", "",
                    now, now, null, null, null));
                state.Save(s.Org, Declarations, all.Append(draft));
                return Ok(draft);
            }
        });
        app.MapPost(Declarations + "/{id:guid}/recalculate", (HttpContext ctx, Guid id) =>
            Step(state, ctx, id, AlcoholDeclarationStatus.Draft, AlcoholDeclarationEventKind.Recalculated, null, (org, d) => Calculate(state, org, d)));
        app.MapPost(Declarations + "/{id:guid}/acknowledge", (HttpContext ctx, Guid id, AcknowledgeAlcoholDeclarationRequest r) =>
            Step(state, ctx, id, AlcoholDeclarationStatus.Draft, AlcoholDeclarationEventKind.Acknowledged, r.Kind.ToString(), (org, d) => Blocked(state, org, d with
            {
                Acknowledgements = [.. d.Acknowledgements.Select(a => a.Kind == r.Kind ? a with { Current = false } : a), new(r.Kind, SessionOf(ctx).User.Dto.Id, DateTime.UtcNow, r.Note, true)],
            })));
        app.MapPost(Declarations + "/{id:guid}/finalize", (HttpContext ctx, Guid id) => Step(state, ctx, id, AlcoholDeclarationStatus.Draft, AlcoholDeclarationEventKind.Finalized, null,
            (org, d) => Blocked(state, org, d) is { Blocks.Count: 0 } ready ? ready with { Status = AlcoholDeclarationStatus.Final, FinalizedAt = DateTime.UtcNow } : null));
        app.MapPost(Declarations + "/{id:guid}/reopen", (HttpContext ctx, Guid id) => Step(state, ctx, id, AlcoholDeclarationStatus.Final, AlcoholDeclarationEventKind.Reopened, null,
            (org, d) => Blocked(state, org, d with { Status = AlcoholDeclarationStatus.Draft, FinalizedAt = null })));
        app.MapPost(Declarations + "/{id:guid}/file", (HttpContext ctx, Guid id) => Step(state, ctx, id, AlcoholDeclarationStatus.Final, AlcoholDeclarationEventKind.Filed, null,
            (org, d) => d with { Status = AlcoholDeclarationStatus.Filed, FiledAt = DateTime.UtcNow, FiledById = SessionOf(ctx).User.Dto.Id }));
        app.MapPost(Declarations + "/{id:guid}/reconcile", (HttpContext ctx, Guid id) => Step(state, ctx, id, AlcoholDeclarationStatus.Filed, AlcoholDeclarationEventKind.AdjustmentRecorded, null,
            (org, d) =>
            {
                var sold = org.Orders.Where(o => o.CreatedAt >= d.PeriodFromUtc && o.CreatedAt < d.PeriodToUtc).ToDictionary(o => o.Id);
                var returns = org.Orders.Where(o => o.Type == OrderType.Refund && o.CreatedAt > d.CalculatedAt && o.OriginalOrderId is { } sale && sold.ContainsKey(sale))
                    .SelectMany(o => o.Items.Where(i => i.AlcoholCategory is { } c && c != AlcoholCategory.NonAlcoholic && d.Adjustments.All(a => a.OrderItemId != i.Id))
                        .Select(i => new AlcoholDeclarationAdjustmentDto(Guid.NewGuid(), AlcoholAdjustmentKind.ReturnAfterCalculation, o.Id, i.Id, null, i.AlcoholCategory,
                            Math.Abs(i.Quantity), Math.Abs(i.TotalPrice), o.CreatedAt, d.ReturnPolicy, DateTime.UtcNow, o.CreatedAt, sold[o.OriginalOrderId!.Value].PaidAt,
                            PolicyVersion: d.ReturnPolicyVersion)));
                return d with { Adjustments = [.. d.Adjustments, .. returns] };
            }, (before, after) => new AlcoholReconcileResultDto(after.Adjustments.Count - before.Adjustments.Count)));
    }

    /// <summary>
    /// Takes a step on a declaration in the status it needs, kept with its event; a change that gives null is blocked. A
    /// version filed supersedes the one it corrects.
    /// </summary>
    static IResult Step(State state, HttpContext ctx, Guid id, AlcoholDeclarationStatus needs, AlcoholDeclarationEventKind kind, string? detail,
        Func<Org, AlcoholDeclarationDto, AlcoholDeclarationDto?> change, Func<AlcoholDeclarationDto, AlcoholDeclarationDto, object>? reply = null)
    {
        var s = SessionOf(ctx);
        lock (state.Gate)
        {
            var all = state.List<AlcoholDeclarationDto>(s.Org, Declarations);
            var index = all.FindIndex(d => d.Id == id);
            if (index < 0) return NotFound(ErrorCode.AlcoholDeclarationNotFound);
            var before = all[index];
            if (before.Status != needs) return Fail(409, ErrorCode.AlcoholDeclarationStateInvalid, $"Not allowed while the declaration is {before.Status}.");
            if (change(s.Org, before) is not { } after)
                return Fail(409, ErrorCode.AlcoholDeclarationBlocked, "Blocked: " + string.Join(", ", Blocked(state, s.Org, before).Blocks));
            var now = DateTime.UtcNow;
            all[index] = after with { Events = [.. after.Events, new(kind, now, s.User.Dto.Id, detail)] };
            var old = all.FindIndex(d => d.Id == after.SupersedesId);
            if (after.Status == AlcoholDeclarationStatus.Filed && old >= 0)
                all[old] = all[old] with { Status = AlcoholDeclarationStatus.Superseded, SupersededById = id,
                    Events = [.. all[old].Events, new(AlcoholDeclarationEventKind.Superseded, now, s.User.Dto.Id, null)] };
            state.Save(s.Org, Declarations, all);
            return Ok(reply is null ? all[index] : reply(before, all[index]));
        }
    }

    /// <summary>The year's sales, fee plan and figures as they stand now, with the blocks that follow from them.</summary>
    static AlcoholDeclarationDto Calculate(State state, Org org, AlcoholDeclarationDto d)
    {
        var zone = org.Zone;
        var (from, to) = (TimeZoneInfo.ConvertTimeToUtc(new DateTime(d.SalesYear, 1, 1), zone), TimeZoneInfo.ConvertTimeToUtc(new DateTime(d.SalesYear + 1, 1, 1), zone));
        var sales = AlcoholSales(org, from, to.AddTicks(-1));
        var profile = Profile(state, org) ?? AlcoholDeclarationProfile.Empty;
        var plan = AlcoholFeePlanner.Plan(d.SalesYear, sales.Categories.ToDictionary(c => c.Category, c => c.NetValue), profile);
        static string Hash(object value) => Convert.ToHexString(System.Security.Cryptography.SHA256.HashData(JsonSerializer.SerializeToUtf8Bytes(value, State.Json)));
        return Blocked(state, org, d with
        {
            PeriodFromUtc = from, PeriodToUtc = to, TimeZone = org.Dto.TimeZone ?? "", CalculationVersion = d.CalculationVersion + 1, TariffId = plan.TariffId,
            PendingTariffId = plan.PendingTariffId, Plan = plan, Unmarked = sales.Unmarked, RefundAnomalies = sales.RefundAnomalies ?? [],
            ItemCount = sales.Categories.Sum(c => c.Quantity), SourceHash = Hash(new { sales.Categories, sales.Unmarked, profile }), DocumentHash = Hash(plan), CalculatedAt = DateTime.UtcNow,
        });
    }

    /// <summary>The contracts' blocks for the declaration's figures, the profile saved now and the acknowledgements in force.</summary>
    static AlcoholDeclarationDto Blocked(State state, Org org, AlcoholDeclarationDto d)
    {
        var profile = Profile(state, org);
        bool Acknowledged(AlcoholAcknowledgementKind kind) => d.Acknowledgements.Any(a => a.Current && a.Kind == kind);
        return d with
        {
            Blocks = AlcoholDeclarationRules.Blocks(new AlcoholDeclarationFacts(false, d.Unmarked.Count, Acknowledged(AlcoholAcknowledgementKind.UnmarkedLines),
                d.RefundAnomalies.Count, Acknowledged(AlcoholAcknowledgementKind.RefundAnomalies), d.Plan, profile ?? AlcoholDeclarationProfile.Empty, profile is not null,
                TimeZoneInfo.TryFindSystemTimeZoneById(d.TimeZone, out _), true, Acknowledged(AlcoholAcknowledgementKind.SinglePointOfSale),
                Acknowledged(AlcoholAcknowledgementKind.ReturnPolicy))),
        };
    }

    /// <summary>The organization's saved declaration profile: empty when none is saved, null when what is saved doesn't read.</summary>
    static AlcoholDeclarationProfile? Profile(State state, Org org) =>
        state.List<SettingDto>(org, "/api/settings/organization").FirstOrDefault(s => s.Key == "alcohol.declaration") is { } saved
            ? AlcoholDeclarationProfile.FromJson(saved.Value) : AlcoholDeclarationProfile.Empty;
}
