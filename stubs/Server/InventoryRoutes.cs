// Stand-in for the DraneTro server (see Program.cs): the inventory routes whose answers are worked out rather than
// stored as sent. Products, suppliers and categories get the fields the server fills in; stock is kept in lots that
// receipts open and consumption and waste draw down oldest first, each change a movement; a receipt is a delivery;
// a stocktake counts the products against what is on hand and books the difference. The rest of /api/inventory
// goes to the generic store, where a collection nobody stored yet reads as empty.
using System.Text.Json;
using System.Text.Json.Nodes;
using DraneTro.Contracts.Catalog;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Inventory;
using static DraneTro.ServerStandIn.StandIn;

namespace DraneTro.ServerStandIn;

public static class InventoryRoutes
{
    const string Base = "/api/inventory";

    public static void Map(WebApplication app, State state)
    {
        foreach (var path in new[] { "/categories", "/suppliers", "/recipes", "/supply-plans" })
            app.MapGet(Base + path, (HttpContext ctx) => { lock (state.Gate) return Ok(state.Store.GetValueOrDefault(State.Key(OrgOf(ctx), Base + path))?.DeepClone() ?? new JsonArray()); });
        app.MapGet(Base + "/units", (HttpContext ctx) => { lock (state.Gate) return Ok(Units(state, OrgOf(ctx)!)); });

        app.MapPost(Base + "/suppliers", (HttpContext ctx, JsonObject body) => AddWithDefaults(state, ctx, "/suppliers", body, new() { ["isActive"] = true }));
        app.MapPost(Base + "/categories", (HttpContext ctx, JsonObject body) => AddWithDefaults(state, ctx, "/categories", body, new() { ["sortOrder"] = 100 }));

        app.MapGet(Base + "/products", (HttpContext ctx) => { lock (state.Gate) return Ok(Products(state, OrgOf(ctx)!)); });
        app.MapPost(Base + "/products", (HttpContext ctx, UpdateProductRequest r) => SaveProduct(state, ctx, null, r));
        app.MapPut(Base + "/products/{id:guid}", (HttpContext ctx, Guid id, UpdateProductRequest r) => SaveProduct(state, ctx, id, r));

        app.MapGet(Base + "/stock", (HttpContext ctx, bool? includeInactive) =>
        {
            var org = OrgOf(ctx)!;
            lock (state.Gate)
            {
                var lots = Lots(state, org);
                return Ok(Products(state, org).Where(p => p.IsActive || includeInactive == true).Select(p =>
                {
                    var open = lots.Where(l => l.ProductId == p.Id && !l.IsClosed).ToList();
                    var onHand = open.Sum(l => l.RemainingQuantity);
                    return new ProductStockDto(p.Id, p.Name, p.Sku, p.StockUnitAbbreviation, onHand, open.Sum(l => l.RemainingValue), p.MinStock,
                        p.MinStock is { } min && onHand < min, open.Count, open.Min(l => l.ExpiryDate));
                }).ToList());
            }
        });
        app.MapGet(Base + "/stock/{productId:guid}/lots", (HttpContext ctx, Guid productId, bool? includeClosed) =>
        {
            lock (state.Gate) return Ok(Lots(state, OrgOf(ctx)!).Where(l => l.ProductId == productId && (!l.IsClosed || includeClosed == true)).ToList());
        });
        app.MapGet(Base + "/movements", (HttpContext ctx, Guid? productId, StockMovementType? type, DateTime? from, DateTime? to, int? limit) =>
        {
            lock (state.Gate)
                return Ok(state.List<StockMovementDto>(OrgOf(ctx)!, Base + "/movements")
                    .Where(m => (productId is null || m.ProductId == productId) && (type is null || m.Type == type)
                        && (from is null || m.OccurredAt >= from) && (to is null || m.OccurredAt < to))
                    .OrderByDescending(m => m.OccurredAt).Take(limit ?? 500).ToList());
        });
        app.MapPost(Base + "/movements/receive", (HttpContext ctx, ReceiveStockRequest r) =>
        {
            lock (state.Gate) return Receive(state, ctx, [r]) is { } lots ? Ok(lots[0]) : NotFound(ErrorCode.NotFound);
        });
        app.MapPost(Base + "/movements/receive-batch", (HttpContext ctx, ReceiveBatchRequest r) =>
        {
            lock (state.Gate) return Receive(state, ctx, r.Lines) is { } lots ? Ok(lots) : NotFound(ErrorCode.NotFound);
        });
        app.MapPost(Base + "/movements/consume", (HttpContext ctx, ConsumeStockRequest r) =>
        {
            lock (state.Gate) return Withdraw(state, ctx, r.ProductId, r.Quantity, r.UnitId, StockMovementType.Consumption, null, r.Note, r.OccurredAt);
        });
        app.MapPost(Base + "/movements/waste", (HttpContext ctx, WasteStockRequest r) =>
        {
            lock (state.Gate) return Withdraw(state, ctx, r.ProductId, r.Quantity, r.UnitId, StockMovementType.Waste, r.Reason, r.Note, r.OccurredAt);
        });
        app.MapGet(Base + "/deliveries", (HttpContext ctx, DateTime? from, DateTime? to, string? search, int? limit) =>
        {
            var org = OrgOf(ctx)!;
            lock (state.Gate)
                return Ok(Deliveries(state, org)
                    .Where(d => (from is null || d.ReceivedAt >= from) && (to is null || d.ReceivedAt < to)
                        && (string.IsNullOrWhiteSpace(search) || $"{d.DocumentNumber} {d.SupplierName}".Contains(search, StringComparison.OrdinalIgnoreCase)))
                    .OrderByDescending(d => d.ReceivedAt).Take(limit ?? 200)
                    .Select(d => new DeliverySummaryDto(d.Id, d.ReceivedAt, d.SupplierId, d.SupplierName, d.DocumentNumber, d.Lines.Count, d.TotalValue, d.RemainingValue))
                    .ToList());
        });
        app.MapGet(Base + "/deliveries/{id:guid}", (HttpContext ctx, Guid id) =>
        {
            lock (state.Gate) return Deliveries(state, OrgOf(ctx)!).FirstOrDefault(d => d.Id == id) is { } d ? Ok(d) : NotFound();
        });

        app.MapGet(Base + "/stocktakes", (HttpContext ctx) =>
        {
            lock (state.Gate)
                return Ok(state.List<StocktakeDto>(OrgOf(ctx)!, Base + "/stocktakes").OrderByDescending(s => s.StartedAt)
                    .Select(s => new StocktakeSummaryDto(s.Id, s.Number, s.Status, s.StartedAt, s.CompletedAt, s.StartedByUserName, s.LineCount, s.CountedLineCount, s.TotalCostImpact))
                    .ToList());
        });
        app.MapPost(Base + "/stocktakes", (HttpContext ctx, StartStocktakeRequest r) =>
        {
            var org = OrgOf(ctx)!;
            lock (state.Gate)
            {
                var all = state.List<StocktakeDto>(org, Base + "/stocktakes");
                if (all.Any(s => s.Status == StocktakeStatus.Draft)) return Fail(409, ErrorCode.ValidationError, "A stocktake is already open.");
                var lots = Lots(state, org);
                var lines = Products(state, org).Where(p => p.IsActive).Select(p => new StocktakeLineDto(Guid.NewGuid(), p.Id, p.Name, p.Sku, p.StockUnitAbbreviation,
                    lots.Where(l => l.ProductId == p.Id && !l.IsClosed).Sum(l => l.RemainingQuantity), null, null, null, null, false)).ToList();
                var take = new StocktakeDto(Guid.NewGuid(), $"INW/{all.Count + 1}", StocktakeStatus.Draft, DateTime.UtcNow, null, UserName(ctx), null, r.Note,
                    lines.Count, 0, null, lines);
                Write(state, org, "/stocktakes", [.. all, take]);
                return Ok(take);
            }
        });
        app.MapPut(Base + "/stocktakes/{id:guid}/lines/{lineId:guid}", (HttpContext ctx, Guid id, Guid lineId, SetStocktakeCountRequest r) =>
        {
            StocktakeLineDto? changed = null;
            var result = ChangeStocktake(state, ctx, id, s =>
            {
                var lines = s.Lines.Select(l => l.Id != lineId ? l : changed = l with { Counted = r.Quantity, IsCounted = r.Quantity is not null }).ToList();
                return s with { Lines = lines, CountedLineCount = lines.Count(l => l.IsCounted) };
            });
            return changed is null ? NotFound() : Ok(changed);
        });
        app.MapPost(Base + "/stocktakes/{id:guid}/cancel", (HttpContext ctx, Guid id) =>
            ChangeStocktake(state, ctx, id, s => s with { Status = StocktakeStatus.Cancelled, CompletedAt = DateTime.UtcNow }));
        app.MapPost(Base + "/stocktakes/{id:guid}/complete", (HttpContext ctx, Guid id, CompleteStocktakeRequest r) => ChangeStocktake(state, ctx, id, s =>
        {
            // Each counted line books the difference against what is on hand now, at the oldest lots' cost.
            var org = OrgOf(ctx)!;
            var products = Products(state, org);
            var lines = s.Lines.Select(l =>
            {
                if (l.Counted is not { } counted) return l;
                var product = products.First(p => p.Id == l.ProductId);
                var actual = Lots(state, org).Where(x => x.ProductId == l.ProductId && !x.IsClosed).Sum(x => x.RemainingQuantity);
                var difference = counted - actual;
                var cost = difference < 0 ? -Draw(state, ctx, product, -difference, StockMovementType.Adjustment, null, r.Note ?? s.Number, null)
                    : difference > 0 ? Book(state, ctx, [(product, difference, product.UnitCost ?? 0m, new ReceiveStockRequest(product.Id, difference, product.StockUnitId, product.UnitCost ?? 0m, DocumentNumber: s.Number))], StockMovementType.Adjustment).Sum(x => x.RemainingValue)
                    : 0m;
                return l with { ActualAtCompletion = actual, Difference = difference, CostImpact = cost };
            }).ToList();
            return s with { Status = StocktakeStatus.Completed, CompletedAt = DateTime.UtcNow, CompletedByUserName = UserName(ctx), Note = r.Note ?? s.Note,
                Lines = lines, TotalCostImpact = lines.Sum(l => l.CostImpact ?? 0m) };
        }));
    }

    static IResult AddWithDefaults(State state, HttpContext ctx, string path, JsonObject body, JsonObject defaults)
    {
        var org = OrgOf(ctx)!;
        body["id"] = Guid.NewGuid().ToString();
        body["createdAt"] ??= DateTime.UtcNow;
        foreach (var (key, value) in defaults) body[key] ??= value?.DeepClone();
        lock (state.Gate)
        {
            if (state.Store.GetValueOrDefault(State.Key(org, Base + path)) is not JsonArray list) state.Store[State.Key(org, Base + path)] = list = [];
            list.Add(body.DeepClone());
        }
        return Ok(body);
    }

    static IResult SaveProduct(State state, HttpContext ctx, Guid? id, UpdateProductRequest r)
    {
        var org = OrgOf(ctx)!;
        lock (state.Gate)
        {
            var products = Products(state, org);
            var old = products.FirstOrDefault(p => p.Id == id);
            if (id is not null && old is null) return NotFound(ErrorCode.NotFound);
            var unit = Units(state, org).FirstOrDefault(u => u.Id == r.StockUnitId);
            if (unit is null) return Fail(400, ErrorCode.ValidationError, "Unknown unit.");
            var supplier = state.List<SupplierDto>(org, Base + "/suppliers").FirstOrDefault(s => s.Id == r.DefaultSupplierId);
            var product = new ProductDto(old?.Id ?? Guid.NewGuid(), r.Name, r.Sku ?? "", unit.Id, unit.Abbreviation, unit.RootUnitId, unit.FactorToRoot,
                supplier?.Id, supplier?.Name, r.ShelfLifeDays, r.MinStock, id is null || r.IsActive, old?.CreatedAt ?? DateTime.UtcNow, old?.UnitCost,
                old?.IsCostEstimated ?? false, r.AlcoholCategory, r.AlcoholPercent, r.CategoryId ?? Guid.Empty, old?.SupplierItemCount ?? 0);
            products.Remove(old!);
            Write(state, org, "/products", [.. products, product]);
            return Ok(product);
        }
    }

    /// <summary>Opens a lot a line, books a movement for each and, for receipts, one delivery for the lot of them; null when a product is unknown.</summary>
    static List<StockLotDto>? Receive(State state, HttpContext ctx, IReadOnlyList<ReceiveStockRequest> requests)
    {
        var products = Products(state, OrgOf(ctx)!);
        var lines = new List<(ProductDto, decimal, decimal, ReceiveStockRequest)>();
        foreach (var r in requests)
        {
            if (products.FirstOrDefault(p => p.Id == r.ProductId) is not { } product) return null;
            var factor = ToStock(state, ctx, product, r.UnitId);
            lines.Add((product, r.Quantity * factor, r.UnitPrice / factor, r));
        }
        return Book(state, ctx, lines, StockMovementType.Receipt);
    }

    static List<StockLotDto> Book(State state, HttpContext ctx, List<(ProductDto Product, decimal Quantity, decimal UnitCost, ReceiveStockRequest Request)> lines, StockMovementType type)
    {
        var org = OrgOf(ctx)!;
        var first = lines[0].Request;
        var supplier = state.List<SupplierDto>(org, Base + "/suppliers").FirstOrDefault(s => s.Id == first.SupplierId);
        var at = first.OccurredAt ?? DateTime.UtcNow;
        var batch = Guid.NewGuid();
        var lots = Lots(state, org);
        var count = lots.Count;
        var opened = lines.Select(l => new StockLotDto(Guid.NewGuid(), l.Product.Id, l.Product.Name, l.Request.LotNumber ?? $"L{++count:0000}", supplier?.Id,
            supplier?.Name ?? "", l.Quantity, l.Quantity, l.Product.StockUnitAbbreviation, l.UnitCost, Math.Round(l.Quantity * l.UnitCost, 2), at,
            l.Request.ExpiryDate ?? (l.Product.ShelfLifeDays is { } days ? DateOnly.FromDateTime(at).AddDays(days) : null), l.Request.DocumentNumber ?? "", false, batch)).ToList();
        Write(state, org, "/lots", [.. lots, .. opened]);
        Write(state, org, "/movements", [.. state.List<StockMovementDto>(org, Base + "/movements"), .. opened.Select((lot, i) => Movement(ctx, lot, type, lot.InitialQuantity,
            lines[i].Request.Quantity, lot.RemainingValue, null, lines[i].Request.Note, at))]);
        var products = Products(state, org);
        foreach (var lot in opened)
            products = [.. products.Select(p => p.Id == lot.ProductId ? p with { UnitCost = lot.UnitCost, IsCostEstimated = false } : p)];
        Write(state, org, "/products", products);
        if (type == StockMovementType.Receipt)
            Write(state, org, "/deliveries", [.. Deliveries(state, org), new DeliveryDto(batch, at, supplier?.Id, supplier?.Name, first.DocumentNumber, opened.Sum(l => l.RemainingValue),
                opened.Sum(l => l.RemainingValue), [.. opened.Select(l => new DeliveryLineDto(l.Id, l.ProductId, l.ProductName, products.First(p => p.Id == l.ProductId).Sku,
                    l.LotNumber, l.InitialQuantity, l.RemainingQuantity, l.UnitAbbreviation, l.UnitCost, l.RemainingValue, l.ExpiryDate, false))])]);
        return opened;
    }

    static IResult Withdraw(State state, HttpContext ctx, Guid productId, decimal quantity, Guid unitId, StockMovementType type, WasteReason? reason, string? note, DateTime? at)
    {
        var org = OrgOf(ctx)!;
        if (Products(state, org).FirstOrDefault(p => p.Id == productId) is not { } product) return NotFound(ErrorCode.NotFound);
        var count = state.List<StockMovementDto>(org, Base + "/movements").Count;
        var stockQuantity = quantity * ToStock(state, ctx, product, unitId);
        var onHand = Lots(state, org).Where(l => l.ProductId == productId && !l.IsClosed).Sum(l => l.RemainingQuantity);
        if (stockQuantity > onHand) return Fail(400, ErrorCode.ValidationError, $"Only {onHand} {product.StockUnitAbbreviation} on hand.");
        Draw(state, ctx, product, stockQuantity, type, reason, note, at, quantity);
        return Ok(state.List<StockMovementDto>(org, Base + "/movements").Skip(count).ToList());
    }

    /// <summary>Takes a quantity from the product's open lots, oldest first, a movement per lot; returns the cost taken.</summary>
    static decimal Draw(State state, HttpContext ctx, ProductDto product, decimal quantity, StockMovementType type, WasteReason? reason, string? note, DateTime? at, decimal? entered = null)
    {
        var org = OrgOf(ctx)!;
        var lots = Lots(state, org);
        var movements = state.List<StockMovementDto>(org, Base + "/movements");
        var cost = 0m;
        foreach (var lot in lots.Where(l => l.ProductId == product.Id && !l.IsClosed).OrderBy(l => l.ReceivedAt).ToList())
        {
            if (quantity <= 0) break;
            var taken = Math.Min(quantity, lot.RemainingQuantity);
            quantity -= taken;
            var remaining = lot.RemainingQuantity - taken;
            lots[lots.IndexOf(lot)] = lot with { RemainingQuantity = remaining, RemainingValue = Math.Round(remaining * lot.UnitCost, 2), IsClosed = remaining == 0 };
            cost += Math.Round(taken * lot.UnitCost, 2);
            movements.Add(Movement(ctx, lot, type, -taken, -(entered ?? taken), Math.Round(taken * lot.UnitCost, 2), reason, note, at ?? DateTime.UtcNow));
        }
        Write(state, org, "/lots", lots);
        Write(state, org, "/movements", movements);
        // A delivery's remaining value follows its lots.
        Write(state, org, "/deliveries", [.. Deliveries(state, org).Select(d => d with
        {
            Lines = [.. d.Lines.Select(l => lots.First(x => x.Id == l.LotId) is var x ? l with { Remaining = x.RemainingQuantity, IsClosed = x.IsClosed } : l)],
            RemainingValue = lots.Where(x => d.Lines.Any(l => l.LotId == x.Id)).Sum(x => x.RemainingValue),
        })]);
        return cost;
    }

    static StockMovementDto Movement(HttpContext ctx, StockLotDto lot, StockMovementType type, decimal quantity, decimal entered, decimal cost, WasteReason? reason, string? note, DateTime at) =>
        new(Guid.NewGuid(), lot.ProductId, lot.ProductName, lot.Id, lot.LotNumber, type, quantity, lot.UnitAbbreviation, entered, null, cost, reason, note, at,
            SessionOf(ctx).User.Dto.Id, UserName(ctx), lot.DocumentNumber);

    static IResult ChangeStocktake(State state, HttpContext ctx, Guid id, Func<StocktakeDto, StocktakeDto> change)
    {
        var org = OrgOf(ctx)!;
        lock (state.Gate)
        {
            var all = state.List<StocktakeDto>(org, Base + "/stocktakes");
            var index = all.FindIndex(s => s.Id == id);
            if (index < 0) return NotFound();
            if (all[index].Status != StocktakeStatus.Draft) return Fail(409, ErrorCode.ValidationError, "The stocktake is closed.");
            all[index] = change(all[index]);
            Write(state, org, "/stocktakes", all);
            return Ok(all[index]);
        }
    }

    /// <summary>How many of the product's stock unit one of the given unit makes (1 for the stock unit or an unknown unit).</summary>
    static decimal ToStock(State state, HttpContext ctx, ProductDto product, Guid unitId) =>
        Units(state, OrgOf(ctx)!).FirstOrDefault(u => u.Id == unitId) is { } unit && unit.RootUnitId == product.RootUnitId && product.StockUnitFactorToRoot != 0
            ? unit.FactorToRoot / product.StockUnitFactorToRoot : 1m;

    static string UserName(HttpContext ctx) => SessionOf(ctx).User.Dto is var u ? $"{u.FirstName} {u.LastName}".Trim() : "";

    static List<MeasurementUnitDto> Units(State state, Org org) => state.List<MeasurementUnitDto>(org, "/api/measurement-units");
    static List<ProductDto> Products(State state, Org org) => state.List<ProductDto>(org, Base + "/products");
    static List<StockLotDto> Lots(State state, Org org) => state.List<StockLotDto>(org, Base + "/lots");
    static List<DeliveryDto> Deliveries(State state, Org org) => state.List<DeliveryDto>(org, Base + "/deliveries");

    static void Write<T>(State state, Org org, string path, List<T> items) =>
        state.Store[State.Key(org, Base + path)] = JsonSerializer.SerializeToNode(items, State.Json)!;
}
