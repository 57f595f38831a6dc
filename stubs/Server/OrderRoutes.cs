// Stand-in for the DraneTro server (see Program.cs): orders as the client creates, updates, submits and pays
// them. Submitting queues the kitchen tickets and paying queues the fiscal receipt, unless the device printed them.
// Courses fired one after another, the age check of a QR order, receipts that coupons or a discount card lower, refunds and
// the returns register, voucher codes and discount cards.
using DraneTro.Contracts.Catalog;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Order;
using DraneTro.Contracts.Printer;
using static DraneTro.ServerStandIn.StandIn;

namespace DraneTro.ServerStandIn;

public static class OrderRoutes
{
    public static void Map(WebApplication app, State state)
    {
        app.MapGet("/api/orders/active", (HttpContext ctx, DateTime? since) => List(state, ctx, o =>
            o.Status is not (OrderStatus.Completed or OrderStatus.Cancelled) && (since is null || (o.UpdatedAt ?? o.CreatedAt) >= since.Value.ToUniversalTime())));
        app.MapGet("/api/orders/today", (HttpContext ctx) => List(state, ctx, o => o.CreatedAt.Date == DateTime.UtcNow.Date));
        app.MapGet("/api/orders/status/{status}", (HttpContext ctx, OrderStatus status) => List(state, ctx, o => o.Status == status));
        app.MapGet("/api/orders/table/{tableId:guid}", (HttpContext ctx, Guid tableId) => List(state, ctx, o => o.TableId == tableId));
        app.MapGet("/api/orders/number/{number:int}", (HttpContext ctx, int number) =>
        {
            lock (state.Gate)
                return SessionOf(ctx).Org.Orders.FirstOrDefault(o => o.OrderNumber == number) is { } o ? Ok(o) : NotFound(ErrorCode.OrderNotFound);
        });
        app.MapGet("/api/orders/{id:guid}", (HttpContext ctx, Guid id) => Change(state, ctx, id, o => o));
        app.MapGet("/api/orders/history", (HttpContext ctx, int page, int pageSize, DateTime? from, DateTime? to, Guid? cashierId,
            PaymentMethod[]? paymentMethods, OrderType[]? types) =>
        {
            lock (state.Gate)
            {
                var found = SessionOf(ctx).Org.Orders.Where(o => (from is null || o.CreatedAt >= from.Value.ToUniversalTime()) && (to is null || o.CreatedAt <= to.Value.ToUniversalTime())
                    && (cashierId is null || o.CashierId == cashierId) && (paymentMethods is not { Length: > 0 } || paymentMethods.Contains(o.PaymentMethod ?? 0))
                    && (types is not { Length: > 0 } || types.Contains(o.Type))).OrderByDescending(o => o.CreatedAt).ToList();
                return Ok(new PagedResult<OrderDto>(found.Skip((page - 1) * pageSize).Take(pageSize).ToList(), page, pageSize, found.Count));
            }
        });

        app.MapPost("/api/orders", (HttpContext ctx, CreateOrderRequest req) =>
        {
            var org = SessionOf(ctx).Org;
            lock (state.Gate)
            {
                // A retried create (same ClientRequestId) gets the order the first call made.
                if (req.ClientRequestId is { } rid && org.OrderByClientRequest.TryGetValue(rid, out var made))
                    return Ok(org.Orders.First(o => o.Id == made));
                var now = DateTime.UtcNow;
                var order = Totals(new OrderDto(Guid.NewGuid(), org.Orders.Select(o => o.OrderNumber).DefaultIfEmpty().Max() + 1,
                    req.TableId, req.TableName, req.PagerNumber, req.CustomerId, SessionOf(ctx).User.Dto.Id, OrderStatus.Created, req.Type,
                    req.CheckName, req.SpecialInstructions, 0, 0, 0, 0, PaymentStatus.Pending, null, null, null, now, null,
                    Items(state, org, req.Items), [], ReadyByTime: req.ReadyByTime, NotifyBeforeMinutes: req.NotifyBeforeMinutes,
                    DiscountCardId: req.DiscountCardId, PendingVoucherCodes: req.VoucherCodes, CustomerNip: req.CustomerNip,
                    IsTaxInclusive: req.IsTaxInclusive, DeliveryAddressId: req.DeliveryAddressId, DeliveryAddress: req.DeliveryAddress,
                    GuestCount: req.GuestCount, GuestPartyId: req.GuestPartyId));
                org.Orders.Add(order);
                if (req.ClientRequestId is { } id) org.OrderByClientRequest[id] = order.Id;
                return Ok(order);
            }
        });
        app.MapPut("/api/orders/{id:guid}/draft", (HttpContext ctx, Guid id, CreateOrderRequest req) => Change(state, ctx, id, o =>
            o.Status != OrderStatus.Created ? null : o with
            {
                Type = req.Type, TableId = req.TableId, TableName = req.TableName, PagerNumber = req.PagerNumber, CustomerId = req.CustomerId,
                CheckName = req.CheckName, SpecialInstructions = req.SpecialInstructions, Items = Items(state, SessionOf(ctx).Org, req.Items),
                CustomerNip = req.CustomerNip, GuestCount = req.GuestCount, IsTaxInclusive = req.IsTaxInclusive,
            }));
        app.MapPost("/api/orders/{id:guid}/items", (HttpContext ctx, Guid id, AddOrderItemRequest r) => Change(state, ctx, id, o => o with
        {
            Items = [.. o.Items, .. Items(state, SessionOf(ctx).Org, [new CreateOrderItemRequest(r.OfferItemId, r.Name, r.UnitPrice, r.Quantity,
                r.Station, r.Modifiers, r.VariantId, r.VariantName, r.Notes, r.InitialStatus, r.TaxId, r.ReadyByTime, r.CategoryName,
                r.IsModifierLine, r.CategoryId, r.SubcategoryId, r.Attributes, r.PercentRate, r.Components, r.AlcoholCategory, r.Course, r.Position)])]
        }));
        app.MapDelete("/api/orders/{id:guid}/items/{itemId:guid}", (HttpContext ctx, Guid id, Guid itemId) =>
            Change(state, ctx, id, o => o with { Items = o.Items.Where(i => i.Id != itemId).ToList() }));
        app.MapPut("/api/orders/{id:guid}/items/{itemId:guid}/status", (HttpContext ctx, Guid id, Guid itemId, SetOrderItemStatusRequest r) =>
            Change(state, ctx, id, o => o with { Items = o.Items.Select(i => i.Id == itemId ? i with { Status = r.Status, RejectionNote = r.RejectionNote } : i).ToList() }));
        app.MapPut("/api/orders/{id:guid}/guests", (HttpContext ctx, Guid id, SetOrderGuestCountRequest r) => Change(state, ctx, id, o => o with { GuestCount = r.GuestCount }));
        app.MapPut("/api/orders/{id:guid}/table", (HttpContext ctx, Guid id, SetOrderTableRequest r) =>
            Change(state, ctx, id, o => o with { TableId = r.TableId, TableName = r.TableName, PagerNumber = r.PagerNumber }));
        app.MapPut("/api/orders/{id:guid}/client", (HttpContext ctx, Guid id, SetOrderClientRequest r) =>
            Change(state, ctx, id, o => o with { CustomerId = r.ClientId, DeliveryAddressId = r.DeliveryAddressId, DeliveryAddress = r.DeliveryAddress }));
        app.MapPut("/api/orders/{id:guid}/open-details", (HttpContext ctx, Guid id, SetOpenOrderDetailsRequest r) =>
            Change(state, ctx, id, o => o with { CustomerNip = r.CustomerNip ?? o.CustomerNip }));

        app.MapPost("/api/orders/{id:guid}/submit", (HttpContext ctx, Guid id, SubmitOrderRequest? r) => Change(state, ctx, id, o =>
        {
            if (o.Status != OrderStatus.Created) return null;
            o = o with { Status = OrderStatus.Submitted };
            if (!(r?.LocallyPrinted ?? LocallyPrintedDocuments.None).HasFlag(LocallyPrintedDocuments.KitchenOrder))
                KitchenTickets(state, ctx, o, o.Items);
            return o;
        }));
        // The age check of a QR order with adult items: approved, or with its adult lines removed, the order goes to the kitchen
        // as a submit sends it; rejected, it is cancelled.
        app.MapPost("/api/orders/{id:guid}/age-check", (HttpContext ctx, Guid id, DecideAgeCheckRequest r) =>
        {
            lock (state.Gate)
                if (SessionOf(ctx).Org.Orders.FirstOrDefault(o => o.Id == id) is { AgeCheck: not AgeCheckState.Pending })
                    return Fail(409, ErrorCode.AgeCheckNotPending, "The order's age check is not pending.");
            return Change(state, ctx, id, o =>
            {
                if (o.Status != OrderStatus.Created) return null;
                if (r.Decision == AgeCheckDecision.Reject) return o with { AgeCheck = AgeCheckState.Rejected, Status = OrderStatus.Cancelled };
                o = r.Decision == AgeCheckDecision.Approve ? o with { AgeCheck = AgeCheckState.Approved }
                    : o with { AgeCheck = AgeCheckState.AdultItemsRemoved, Items = [.. o.Items.Where(i => !i.IsAgeRestricted)] };
                if (o.Items.Count == 0) return null;
                KitchenTickets(state, ctx, o, o.Items);
                return o with { Status = OrderStatus.Submitted };
            });
        });
        // Courses: the active course moves on to the next one that still has a dish, from the course the caller saw
        // (another till that moved it first wins), and its tickets go to the kitchen unless the caller's till prints them.
        app.MapPost("/api/orders/{id:guid}/courses/next", (HttpContext ctx, Guid id, StartNextCourseRequest r) =>
        {
            lock (state.Gate)
                if (SessionOf(ctx).Org.Orders.FirstOrDefault(o => o.Id == id) is { } seen && seen.ActiveCourse != r.CurrentCourse)
                    return Fail(409, ErrorCode.CourseAlreadyStarted, $"Course {seen.ActiveCourse} has already started.");
            return Change(state, ctx, id, o =>
            {
                if (o.Status is not (OrderStatus.Submitted or OrderStatus.InProgress or OrderStatus.Ready)
                    || Dishes(o).Select(i => i.Course).Where(c => c > o.ActiveCourse).Min() is not { } next) return null;
                o = o with { ActiveCourse = next };
                if (!r.PrintsOnTerminal) KitchenTickets(state, ctx, o, CourseLines(o, next, null), courseStart: true);
                return o;
            });
        });
        // The course's tickets again, for the stations given (all when none; "" for lines without a station).
        app.MapPost("/api/orders/{id:guid}/courses/ticket", (HttpContext ctx, Guid id, QueueCourseTicketRequest r) => Change(state, ctx, id, o =>
        {
            if (r.Course > o.ActiveCourse) return null;
            KitchenTickets(state, ctx, o, CourseLines(o, r.Course, r.Stations), courseStart: true);
            return o;
        }));
        app.MapPost("/api/orders/{id:guid}/start-preparation", (HttpContext ctx, Guid id) =>
            Change(state, ctx, id, o => o with { Status = OrderStatus.InProgress, KitchenStartAt = DateTime.UtcNow }));
        // Paying settles the check: the fiscal receipt is queued unless the till printed it. A check that its paid receipts
        // settled is closed already, and paying it again answers it as it is.
        app.MapPost("/api/orders/{id:guid}/pay", (HttpContext ctx, Guid id, ProcessPaymentRequest r) => Change(state, ctx, id, o =>
            o.PaymentStatus == PaymentStatus.Paid ? (o.Receipts.Any(x => x.PaymentStatus == PaymentStatus.Paid) ? o : null)
            : o.Status == OrderStatus.Cancelled ? null : Pay(ctx, o, r)));
        OrderDto Pay(HttpContext ctx, OrderDto o, ProcessPaymentRequest r)
        {
            o = o with
            {
                PaymentStatus = PaymentStatus.Paid, PaymentMethod = r.PaymentMethod, PaidAt = DateTime.UtcNow,
                CustomerNip = r.CustomerNip ?? o.CustomerNip, FiscalNumber = r.FiscalNumber, IsFiscalPrinted = r.FiscalNumber is not null,
            };
            var org = SessionOf(ctx).Org;
            if (!r.LocallyPrinted.HasFlag(LocallyPrintedDocuments.FiscalReceipt) && r.FiscalNumber is null && PrintRoutes.FiscalPrinters(state, org).FirstOrDefault() is { } fiscal)
                PrintRoutes.Enqueue(state, org, PrintJobType.FiscalReceipt, o.Id, fiscal.Id, new
                {
                    fiscalReceipt = new
                    {
                        o.OrderNumber, o.PaidAt, o.SubTotal, o.Total, o.Discount, CashierName = Name(SessionOf(ctx)), o.CustomerNip,
                        Items = o.Items.Where(i => i.Status is not (OrderItemStatus.Cancelled or OrderItemStatus.Rejected)).Select(i => new
                        {
                            i.Name, VatCategory = FiscalVatCategoryMapper.TryFromTaxRate(i.TaxRate, out var vat) ? (int)vat - 1 : (int)FiscalVatCategory.A23 - 1,
                            UnitPrice = i.Quantity > 0 ? i.TotalPrice / i.Quantity : i.UnitPrice, i.Quantity, Total = i.TotalPrice,
                        }),
                        // Split receipts already paid are the payments; the rest of the total is paid now.
                        Payments = o.Receipts.Where(x => x.PaymentStatus == PaymentStatus.Paid).Select(x => (Method: x.PaymentMethod!.Value, Amount: x.Total))
                            .Append((Method: r.PaymentMethod, Amount: o.Total - o.Receipts.Where(x => x.PaymentStatus == PaymentStatus.Paid).Sum(x => x.Total)))
                            .Where(x => x.Amount > 0).GroupBy(x => x.Method).Select(g => new { Method = g.Key.ToString(), Amount = g.Sum(x => x.Amount) }),
                    }
                });
            return o;
        }
        app.MapPost("/api/orders/{id:guid}/mark-fiscal-printed", (HttpContext ctx, Guid id) => Change(state, ctx, id, o => o with { IsFiscalPrinted = true }));
        app.MapPost("/api/orders/{id:guid}/complete", (HttpContext ctx, Guid id) =>
            Change(state, ctx, id, o => o.Status == OrderStatus.Cancelled ? null : o with { Status = OrderStatus.Completed, CompletedAt = DateTime.UtcNow }));
        app.MapPost("/api/orders/{id:guid}/cancel", (HttpContext ctx, Guid id) =>
            Change(state, ctx, id, o => o.PaymentStatus == PaymentStatus.Paid ? null : o with { Status = OrderStatus.Cancelled }));
        app.MapPost("/api/orders/{id:guid}/restore", (HttpContext ctx, Guid id) =>
            Change(state, ctx, id, o => o.Status != OrderStatus.Cancelled ? null : o with { Status = OrderStatus.Created }));

        // Split bills: receipts for parts of the amount, paid one by one. A receipt's coupons and discount card take off it what
        // they give the check, less what the check's other receipts took already. Once the paid receipts cover the check, it is
        // settled as /pay settles it, its discount the one its receipts gave.
        app.MapGet("/api/orders/{id:guid}/receipts", (HttpContext ctx, Guid id) => Change(state, ctx, id, o => o, o => o.Receipts));
        app.MapGet("/api/orders/{id:guid}/receipts/{receiptId:guid}", (HttpContext ctx, Guid id, Guid receiptId) =>
            Change(state, ctx, id, o => o, o => o.Receipts.FirstOrDefault(r => r.Id == receiptId)));
        app.MapPost("/api/orders/{id:guid}/receipts", (HttpContext ctx, Guid id, CreateReceiptRequest r) =>
        {
            var org = SessionOf(ctx).Org;
            List<VoucherDto> coupons = [];
            DiscountCardDto? card = null;
            lock (state.Gate)
            {
                foreach (var code in r.VoucherCodes ?? (r.VoucherCode is { } one ? [one] : []))
                {
                    var v = Voucher(state, org, code);
                    var refused = v is null ? ErrorCode.VoucherNotFound : !v.IsActive || v.StartsAt > DateTime.UtcNow ? ErrorCode.VoucherInactive
                        : v.ExpiresAt < DateTime.UtcNow ? ErrorCode.VoucherExpired : ErrorCode.None;
                    if (refused != ErrorCode.None) return Fail(400, refused, $"The coupon {code} can't be used.");
                    coupons.Add(v!);
                }
                if (r.DiscountCardId is { } cardId && (card = state.List<DiscountCardDto>(org, "/api/discount-cards").FirstOrDefault(c => c.Id == cardId && c.IsActive)) is null)
                    return NotFound();
            }
            ReceiptDto? receipt = null;
            return Change(state, ctx, id, o =>
            {
                if (o.PaymentStatus == PaymentStatus.Paid) return null;
                var (off, cardOff) = Discounts(o, coupons, card);
                var voucher = Math.Min(r.Amount, Math.Max(0, off - o.Receipts.Sum(x => x.VoucherDiscountAmount)));
                cardOff = Math.Min(r.Amount - voucher, Math.Max(0, cardOff - o.Receipts.Sum(x => x.DiscountCardAmount)));
                receipt = new ReceiptDto(Guid.NewGuid(), id, r.Amount, r.DiscountId, null, 0, coupons.FirstOrDefault()?.Id,
                    coupons.Count > 0 ? string.Join(", ", coupons.Select(c => c.Code)) : r.VoucherCode, voucher, r.Amount - voucher - cardOff,
                    PaymentStatus.Pending, null, null, r.Notes, DateTime.UtcNow, card?.Id, cardOff, card?.Name);
                return o with { Receipts = [.. o.Receipts, receipt] };
            }, _ => receipt);
        });
        app.MapPost("/api/orders/{id:guid}/receipts/{receiptId:guid}/pay", (HttpContext ctx, Guid id, Guid receiptId, ProcessReceiptPaymentRequest r) =>
            Change(state, ctx, id, o =>
            {
                if (!o.Receipts.Any(x => x.Id == receiptId && x.PaymentStatus != PaymentStatus.Paid)) return null;
                o = o with { Receipts = o.Receipts.Select(x => x.Id == receiptId ? x with { PaymentStatus = PaymentStatus.Paid, PaymentMethod = r.PaymentMethod, PaidAt = DateTime.UtcNow } : x).ToList() };
                var paid = o.Receipts.Where(x => x.PaymentStatus == PaymentStatus.Paid).ToList();
                if (o.PaymentStatus == PaymentStatus.Paid || paid.Sum(x => x.Amount) < o.Total) return o;
                return Pay(ctx, Totals(o with
                {
                    Discount = paid.Sum(x => x.DiscountAmount + x.VoucherDiscountAmount + x.DiscountCardAmount),
                    AppliedVouchers = [.. paid.Where(x => x.VoucherDiscountAmount > 0).Select(x => new OrderAppliedVoucherDto(x.VoucherCode!, x.VoucherDiscountAmount))],
                    DiscountCardId = paid.FirstOrDefault(x => x.DiscountCardId is not null)?.DiscountCardId ?? o.DiscountCardId,
                }), new ProcessPaymentRequest(r.PaymentMethod, r.CustomerNip, r.LocallyPrinted, r.FiscalNumber));
            }, o => o.Receipts.First(x => x.Id == receiptId)));
        app.MapPost("/api/orders/{id:guid}/receipts/{receiptId:guid}/void", (HttpContext ctx, Guid id, Guid receiptId) =>
        {
            ReceiptDto? voided = null;
            return Change(state, ctx, id, o => (voided = o.Receipts.FirstOrDefault(x => x.Id == receiptId)) is null || o.PaymentStatus == PaymentStatus.Paid
                ? null : o with { Receipts = o.Receipts.Where(x => x.Id != receiptId).ToList() }, _ => voided);
        });
        app.MapDelete("/api/orders/{id:guid}", (HttpContext ctx, Guid id) =>
        {
            lock (state.Gate)
                return SessionOf(ctx).Org.Orders.RemoveAll(o => o.Id == id) > 0 ? Ok(true) : NotFound(ErrorCode.OrderNotFound);
        });

        // Refunds: a paid check's lines that the kitchen rejected are returned through a refund order linked to it (one a
        // check), each line under an id of its own; closing the refund completes it and books each of its lines in the returns
        // register against the check's line it returns.
        app.MapPost("/api/orders/{id:guid}/create-refund", (HttpContext ctx, Guid id) =>
        {
            var org = SessionOf(ctx).Org;
            lock (state.Gate)
            {
                if (org.Orders.FirstOrDefault(o => o.Id == id) is not { } paid) return NotFound(ErrorCode.OrderNotFound);
                var rejected = paid.Items.Where(i => i.Status == OrderItemStatus.Rejected).ToList();
                var returned = rejected.Select(i => i with { Id = Guid.NewGuid(), Status = OrderItemStatus.Pending }).ToList();
                if (paid.PaymentStatus != PaymentStatus.Paid || returned.Count == 0 || org.Orders.Any(o => o.OriginalOrderId == id))
                    return Fail(409, ErrorCode.InvalidOrderStatus, "Only a paid check with rejected lines, not yet refunded, can be refunded.");
                var refund = Totals(paid with
                {
                    Id = Guid.NewGuid(), OrderNumber = org.Orders.Max(o => o.OrderNumber) + 1, CashierId = SessionOf(ctx).User.Dto.Id, Status = OrderStatus.Created,
                    Type = OrderType.Refund, PaymentStatus = PaymentStatus.Pending, PaidAt = null, CompletedAt = null, CreatedAt = DateTime.UtcNow, UpdatedAt = null,
                    Items = returned, Receipts = [], Discount = 0, AppliedVouchers = null, PendingVoucherCodes = null, OriginalOrderId = id,
                    FiscalNumber = null, IsFiscalPrinted = false, ActiveCourse = null,
                });
                org.Orders.Add(refund);
                foreach (var (line, of) in returned.Zip(rejected)) org.RefundedLines[line.Id] = of.Id;
                return Ok(refund);
            }
        });
        app.MapPost("/api/orders/{id:guid}/close-refund", (HttpContext ctx, Guid id) => Change(state, ctx, id, o =>
        {
            var org = SessionOf(ctx).Org;
            if (o.Type != OrderType.Refund || o.Status == OrderStatus.Completed || org.Orders.FirstOrDefault(x => x.Id == o.OriginalOrderId) is not { } paid) return null;
            var now = DateTime.UtcNow;
            var entries = o.Items.Select(i => new ReturnRegisterEntryDto(Guid.NewGuid(), paid.Id, org.RefundedLines.GetValueOrDefault(i.Id, i.Id), paid.OrderNumber, paid.FiscalNumber ?? "", "",
                paid.PaidAt ?? paid.CreatedAt, now, i.Name, i.Quantity, i.Quantity > 0 ? i.TotalPrice / i.Quantity : i.UnitPrice, i.TaxRate ?? 0, i.TotalPrice,
                Math.Round(i.TotalPrice * (i.TaxRate ?? 0) / (100 + (i.TaxRate ?? 0)), 2), i.TotalPrice, ReturnKind.Return, i.RejectionNote,
                paid.PaymentMethod ?? PaymentMethod.Cash, Name(SessionOf(ctx)), false));
            state.Save(org, "/api/returns", state.List<ReturnRegisterEntryDto>(org, "/api/returns").Concat(entries));
            return o with { Status = OrderStatus.Completed, CompletedAt = now, PaymentStatus = PaymentStatus.Refunded, PaymentMethod = paid.PaymentMethod };
        }));
        // The returns register: the returns booked on the days from..to (the calendar dates given), or those of one check.
        app.MapGet("/api/returns", (HttpContext ctx, DateOnly? from, DateOnly? to, Guid? orderId) =>
        {
            lock (state.Gate)
                return Ok(state.List<ReturnRegisterEntryDto>(SessionOf(ctx).Org, "/api/returns").Where(e => (orderId is null || e.OriginalOrderId == orderId)
                    && !(DateOnly.FromDateTime(e.ReturnDate) < from) && !(DateOnly.FromDateTime(e.ReturnDate) > to)).ToList());
        });

        app.MapGet("/api/vouchers/code/{code}", (HttpContext ctx, string code) =>
        {
            lock (state.Gate) return Voucher(state, SessionOf(ctx).Org, code) is { } voucher ? Ok(voucher) : NotFound(ErrorCode.VoucherNotFound);
        });

        // Discount cards: numbered in the order they are issued, active from the start, one a client.
        app.MapPost("/api/discount-cards", (HttpContext ctx, CreateDiscountCardRequest r) =>
        {
            var org = SessionOf(ctx).Org;
            lock (state.Gate)
            {
                var cards = state.List<DiscountCardDto>(org, "/api/discount-cards");
                if (r.ClientId is not null && cards.Any(c => c.ClientId == r.ClientId))
                    return Fail(409, ErrorCode.ClientCardAlreadyLinked, "The client already has a card.");
                var card = new DiscountCardDto(Guid.NewGuid(), r.Name, r.OwnerFirstName, r.OwnerLastName, r.OwnerEmail, r.OwnerPhone, true,
                    [.. r.Conditions.Select(c => new DiscountCardConditionDto(Guid.NewGuid(), c.CategoryId, c.SubcategoryId, c.DiscountPercent))], DateTime.UtcNow,
                    cards.Select(c => c.CardNumber).DefaultIfEmpty().Max() + 1, r.Description, r.ClientId);
                state.Save(org, "/api/discount-cards", cards.Append(card));
                return Ok(card);
            }
        });
        // A client without a card is answered with none.
        app.MapGet("/api/discount-cards/by-client/{clientId:guid}", (HttpContext ctx, Guid clientId) =>
        {
            lock (state.Gate)
                return Ok(state.List<DiscountCardDto>(SessionOf(ctx).Org, "/api/discount-cards").FirstOrDefault(c => c.ClientId == clientId));
        });
    }

    static string Name(Session s) => $"{s.User.Dto.FirstName} {s.User.Dto.LastName}".Trim();

    /// <summary>Vouchers are the organization's stored ones; a code is looked up without regard to case.</summary>
    static VoucherDto? Voucher(State state, Org org, string code) =>
        state.List<VoucherDto>(org, "/api/vouchers").FirstOrDefault(v => string.Equals(v.Code, code.Trim(), StringComparison.OrdinalIgnoreCase));

    /// <summary>Queues a kitchen ticket a station (modifier lines ride on their dish).</summary>
    static void KitchenTickets(State state, HttpContext ctx, OrderDto o, IEnumerable<OrderItemDto> lines, bool courseStart = false)
    {
        foreach (var station in lines.Where(i => !i.IsModifierLine).GroupBy(i => i.Station ?? "*"))
            PrintRoutes.Enqueue(state, SessionOf(ctx).Org, PrintJobType.KitchenOrder, o.Id, null, new
            {
                kitchenOrder = new
                {
                    o.OrderNumber, o.TableName, SubmittedAt = DateTime.UtcNow, StationName = station.Key,
                    CreatedByName = Name(SessionOf(ctx)), o.ActiveCourse, IsCourseStart = courseStart,
                    Items = station.Select(i => new { i.Name, i.Quantity, i.Station, Note = i.Notes, Modifiers = i.Modifiers.Select(m => m.Name), i.Course }),
                }
            });
    }

    /// <summary>Dish lines still on the order that carry a course.</summary>
    static IEnumerable<OrderItemDto> Dishes(OrderDto o) =>
        o.Items.Where(i => !i.IsModifierLine && i.Status != OrderItemStatus.Cancelled && i.Course is not null);

    /// <summary>The lines of a course still to be made, at the stations given (all when null).</summary>
    static IEnumerable<OrderItemDto> CourseLines(OrderDto o, int course, IReadOnlyList<string>? stations) =>
        Dishes(o).Where(i => i.Course == course && i.Status is OrderItemStatus.Pending or OrderItemStatus.InProgress
            && (stations is null || stations.Contains(i.Station ?? "", StringComparer.OrdinalIgnoreCase)));

    static IResult List(State state, HttpContext ctx, Func<OrderDto, bool> match)
    {
        lock (state.Gate) return Ok(SessionOf(ctx).Org.Orders.Where(match).ToList());
    }

    /// <summary>Applies a change to one order; a change that returns null is not allowed in the order's state.</summary>
    static IResult Change(State state, HttpContext ctx, Guid id, Func<OrderDto, OrderDto?> change, Func<OrderDto, object?>? reply = null)
    {
        var org = SessionOf(ctx).Org;
        lock (state.Gate)
        {
            var index = org.Orders.FindIndex(o => o.Id == id);
            if (index < 0) return NotFound(ErrorCode.OrderNotFound);
            var before = org.Orders[index];
            var after = change(before);
            if (after is null) return Fail(409, ErrorCode.InvalidOrderStatus, $"Not allowed while the order is {before.Status}/{before.PaymentStatus}.");
            if (!ReferenceEquals(after, before)) org.Orders[index] = after = Totals(after with { UpdatedAt = DateTime.UtcNow });
            return (reply is null ? after : reply(after)) is { } data ? Ok(data) : NotFound(ErrorCode.ReceiptNotFound);
        }
    }

    internal static List<OrderItemDto> Items(State state, Org org, IEnumerable<CreateOrderItemRequest> items)
    {
        var taxes = state.List<TaxDto>(org, "/api/taxes");
        return items.Select((i, n) => new OrderItemDto(Guid.NewGuid(), i.OfferItemId, i.Name, i.UnitPrice, i.TaxId, i.Quantity,
            (i.UnitPrice + (i.Modifiers ?? []).Sum(m => m.IsPercent ? i.UnitPrice * m.PriceAdjustment / 100 : m.PriceAdjustment)) * i.Quantity,
            i.Station, i.Notes, i.InitialStatus ?? OrderItemStatus.Pending,
            (i.Modifiers ?? []).Select(m => new OrderItemModifierDto(Guid.NewGuid(), m.ModifierId, m.Name, m.PriceAdjustment, m.IsPercent, m.ExcludeFromKitchen)).ToList(),
            i.VariantId, i.VariantName, TaxRate: taxes.FirstOrDefault(t => t.Id == i.TaxId)?.Value, IsModifierLine: i.IsModifierLine,
            CategoryId: i.CategoryId, SubcategoryId: i.SubcategoryId, PercentRate: i.PercentRate, Components: i.Components,
            AlcoholCategory: i.AlcoholCategory, Course: i.Course, Position: i.Position ?? n)).ToList();
    }

    /// <summary>
    /// What coupons and a discount card take off a check's lines that count. Each coupon takes from the dishes in its scope (an
    /// item, else a subcategory, a category or the whole check) unless a coupon before it took one of them: a percentage of
    /// them, a fixed amount off them (off each for an item coupon), or all of them for a free item. The card takes from each
    /// line the percent of its most specific condition (subcategory, category, then a general one; a modifier line only
    /// takes a general one).
    /// </summary>
    static (decimal Coupons, decimal Card) Discounts(OrderDto o, List<VoucherDto> coupons, DiscountCardDto? card)
    {
        var lines = o.Items.Where(i => i.Status is not (OrderItemStatus.Cancelled or OrderItemStatus.Rejected)).ToList();
        var taken = new HashSet<Guid>();
        var off = 0m;
        foreach (var v in coupons)
        {
            var hit = lines.Where(i => !i.IsModifierLine && (v.Type is VoucherType.Percentage or VoucherType.Fixed
                ? v.SubcategoryId is { } sub ? i.SubcategoryId == sub : v.CategoryId is null || i.CategoryId == v.CategoryId
                : i.OfferItemId == v.OfferItemId)).ToList();
            if (hit.Count == 0 || hit.Any(i => taken.Contains(i.Id))) continue;
            var basis = hit.Sum(i => i.TotalPrice);
            off += Math.Round(v.Type switch
            {
                VoucherType.Percentage or VoucherType.ItemPercentage => basis * v.Value / 100,
                VoucherType.Fixed => Math.Min(v.Value, Math.Max(0, Math.Min(basis, lines.Sum(i => i.TotalPrice) - off))),
                VoucherType.ItemFixed => hit.Sum(i => Math.Min(v.Value, i.TotalPrice)),
                _ => basis,
            }, 2);
            taken.UnionWith(hit.Select(i => i.Id));
        }
        var conditions = card?.Conditions ?? [];
        var general = conditions.FirstOrDefault(c => c.CategoryId is null && c.SubcategoryId is null);
        return (off, lines.Sum(i => Math.Round(i.TotalPrice * ((i.IsModifierLine ? general : conditions.FirstOrDefault(c => c.SubcategoryId is not null && c.SubcategoryId == i.SubcategoryId)
            ?? conditions.FirstOrDefault(c => c.SubcategoryId is null && c.CategoryId is not null && c.CategoryId == i.CategoryId) ?? general)?.DiscountPercent ?? 0) / 100, 2)));
    }

    /// <summary>
    /// Sums the lines that count (not cancelled or rejected); tax is the part of each line its rate holds. Counts the
    /// dishes' courses: the kitchen starts with the first course holding a dish for a station, else the first one.
    /// </summary>
    internal static OrderDto Totals(OrderDto o)
    {
        var lines = o.Items.Where(i => i.Status is not (OrderItemStatus.Cancelled or OrderItemStatus.Rejected)).ToList();
        var sub = lines.Sum(i => i.TotalPrice);
        var tax = Math.Round(lines.Sum(i => (i.TaxRate ?? 0) / 100 * i.TotalPrice / (o.IsTaxInclusive ? 1 + (i.TaxRate ?? 0) / 100 : 1)), 2);
        var dishes = Dishes(o).ToList();
        return o with
        {
            SubTotal = sub, Tax = tax, Total = sub - o.Discount + (o.IsTaxInclusive ? 0 : tax), CourseCount = dishes.Select(i => i.Course).Distinct().Count(),
            ActiveCourse = dishes.Count == 0 ? null : o.ActiveCourse ?? dishes.Where(i => !string.IsNullOrWhiteSpace(i.Station)).Min(i => i.Course) ?? dishes.Min(i => i.Course),
        };
    }
}
