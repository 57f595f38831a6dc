// Stand-in for the DraneTro server (see Program.cs): the inventory routes whose answers are worked out rather than
// stored as sent. Products, suppliers and categories get the fields the server fills in; stock is kept in lots that
// receipts open and consumption and waste draw down oldest first, each change a movement; a receipt is a delivery;
// a stocktake counts the products against what is on hand and books the difference. Recipes are costed from their
// ingredients' last prices, an invoice's lines are matched to the supplier's items or products by name and received,
// a supply plan draws its dishes' recipes against stock, a supplier's correction returns goods from a delivery's lots.
// Shortfalls are those stored by the sales that ran short. Invoicing (/api/billing) is InvoicingRoutes, at the end.
// The rest of /api/inventory goes to the generic store.
using System.Text.Json;
using System.Text.Json.Nodes;
using DraneTro.Contracts.Billing;
using DraneTro.Contracts.Catalog;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Identity;
using DraneTro.Contracts.Inventory;
using DraneTro.Contracts.Order;
using DraneTro.Contracts.Printer;
using DraneTro.Contracts.Tax;
using static DraneTro.ServerStandIn.StandIn;

namespace DraneTro.ServerStandIn;

public static class InventoryRoutes
{
    const string Base = "/api/inventory";

    public static void Map(WebApplication app, State state)
    {
        foreach (var path in new[] { "/categories", "/suppliers" })
            app.MapGet(Base + path, (HttpContext ctx) => { lock (state.Gate) return Ok(state.Store.GetValueOrDefault(State.Key(OrgOf(ctx), Base + path))?.DeepClone() ?? new JsonArray()); });
        MapRecipesAndPurchases(app, state);
        InvoicingRoutes.Map(app, state);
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

    /// <summary>Recipes costed from their ingredients' last prices, supplier items, invoice entry, supply plans, shortfalls and settings.</summary>
    static void MapRecipesAndPurchases(WebApplication app, State state)
    {
        app.MapGet(Base + "/settings", (HttpContext ctx) =>
        {
            lock (state.Gate) return Ok(state.Store.GetValueOrDefault(State.Key(OrgOf(ctx), Base + "/settings"))?.DeepClone()
                ?? JsonSerializer.SerializeToNode(new InventorySettingsDto(false, false), State.Json));
        });

        app.MapGet(Base + "/recipes", (HttpContext ctx) => { lock (state.Gate) return Ok(Recipes(state, OrgOf(ctx)!)); });
        app.MapGet(Base + "/recipes/{type}/{targetId:guid}", (HttpContext ctx, RecipeTargetType type, Guid targetId) =>
        {
            // A target without a recipe is no error: the answer is empty.
            lock (state.Gate) return Ok(Recipes(state, OrgOf(ctx)!).FirstOrDefault(r => r.TargetType == type && r.TargetId == targetId));
        });
        app.MapDelete(Base + "/recipes/{type}/{targetId:guid}", (HttpContext ctx, RecipeTargetType type, Guid targetId) =>
        {
            var org = OrgOf(ctx)!;
            lock (state.Gate)
            {
                var recipes = Recipes(state, org);
                if (recipes.RemoveAll(r => r.TargetType == type && r.TargetId == targetId) == 0) return NotFound();
                Write(state, org, "/recipes", recipes);
                return Ok(true);
            }
        });
        app.MapPost(Base + "/recipes", (HttpContext ctx, UpsertRecipeRequest r) =>
        {
            var org = OrgOf(ctx)!;
            lock (state.Gate)
            {
                var products = Products(state, org);
                if (r.Lines.FirstOrDefault(l => products.All(p => p.Id != l.ProductId)) is not null) return NotFound();
                var recipes = Recipes(state, org);
                var old = recipes.FirstOrDefault(x => x.TargetType == r.TargetType && x.TargetId == r.TargetId);
                recipes.Remove(old!);
                var recipe = Cost(state, org, new RecipeDto(old?.Id ?? Guid.NewGuid(), r.TargetType, r.TargetId, r.IsActive, true,
                    [.. r.Lines.Select(l => new RecipeLineDto(Guid.NewGuid(), l.ProductId, "", l.Quantity, l.UnitId, "", l.WastePercent, 0, true))],
                    ManualCost: r.ManualCost, UseManualCost: r.UseManualCost));
                Write(state, org, "/recipes", [.. recipes, recipe]);
                return Ok(recipe);
            }
        });
        // A basket drawn through its recipes against the stock on hand; asked without a session (the storefront asks it
        // too), so the organization is the one whose recipes the basket's items have.
        app.MapPost(Base + "/recipes/check-availability", (HttpContext ctx, AvailabilityCheckRequest r) =>
        {
            lock (state.Gate)
            {
                var org = OrgOf(ctx) ?? state.Orgs.FirstOrDefault(o => Recipes(state, o).Any(x => r.Lines.Any(l => l.TargetId == x.TargetId)));
                var shortfalls = org is null ? [] : Plan(state, org, [.. r.Lines.Select(l => new SupplyPlanLineRequest(l.TargetType, l.TargetId, "", l.Quantity,
                    l.ModifierIds, l.ComponentOfferItemIds))], false).Requirements.Where(x => x.Required > x.OnHand)
                    .Select(x => new ProductShortfallDto(x.ProductId, x.ProductName, x.Required, x.OnHand, x.Required - x.OnHand, x.UnitAbbreviation)).ToList();
                return Ok(new AvailabilityCheckResultDto(shortfalls.Count == 0, shortfalls));
            }
        });

        app.MapGet(Base + "/supplier-items", (HttpContext ctx, Guid? productId) =>
        {
            lock (state.Gate) return Ok(SupplierItems(state, OrgOf(ctx)!).Where(i => productId is null || i.ProductId == productId).OrderBy(i => i.Name).ToList());
        });
        app.MapPut(Base + "/supplier-items/{id:guid}", (HttpContext ctx, Guid id, UpdateSupplierItemRequest r) => ChangeSupplierItem(state, ctx, id, (org, item) =>
        {
            var supplier = state.List<SupplierDto>(org, Base + "/suppliers").FirstOrDefault(s => s.Id == r.SupplierId);
            return item with { Name = r.Name, SupplierSku = r.SupplierSku, SupplierId = supplier?.Id, SupplierName = supplier?.Name ?? "", UnitId = r.UnitId,
                UnitAbbreviation = Units(state, org).FirstOrDefault(u => u.Id == r.UnitId)?.Abbreviation ?? "", PackQuantity = r.PackQuantity, PackLabel = r.PackLabel, IsActive = r.IsActive };
        }));
        app.MapPost(Base + "/supplier-items/{id:guid}/move", (HttpContext ctx, Guid id, MoveSupplierItemRequest r) => ChangeSupplierItem(state, ctx, id, (org, item) =>
            Products(state, org).Any(p => p.Id == r.ProductId) ? item with { ProductId = r.ProductId } : null));
        app.MapPost(Base + "/supplier-items/{id:guid}/split", (HttpContext ctx, Guid id, SplitSupplierItemRequest r) =>
        {
            var org = OrgOf(ctx)!;
            lock (state.Gate)
            {
                if (SupplierItems(state, org).FirstOrDefault(i => i.Id == id) is not { } item) return NotFound();
                var from = Products(state, org).First(p => p.Id == item.ProductId);
                var product = NewProduct(state, org, r.Name ?? item.Name, r.Sku, r.CategoryId ?? from.CategoryId, from.StockUnitId, from.ShelfLifeDays);
                ChangeSupplierItem(state, ctx, id, (_, i) => i with { ProductId = product.Id });
                return Ok(product);
            }
        });
        app.MapGet(Base + "/supplier-items/{id:guid}/similar-products", (HttpContext ctx, Guid id) =>
        {
            var org = OrgOf(ctx)!;
            lock (state.Gate)
            {
                if (SupplierItems(state, org).FirstOrDefault(i => i.Id == id) is not { } item) return NotFound();
                var root = Units(state, org).FirstOrDefault(u => u.Id == item.UnitId)?.RootUnitId;
                return Ok(Matches(state, org, item.Name).Where(m => m.ProductId != item.ProductId).Select(m => m with { UnitCompatible = Products(state, org).First(p => p.Id == m.ProductId).RootUnitId == root }).ToList());
            }
        });
        app.MapDelete(Base + "/supplier-items/{id:guid}", (HttpContext ctx, Guid id) =>
        {
            var org = OrgOf(ctx)!;
            lock (state.Gate)
            {
                var items = SupplierItems(state, org);
                if (items.RemoveAll(i => i.Id == id) == 0) return NotFound();
                Write(state, org, "/supplier-items", items);
                return Ok(true);
            }
        });

        // Invoice lines are matched by name: the supplier's own item first, then a product of that name.
        app.MapPost(Base + "/invoices/analyze", (HttpContext ctx, AnalyzeInvoiceRequest r) =>
        {
            var org = OrgOf(ctx)!;
            lock (state.Gate)
            {
                var items = SupplierItems(state, org);
                return Ok(new AnalyzeInvoiceResponse([.. r.Lines.Select((line, index) =>
                {
                    var name = line.Name?.Trim() ?? "";
                    if (items.FirstOrDefault(i => i.SupplierId == r.SupplierId && string.Equals(i.Name, name, StringComparison.OrdinalIgnoreCase)) is { } item)
                        return new InvoiceLineAnalysis(index, InvoiceMatchKind.SupplierItem, InvoiceRecommendation.ProductMatchKnownSupplier, item.Id, item.ProductId, [], item.UnitId, item.PackQuantity, item.PackLabel);
                    var matches = Matches(state, org, name);
                    var best = matches.FirstOrDefault(m => m.Score >= 1m);
                    var known = best is not null && items.Any(i => i.ProductId == best.ProductId && i.SupplierId == r.SupplierId);
                    return new InvoiceLineAnalysis(index, InvoiceMatchKind.Product,
                        best is null ? InvoiceRecommendation.NeedsSupplierItem : known ? InvoiceRecommendation.ProductMatchKnownSupplier : InvoiceRecommendation.ProductMatchNewSupplier,
                        null, best?.ProductId, matches, best is null ? null : Products(state, org).First(p => p.Id == best.ProductId).StockUnitId, null, null);
                })]));
            }
        });
        app.MapPost(Base + "/invoices/receive", (HttpContext ctx, ReceiveInvoiceRequest r) =>
        {
            var org = OrgOf(ctx)!;
            lock (state.Gate)
            {
                var supplier = state.List<SupplierDto>(org, Base + "/suppliers").FirstOrDefault(s => s.Id == r.SupplierId);
                var (created, positions) = (0, 0);
                var lines = new List<(ProductDto, decimal, decimal, ReceiveStockRequest)>();
                foreach (var line in r.Lines)
                {
                    var items = SupplierItems(state, org);
                    var item = line.Action == InvoiceLineAction.UsePosition ? items.FirstOrDefault(i => i.Id == line.SupplierItemId) : null;
                    var product = line.Action == InvoiceLineAction.CreateProduct && line.NewProduct is { } fields
                        ? NewProduct(state, org, fields.Name, fields.Sku, fields.CategoryId, fields.StockUnitId ?? line.UnitId, fields.ShelfLifeDays)
                        : Products(state, org).FirstOrDefault(p => p.Id == (item?.ProductId ?? line.ProductId));
                    if (product is null) return NotFound();
                    created += line.Action == InvoiceLineAction.CreateProduct ? 1 : 0;
                    if (item is null)
                    {
                        positions++;
                        item = new SupplierItemDto(Guid.NewGuid(), product.Id, supplier?.Id, supplier?.Name ?? "", line.SupplierSku, line.Name, line.UnitId,
                            Units(state, org).FirstOrDefault(u => u.Id == line.UnitId)?.Abbreviation ?? "", line.PackQuantity, line.PackLabel, null, null, true, 0);
                        items.Add(item);
                    }
                    var index = items.FindIndex(i => i.Id == item.Id);
                    items[index] = item with { LastUnitPrice = line.UnitPrice, LastReceivedAt = r.OccurredAt ?? DateTime.UtcNow, LotCount = item.LotCount + 1 };
                    Write(state, org, "/supplier-items", items);
                    var quantity = line.Quantity * (line.PackQuantity ?? 1m) * ToStock(state, org, product, line.UnitId);
                    lines.Add((product, quantity, quantity == 0 ? 0 : line.Quantity * line.UnitPrice / quantity,
                        new ReceiveStockRequest(product.Id, line.Quantity, line.UnitId, line.UnitPrice, supplier?.Id, line.ExpiryDate, line.LotNumber, r.DocumentNumber, r.OccurredAt)));
                }
                var lots = Book(state, ctx, lines, StockMovementType.Receipt, [.. r.Lines.Select(l => (string?)l.Name)]);
                return Ok(new ReceiveInvoiceResponse(lots[0].ReceiptBatchId!.Value, lots.Count, created, positions));
            }
        });

        app.MapGet(Base + "/supply-plans", (HttpContext ctx) =>
        {
            lock (state.Gate)
                return Ok(state.List<SupplyPlanDto>(OrgOf(ctx)!, Base + "/supply-plans").OrderByDescending(p => p.CreatedAt)
                    .Select(p => new SupplyPlanSummaryDto(p.Id, p.Name, p.TargetFrom, p.TargetTo, p.Lines.Count, p.CreatedAt, p.InvoicedDocumentId, p.InvoiceNumber)).ToList());
        });
        app.MapGet(Base + "/supply-plans/{id:guid}", (HttpContext ctx, Guid id) =>
        {
            var org = OrgOf(ctx)!;
            lock (state.Gate)
                return state.List<SupplyPlanDto>(org, Base + "/supply-plans").FirstOrDefault(p => p.Id == id) is { } plan
                    ? Ok(plan with { Result = Plan(state, org, [.. plan.Lines.Select(l => new SupplyPlanLineRequest(l.TargetType, l.TargetId, l.TargetName, l.Quantity, l.ModifierIds, l.ComponentOfferItemIds))], plan.RespectMinStock) })
                    : NotFound();
        });
        app.MapPost(Base + "/supply-plans", (HttpContext ctx, UpsertSupplyPlanRequest r) => SavePlan(state, ctx, null, r));
        app.MapPut(Base + "/supply-plans/{id:guid}", (HttpContext ctx, Guid id, UpsertSupplyPlanRequest r) => SavePlan(state, ctx, id, r));
        app.MapPost(Base + "/supply-plans/preview", (HttpContext ctx, SupplyPlanPreviewRequest r) =>
        {
            lock (state.Gate) return Ok(Plan(state, OrgOf(ctx)!, r.Lines, r.RespectMinStock));
        });
        // The plan's file as the editor lays it out: its columns (the SKU beside the product when labelled), each
        // supplier's name and total over its lines, the plan's total.
        app.MapPost(Base + "/supply-plans/pdf", (SupplyPlanPdfRequest r, DraneTro.Contracts.Reports.ReportFileFormat? format) => Files.Send(format, r.Title,
        [
            [r.Subtitle], [r.GeneratedOn], r.SkuLabel is null ? r.Columns : [r.Columns[0], r.SkuLabel, .. r.Columns.Skip(1)],
            .. r.Groups.SelectMany(g => (IReadOnlyList<IReadOnlyList<string>>)[[g.SupplierName ?? "", g.Total],
                .. g.Lines.Select(l => (IReadOnlyList<string>)(r.SkuLabel is null ? [l.Product, .. l.Cells] : [l.Product, l.Sku ?? "", .. l.Cells]))]),
            [r.TotalLabel, r.Total],
        ]));

        // A supplier's correction returns quantities from the delivery's lots and reprices them, once per source document.
        app.MapPost(Base + "/deliveries/supplier-correction", (HttpContext ctx, SupplierCorrectionRequest r) =>
        {
            var org = OrgOf(ctx)!;
            lock (state.Gate)
            {
                var booked = state.Store.GetValueOrDefault(State.Key(org, Base + "/supplier-corrections")) as JsonObject ?? [];
                if (r.SourceDocumentId is { } source && booked[source.ToString()] is { } earlier)
                    return Ok(earlier.Deserialize<SupplierCorrectionResponse>(State.Json)! with { AlreadyBooked = true });
                if (Deliveries(state, org).FirstOrDefault(d => d.Id == r.ReceiptBatchId) is not { } delivery) return NotFound();
                if (r.Lines.Any(l => delivery.Lines.All(x => x.LotId != l.LotId))) return Fail(400, ErrorCode.ValidationError, "A lot is not on this delivery.");
                var products = Products(state, org);
                var (returned, repriced) = (0, 0);
                foreach (var line in r.Lines)
                {
                    if (line.NewUnitPrice is { } price)
                    {
                        var lots = Lots(state, org);
                        var index = lots.FindIndex(l => l.Id == line.LotId);
                        lots[index] = lots[index] with { UnitCost = price, RemainingValue = Math.Round(lots[index].RemainingQuantity * price, 2) };
                        Write(state, org, "/lots", lots);
                        repriced++;
                    }
                    if (line.ReturnQuantity > 0)
                    {
                        var lot = Lots(state, org).First(l => l.Id == line.LotId);
                        if (line.ReturnQuantity > lot.RemainingQuantity) return Fail(400, ErrorCode.ValidationError, $"Only {lot.RemainingQuantity} left in lot {lot.LotNumber}.");
                        Draw(state, ctx, products.First(p => p.Id == lot.ProductId), line.ReturnQuantity, StockMovementType.Return, null, r.DocumentNumber, r.OccurredAt, lotId: lot.Id);
                        returned++;
                    }
                }
                var response = new SupplierCorrectionResponse(Guid.NewGuid(), returned, repriced);
                if (r.SourceDocumentId is { } id) booked[id.ToString()] = JsonSerializer.SerializeToNode(response, State.Json);
                state.Store[State.Key(org, Base + "/supplier-corrections")] = booked;
                return Ok(response);
            }
        });

        // Shortfalls are stored as the sales that ran short recorded them; a resolve closes one.
        app.MapGet(Base + "/shortfalls", (HttpContext ctx, bool? includeResolved) =>
        {
            lock (state.Gate) return Ok(state.List<StockShortfallDto>(OrgOf(ctx)!, Base + "/shortfalls").Where(s => includeResolved == true || !s.IsResolved).OrderByDescending(s => s.OccurredAt).ToList());
        });
        app.MapPost(Base + "/shortfalls/{id:guid}/resolve", (HttpContext ctx, Guid id, ResolveShortfallRequest r) =>
        {
            var org = OrgOf(ctx)!;
            lock (state.Gate)
            {
                var all = state.List<StockShortfallDto>(org, Base + "/shortfalls");
                var index = all.FindIndex(s => s.Id == id);
                if (index < 0) return NotFound();
                all[index] = all[index] with { IsResolved = true, ResolvedAt = DateTime.UtcNow, ResolutionNote = r.Note };
                Write(state, org, "/shortfalls", all);
                return Ok(all[index]);
            }
        });
    }

    /// <summary>A recipe's lines priced at each product's last cost, in the product's stock unit; the plate cost when every line has a price.</summary>
    static RecipeDto Cost(State state, Org org, RecipeDto recipe)
    {
        var products = Products(state, org);
        var lots = Lots(state, org);
        var lines = recipe.Lines.Select(l =>
        {
            var product = products.FirstOrDefault(p => p.Id == l.ProductId);
            if (product is null) return l with { IsAvailable = false };
            var effective = l.Quantity * (1 + (l.WastePercent ?? 0m) / 100m);
            var inStock = effective * ToStock(state, org, product, l.UnitId);
            return l with { ProductName = product.Name, UnitAbbreviation = Units(state, org).FirstOrDefault(u => u.Id == l.UnitId)?.Abbreviation ?? "",
                EffectiveQuantity = effective, IsAvailable = lots.Where(x => x.ProductId == product.Id && !x.IsClosed).Sum(x => x.RemainingQuantity) >= inStock,
                UnitCost = product.UnitCost, LineCost = product.UnitCost is { } cost ? Math.Round(inStock * cost, 2) : null, IsCostEstimated = product.IsCostEstimated };
        }).ToList();
        decimal? calculated = lines.Count > 0 && lines.All(l => l.LineCost is not null) ? lines.Sum(l => l.LineCost!.Value) : null;
        var plate = recipe.UseManualCost ? recipe.ManualCost : calculated;
        return recipe with { Lines = lines, IsAvailable = lines.All(l => l.IsAvailable), PlateCost = plate,
            CostSource = plate is null ? PlateCostSource.None : recipe.UseManualCost ? PlateCostSource.Manual : PlateCostSource.Calculated,
            IsCostEstimated = lines.Any(l => l.IsCostEstimated) };
    }

    /// <summary>What the planned sales draw through their recipes (and their components'), against what is on hand.</summary>
    static SupplyPlanResultDto Plan(State state, Org org, IReadOnlyList<SupplyPlanLineRequest> lines, bool respectMinStock)
    {
        var recipes = Recipes(state, org);
        var required = new Dictionary<Guid, decimal>();
        var withoutIngredients = new List<string>();
        foreach (var line in lines)
        {
            var drawn = new[] { (line.TargetType, line.TargetId) }.Concat((line.ComponentOfferItemIds ?? []).Select(id => (RecipeTargetType.OfferItem, id)))
                .Select(t => recipes.FirstOrDefault(r => r.TargetType == t.Item1 && r.TargetId == t.Item2)).OfType<RecipeDto>().SelectMany(r => r.Lines).ToList();
            if (drawn.Count == 0) withoutIngredients.Add(line.TargetName);
            foreach (var l in drawn)
                if (Products(state, org).FirstOrDefault(p => p.Id == l.ProductId) is { } product)
                    required[product.Id] = required.GetValueOrDefault(product.Id) + l.EffectiveQuantity * ToStock(state, org, product, l.UnitId) * line.Quantity;
        }
        var lots = Lots(state, org);
        var requirements = Products(state, org).Where(p => required.ContainsKey(p.Id)).Select(p =>
        {
            var onHand = lots.Where(l => l.ProductId == p.Id && !l.IsClosed).Sum(l => l.RemainingQuantity);
            var toBuy = Math.Max(0m, required[p.Id] + (respectMinStock ? p.MinStock ?? 0m : 0m) - onHand);
            return new SupplyPlanRequirementDto(p.Id, p.Name, p.Sku, p.StockUnitAbbreviation, required[p.Id], onHand, p.MinStock, toBuy, p.UnitCost,
                p.UnitCost is { } cost ? Math.Round(toBuy * cost, 2) : null, p.IsCostEstimated, p.DefaultSupplierId, p.DefaultSupplierName);
        }).ToList();
        var bought = requirements.Where(r => r.ToBuy > 0).ToList();
        return new SupplyPlanResultDto(requirements, bought.Sum(r => r.EstimatedCost ?? 0m), bought.Any(r => r.EstimatedCost is null), withoutIngredients);
    }

    static IResult SavePlan(State state, HttpContext ctx, Guid? id, UpsertSupplyPlanRequest r)
    {
        var org = OrgOf(ctx)!;
        lock (state.Gate)
        {
            var plans = state.List<SupplyPlanDto>(org, Base + "/supply-plans");
            var old = plans.FirstOrDefault(p => p.Id == id);
            if (id is not null && old is null) return NotFound();
            if (r.TargetTo < r.TargetFrom) return Fail(400, ErrorCode.ValidationError, "The plan ends before it starts.");
            var plan = new SupplyPlanDto(old?.Id ?? Guid.NewGuid(), r.Name, r.TargetFrom, r.TargetTo, r.Notes, r.RespectMinStock, old?.CreatedAt ?? DateTime.UtcNow,
                [.. r.Lines.Select(l => new SupplyPlanLineDto(Guid.NewGuid(), l.TargetType, l.TargetId, l.TargetName, l.Quantity, l.ModifierIds ?? [], l.ComponentOfferItemIds ?? []))],
                Plan(state, org, r.Lines, r.RespectMinStock), old?.InvoicedDocumentId, old?.InvoiceNumber);
            plans.Remove(old!);
            Write(state, org, "/supply-plans", [.. plans, plan]);
            return Ok(plan);
        }
    }

    static IResult ChangeSupplierItem(State state, HttpContext ctx, Guid id, Func<Org, SupplierItemDto, SupplierItemDto?> change)
    {
        var org = OrgOf(ctx)!;
        lock (state.Gate)
        {
            var items = SupplierItems(state, org);
            var index = items.FindIndex(i => i.Id == id);
            if (index < 0 || change(org, items[index]) is not { } changed) return NotFound();
            items[index] = changed;
            Write(state, org, "/supplier-items", items);
            return Ok(changed);
        }
    }

    static ProductDto NewProduct(State state, Org org, string name, string? sku, Guid? categoryId, Guid unitId, int? shelfLifeDays)
    {
        var unit = Units(state, org).First(u => u.Id == unitId);
        var product = new ProductDto(Guid.NewGuid(), name, sku ?? "", unit.Id, unit.Abbreviation, unit.RootUnitId, unit.FactorToRoot, null, null, shelfLifeDays, null, true,
            DateTime.UtcNow, CategoryId: categoryId ?? Guid.Empty);
        Write(state, org, "/products", [.. Products(state, org), product]);
        return product;
    }

    /// <summary>Products whose name matches the text: 1 for the same name, less where one holds the other.</summary>
    static List<ProductMatchDto> Matches(State state, Org org, string text) =>
        [.. Products(state, org).Where(p => p.IsActive).Select(p => new ProductMatchDto(p.Id, p.Name,
                string.Equals(p.Name, text, StringComparison.OrdinalIgnoreCase) ? 1m
                : text.Length > 0 && (p.Name.Contains(text, StringComparison.OrdinalIgnoreCase) || text.Contains(p.Name, StringComparison.OrdinalIgnoreCase)) ? 0.6m : 0m,
                "name", true))
            .Where(m => m.Score > 0).OrderByDescending(m => m.Score)];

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
            var factor = ToStock(state, OrgOf(ctx)!, product, r.UnitId);
            lines.Add((product, r.Quantity * factor, r.UnitPrice / factor, r));
        }
        return Book(state, ctx, lines, StockMovementType.Receipt);
    }

    static List<StockLotDto> Book(State state, HttpContext ctx, List<(ProductDto Product, decimal Quantity, decimal UnitCost, ReceiveStockRequest Request)> lines, StockMovementType type,
        List<string?>? itemNames = null)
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
                opened.Sum(l => l.RemainingValue), [.. opened.Select((l, i) => new DeliveryLineDto(l.Id, l.ProductId, l.ProductName, products.First(p => p.Id == l.ProductId).Sku,
                    l.LotNumber, l.InitialQuantity, l.RemainingQuantity, l.UnitAbbreviation, l.UnitCost, l.RemainingValue, l.ExpiryDate, false, itemNames?[i],
                    lines[i].Request.Quantity, Units(state, org).FirstOrDefault(u => u.Id == lines[i].Request.UnitId)?.Abbreviation, lines[i].Request.UnitPrice))])]);
        return opened;
    }

    static IResult Withdraw(State state, HttpContext ctx, Guid productId, decimal quantity, Guid unitId, StockMovementType type, WasteReason? reason, string? note, DateTime? at)
    {
        var org = OrgOf(ctx)!;
        if (Products(state, org).FirstOrDefault(p => p.Id == productId) is not { } product) return NotFound(ErrorCode.NotFound);
        var count = state.List<StockMovementDto>(org, Base + "/movements").Count;
        var stockQuantity = quantity * ToStock(state, OrgOf(ctx)!, product, unitId);
        var onHand = Lots(state, org).Where(l => l.ProductId == productId && !l.IsClosed).Sum(l => l.RemainingQuantity);
        if (stockQuantity > onHand) return Fail(400, ErrorCode.ValidationError, $"Only {onHand} {product.StockUnitAbbreviation} on hand.");
        Draw(state, ctx, product, stockQuantity, type, reason, note, at, quantity);
        return Ok(state.List<StockMovementDto>(org, Base + "/movements").Skip(count).ToList());
    }

    /// <summary>Takes a quantity from the product's open lots (or the one lot given), oldest first, a movement per lot; returns the cost taken.</summary>
    static decimal Draw(State state, HttpContext ctx, ProductDto product, decimal quantity, StockMovementType type, WasteReason? reason, string? note, DateTime? at,
        decimal? entered = null, Guid? lotId = null)
    {
        var org = OrgOf(ctx)!;
        var lots = Lots(state, org);
        var movements = state.List<StockMovementDto>(org, Base + "/movements");
        var cost = 0m;
        foreach (var lot in lots.Where(l => l.ProductId == product.Id && !l.IsClosed && (lotId is null || l.Id == lotId)).OrderBy(l => l.ReceivedAt).ToList())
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
    static decimal ToStock(State state, Org org, ProductDto product, Guid unitId) =>
        Units(state, org).FirstOrDefault(u => u.Id == unitId) is { } unit && unit.RootUnitId == product.RootUnitId && product.StockUnitFactorToRoot != 0
            ? unit.FactorToRoot / product.StockUnitFactorToRoot : 1m;

    static string UserName(HttpContext ctx) => SessionOf(ctx).User.Dto is var u ? $"{u.FirstName} {u.LastName}".Trim() : "";

    static List<MeasurementUnitDto> Units(State state, Org org) => state.List<MeasurementUnitDto>(org, "/api/measurement-units");
    static List<ProductDto> Products(State state, Org org) => state.List<ProductDto>(org, Base + "/products");
    static List<StockLotDto> Lots(State state, Org org) => state.List<StockLotDto>(org, Base + "/lots");
    static List<RecipeDto> Recipes(State state, Org org) => [.. state.List<RecipeDto>(org, Base + "/recipes").Select(r => Cost(state, org, r))];
    static List<SupplierItemDto> SupplierItems(State state, Org org) => state.List<SupplierItemDto>(org, Base + "/supplier-items");
    static List<DeliveryDto> Deliveries(State state, Org org) => state.List<DeliveryDto>(org, Base + "/deliveries");

    static void Write<T>(State state, Org org, string path, List<T> items) => state.Save(org, Base + path, items);
}

/// <summary>
/// Stand-in for the DraneTro server's invoicing (see Program.cs): numbering by the organization's series, totals by the
/// contracts' own tax engine, invoices from paid orders or typed lines, corrections against what is left on a line, the
/// printout the print agent prints, and the purchase register. KSeF, the tax authority's system, can't be had: a
/// document of a KSeF country is accepted with a number of the stand-in's making when the environment has a credential
/// saved, and held for a missing one otherwise; purchase invoices are fetched from the small KSeF inbox that seed.json holds.
/// </summary>
public static class InvoicingRoutes
{
    const string Base = "/api/billing";
    static readonly TaxEngine Engine = new();
    static readonly RoundingPolicy Rounding = new("PL-HU-RATE-PROV", RoundingMode.HalfUp, VatRoundingLevel.PerLine, 6);

    public static void Map(WebApplication app, State state)
    {
        MapDocuments(app, state);
        app.MapGet(Base + "/series", (HttpContext ctx) => { lock (state.Gate) return Ok(state.List<NumberSeriesDto>(OrgOf(ctx)!, Base + "/series")); });
        app.MapPut(Base + "/series", (HttpContext ctx, SetNumberSeriesRequest r) =>
        {
            var org = OrgOf(ctx)!;
            if (!r.Format.Contains("{seq", StringComparison.Ordinal) || r.StartValue < 1) return Fail(400, ErrorCode.InvoiceNumberFormatInvalid, "The format needs {seq} and a start of 1 or more.");
            lock (state.Gate)
            {
                var all = state.List<NumberSeriesDto>(org, Base + "/series");
                var old = all.FirstOrDefault(s => s.Environment == r.Environment && s.Kind == r.Kind);
                all.Remove(old!);
                var series = new NumberSeriesDto(old?.Id ?? Guid.NewGuid(), r.Environment, r.Kind, r.Format, r.ResetPolicy, Period(r.ResetPolicy, DateTime.UtcNow), r.StartValue);
                Save(state, org, "/series", [.. all, series]);
                return Ok(series);
            }
        });

        app.MapGet(Base + "/ksef/credentials", (HttpContext ctx) => { lock (state.Gate) return Ok(state.List<KsefCredentialDto>(OrgOf(ctx)!, Base + "/ksef/credentials")); });
        app.MapPut(Base + "/ksef/credentials", (HttpContext ctx, SaveKsefCredentialRequest r) =>
            SaveCredential(state, ctx, new KsefCredentialDto(r.Environment, "…" + r.Token[^Math.Min(4, r.Token.Length)..], DateTime.UtcNow, null)));
        app.MapPut(Base + "/ksef/credentials/certificate", (HttpContext ctx, SaveKsefCertificateRequest r) =>
            SaveCredential(state, ctx, new KsefCredentialDto(r.Environment, "certificate", DateTime.UtcNow, null, KsefCredentialKind.Certificate)));
        app.MapDelete(Base + "/ksef/credentials/{environment}", (HttpContext ctx, InvoiceEnvironment environment) =>
        {
            var org = OrgOf(ctx)!;
            lock (state.Gate)
            {
                var all = state.List<KsefCredentialDto>(org, Base + "/ksef/credentials");
                if (all.RemoveAll(c => c.Environment == environment) == 0) return NotFound();
                Save(state, org, "/ksef/credentials", all);
                return Ok(true);
            }
        });
        // Only checks that a credential is stored for the environment; nothing is sent to KSeF, so
        // any saved token or certificate, even a wrong one, is reported as connected, whereas KSeF
        // itself would have to authenticate it.
        app.MapPost(Base + "/ksef/credentials/{environment}/test", (HttpContext ctx, InvoiceEnvironment environment) =>
        {
            lock (state.Gate)
            {
                var saved = Credential(state, OrgOf(ctx)!, environment) is not null;
                return Ok(new KsefConnectionTestDto(environment, saved, saved ? null : "No credential is saved for this environment.", DateTime.UtcNow));
            }
        });

        app.MapGet(Base + "/invoiceable-orders", (HttpContext ctx, DateOnly from, DateOnly to, string? search, int? page, int? pageSize) =>
        {
            var org = OrgOf(ctx)!;
            lock (state.Gate)
            {
                var invoiced = Documents(state, org).Where(d => d.Kind == SalesDocumentKind.Invoice).SelectMany(d => d.OrderIds).ToHashSet();
                var orders = org.Orders.Where(o => o.PaymentStatus == PaymentStatus.Paid && o.PaidAt is { } paid && DateOnly.FromDateTime(paid) >= from
                        && DateOnly.FromDateTime(paid) <= to && !invoiced.Contains(o.Id)
                        && (string.IsNullOrWhiteSpace(search) || o.OrderNumber.ToString() == search.Trim() || (o.CustomerNip ?? "").Contains(search.Trim())))
                    .OrderByDescending(o => o.PaidAt)
                    .Select(o => new InvoiceableOrderDto(o.Id, o.OrderNumber, o.PaidAt!.Value, o.Total, o.Type, o.TableName, o.CheckName, o.CustomerNip, o.IsFiscalPrinted));
                return Ok(Page(orders, page, pageSize));
            }
        });

        app.MapGet(Base + "/invoices", (HttpContext ctx, int? page, int? pageSize, DateOnly? from, DateOnly? to, string? search, SalesDocumentKind? kind,
            Guid? orderId, bool? attention, Guid? corrects) =>
        {
            lock (state.Gate)
                return Ok(Page(Documents(state, OrgOf(ctx)!)
                    .Where(d => (from is null || d.IssueDate >= from) && (to is null || d.IssueDate <= to) && (kind is null || d.Kind == kind)
                        && (orderId is null || d.OrderIds.Contains(orderId.Value)) && (corrects is null || d.CorrectsDocumentId == corrects)
                        && (attention != true || NeedsAttention(d))
                        && (string.IsNullOrWhiteSpace(search) || $"{d.Number} {d.Buyer.Name} {d.Buyer.TaxId}".Contains(search.Trim(), StringComparison.OrdinalIgnoreCase)))
                    .OrderByDescending(d => d.IssuedAt)
                    .Select(d => new SalesDocumentSummaryDto(d.Id, d.Kind, d.Environment, d.Number, d.IssueDate, d.Buyer.Name ?? "", d.Buyer.TaxId ?? "", d.GrossTotal,
                        d.Currency, d.CorrectsDocumentId, d.Ksef?.State, d.Ksef?.HoldReason, d.Ksef?.KsefNumber, false, d.IsLocal)), page, pageSize));
        });
        app.MapGet(Base + "/invoices/attention-count", (HttpContext ctx) => { lock (state.Gate) return Ok(Documents(state, OrgOf(ctx)!).Count(NeedsAttention)); });
        app.MapGet(Base + "/invoices/{id:guid}", (HttpContext ctx, Guid id) =>
        {
            lock (state.Gate) return Documents(state, OrgOf(ctx)!).FirstOrDefault(d => d.Id == id) is { } d ? Ok(d) : NotFound(ErrorCode.InvoiceNotFound);
        });
        app.MapPost(Base + "/invoices/from-orders", (HttpContext ctx, IssueInvoiceFromOrdersRequest r) =>
        {
            var org = OrgOf(ctx)!;
            lock (state.Gate)
            {
                if (Repeat(state, org, r.IdempotencyKey) is { } repeat) return Ok(repeat);
                var orders = r.OrderIds.Select(id => org.Orders.FirstOrDefault(o => o.Id == id)).ToList();
                if (orders.Count == 0 || orders.Any(o => o is not { PaymentStatus: PaymentStatus.Paid }))
                    return Fail(400, ErrorCode.InvoiceOrderNotInvoiceable, "An order is missing or not paid.");
                if (Documents(state, org).Any(d => d.Kind == SalesDocumentKind.Invoice && d.OrderIds.Intersect(r.OrderIds).Any()))
                    return Fail(409, ErrorCode.OrderAlreadyInvoiced, "An order is on an invoice already.");
                var taxes = state.List<TaxDto>(org, "/api/taxes");
                var lines = orders.SelectMany(o => o!.Items.Where(i => i.Status is not (OrderItemStatus.Cancelled or OrderItemStatus.Rejected)).Select(i => (
                    Description: i.VariantName is null ? i.Name : $"{i.Name} — {i.VariantName}", Quantity: (decimal)i.Quantity,
                    UnitPrice: i.Quantity > 0 ? i.TotalPrice / i.Quantity : i.UnitPrice, Rate: i.TaxRate ?? taxes.FirstOrDefault(t => t.Id == i.TaxId)?.Value ?? 0m,
                    Source: SalesLineSource.OrderItem, SourceId: (Guid?)i.Id, SourceOrderId: (Guid?)o.Id, Unit: (string?)null))).ToList();
                return Issue(state, ctx, SalesDocumentKind.Invoice, r.Buyer, lines, orders[0]!.IsTaxInclusive, DateOnly.FromDateTime(orders.Max(o => o!.PaidAt!.Value)),
                    r.IdempotencyKey, null, r.OrderIds, null);
            }
        });
        app.MapPost(Base + "/invoices/standalone", (HttpContext ctx, IssueStandaloneInvoiceRequest r) =>
        {
            var org = OrgOf(ctx)!;
            lock (state.Gate)
            {
                if (Repeat(state, org, r.IdempotencyKey) is { } repeat) return Ok(repeat);
                var taxes = state.List<TaxDto>(org, "/api/taxes");
                if (r.Lines.Count == 0 || r.Lines.Any(l => l.Quantity <= 0 || l.UnitPrice < 0 || taxes.All(t => t.Id != l.TaxId)))
                    return Fail(400, ErrorCode.ValidationError, "Every line needs a quantity, a price and a known tax.");
                var lines = r.Lines.Select(l => (l.Description, l.Quantity, l.UnitPrice, taxes.First(t => t.Id == l.TaxId).Value, l.Source, l.SourceId, (Guid?)null, l.Unit)).ToList();
                return Issue(state, ctx, SalesDocumentKind.Invoice, r.Buyer, lines, r.PricesIncludeTax, r.SaleDate ?? DateOnly.FromDateTime(DateTime.UtcNow),
                    r.IdempotencyKey, null, [], r.SupplyPlanId);
            }
        });
        app.MapPost(Base + "/invoices/{id:guid}/corrections", (HttpContext ctx, Guid id, CorrectInvoiceRequest r) =>
        {
            var org = OrgOf(ctx)!;
            lock (state.Gate)
            {
                if (Repeat(state, org, r.IdempotencyKey) is { } repeat) return Ok(repeat);
                var documents = Documents(state, org);
                if (documents.FirstOrDefault(d => d.Id == id && d.Kind == SalesDocumentKind.Invoice) is not { } original) return NotFound(ErrorCode.InvoiceNotFound);
                // What is left on each line after the corrections booked before.
                var current = original.Lines.ToDictionary(l => l.LineNo, l => l.Quantity);
                foreach (var l in documents.Where(d => d.CorrectsDocumentId == id).SelectMany(d => d.Lines))
                    if (l.CorrectsLineNo is { } no && current.ContainsKey(no)) current[no] += l.Quantity;
                var changes = r.FullReversal ? [.. current.Select(c => new CorrectionLineRequest(c.Key, 0))] : r.Lines ?? [];
                var lines = changes.Where(c => current.ContainsKey(c.LineNo) && c.NewQuantity >= 0 && c.NewQuantity != current[c.LineNo])
                    .Select(c => original.Lines.First(l => l.LineNo == c.LineNo) is var l
                        ? (l.Description, c.NewQuantity - current[c.LineNo], l.UnitPrice, l.RatePercent, l.Source, l.SourceId, l.SourceOrderId, l.Unit, (int?)l.LineNo) : default)
                    .ToList();
                if (string.IsNullOrWhiteSpace(r.Reason) || lines.Count == 0 || changes.Any(c => !current.ContainsKey(c.LineNo) || c.NewQuantity < 0))
                    return Fail(400, ErrorCode.InvoiceCorrectionInvalid, "A correction needs a reason and a changed line.");
                return Issue(state, ctx, SalesDocumentKind.Correction, original.Buyer, [.. lines.Select(l => (l.Description, l.Item2, l.UnitPrice, l.RatePercent, l.Source, l.SourceId, l.SourceOrderId, l.Unit))],
                    original.PricesIncludeTax, original.SaleDate, r.IdempotencyKey, original, original.OrderIds, null, [.. lines.Select(l => l.Item9)]);
            }
        });
        app.MapPost(Base + "/invoices/{id:guid}/ksef/retry", (HttpContext ctx, Guid id) =>
        {
            var org = OrgOf(ctx)!;
            lock (state.Gate)
            {
                var documents = Documents(state, org);
                var index = documents.FindIndex(d => d.Id == id);
                if (index < 0 || documents[index].Ksef is not { } ksef) return NotFound(ErrorCode.InvoiceNotFound);
                documents[index] = documents[index] with { Ksef = Submit(state, org, documents[index].Environment, ksef.Attempts) };
                Save(state, org, "/invoices", documents);
                return Ok(documents[index].Ksef);
            }
        });

        app.MapGet(Base + "/purchases", (HttpContext ctx, PurchaseInvoiceStatus? status, DateOnly? from, DateOnly? to, string? search, int? page, int? pageSize) =>
        {
            lock (state.Gate)
                return Ok(Page(state.List<PurchaseInvoiceDto>(OrgOf(ctx)!, Base + "/purchases").Select(p => p.Summary)
                    .Where(p => (status is null || p.Status == status) && (from is null || p.IssueDate >= from) && (to is null || p.IssueDate <= to)
                        && (string.IsNullOrWhiteSpace(search) || $"{p.InvoiceNumber} {p.SellerName} {p.SellerNip}".Contains(search.Trim(), StringComparison.OrdinalIgnoreCase)))
                    .OrderByDescending(p => p.IssueDate), page, pageSize));
        });
        app.MapGet(Base + "/purchases/{id:guid}", (HttpContext ctx, Guid id) =>
        {
            lock (state.Gate)
            {
                var all = state.List<PurchaseInvoiceDto>(OrgOf(ctx)!, Base + "/purchases");
                // A correction names the invoice it corrects; the register links it when it holds that one.
                return all.FirstOrDefault(p => p.Summary.Id == id) is { } purchase
                    ? Ok(purchase with { CorrectedPurchase = all.FirstOrDefault(p => p.Summary.SellerNip == purchase.Summary.SellerNip && p.Summary.Id != id
                        && (p.Summary.KsefNumber == purchase.CorrectedKsefNumber || p.Summary.InvoiceNumber == purchase.CorrectedInvoiceNumber))?.Summary })
                    : NotFound(ErrorCode.InvoiceNotFound);
            }
        });
        app.MapPut(Base + "/purchases/{id:guid}/status", (HttpContext ctx, Guid id, SetPurchaseInvoiceStatusRequest r) =>
        {
            var org = OrgOf(ctx)!;
            lock (state.Gate)
            {
                var all = state.List<PurchaseInvoiceDto>(org, Base + "/purchases");
                var index = all.FindIndex(p => p.Summary.Id == id);
                if (index < 0) return NotFound(ErrorCode.InvoiceNotFound);
                all[index] = all[index] with { Summary = all[index].Summary with { Status = r.Status, ReceiptBatchId = r.Status == PurchaseInvoiceStatus.New ? null : r.ReceiptBatchId ?? all[index].Summary.ReceiptBatchId } };
                Save(state, org, "/purchases", all);
                return Ok(all[index].Summary);
            }
        });
        // A sync fetches from the KSeF inbox (seed.json's) the invoices addressed to the organization's NIP, stored there by now,
        // that the environment's register doesn't hold yet; the seller's name and address are the registry's.
        app.MapPost(Base + "/purchases/sync", (HttpContext ctx) =>
        {
            lock (state.Gate)
            {
                var org = OrgOf(ctx)!;
                var environment = Environment(state, org);
                if (Credential(state, org, environment) is null)
                    return Ok(new PurchaseSyncResultDto(environment, 0, null, null, "No credential is saved for this environment."));
                var now = DateTime.UtcNow;
                var all = state.List<PurchaseInvoiceDto>(org, Base + "/purchases");
                var fetched = Inbox.Where(i => i.BuyerNip == TaxIdRules.NormalizeNip(org.Dto.Nip ?? "") && i.StoredAt <= now
                        && !all.Any(p => p.Summary.Environment == environment && p.Summary.KsefNumber == i.KsefNumber))
                    .Select(i => (Invoice: i, Seller: Registry.FirstOrDefault(f => f.Country == "PL" && f.Number == i.SellerNip), Net: i.Lines.Sum(l => l.NetAmount ?? 0),
                        Gross: i.Lines.Sum(l => l.GrossAmount ?? 0)))
                    .Select(x => new PurchaseInvoiceDto(new PurchaseInvoiceSummaryDto(Guid.NewGuid(), environment, x.Invoice.KsefNumber, x.Invoice.InvoiceNumber,
                            x.Invoice.IssueDate, x.Invoice.StoredAt, x.Invoice.SellerNip, x.Seller?.Name ?? "", x.Net, x.Gross - x.Net, x.Gross, x.Invoice.Currency,
                            x.Invoice.InvoiceType, PurchaseInvoiceStatus.New, null, false),
                        x.Seller?.Address, x.Invoice.SaleDate, x.Invoice.PaymentDue, null, null, null, x.Invoice.Lines, null)).ToList();
                Save(state, org, "/purchases", [.. all, .. fetched]);
                return Ok(new PurchaseSyncResultDto(environment, fetched.Count, now, null, null));
            }
        });
    }

    /// <summary>
    /// A document's files: the PDF of its printout's lines and totals, its XML (the stand-in's own serialization) and,
    /// once KSeF gave it a number, the UPO receipt; a purchase's PDF and XML the same way. An e-mail is queued on the
    /// document and stays pending, as no mail leaves the machine. The KSeF test certificate is one of the stand-in's own
    /// making. Taxpayers and VAT numbers are looked up in the registry of invented firms that seed.json holds.
    /// </summary>
    static void MapDocuments(WebApplication app, State state)
    {
        foreach (var file in new[] { "pdf", "xml", "upo" })
            app.MapGet(Base + "/invoices/{id:guid}/" + file, (HttpContext ctx, Guid id) =>
            {
                lock (state.Gate)
                    return Documents(state, OrgOf(ctx)!).FirstOrDefault(d => d.Id == id) is not { } d ? NotFound(ErrorCode.InvoiceNotFound) : file switch
                    {
                        "pdf" => PrintoutPdf(Printout(d)),
                        "xml" => Files.Xml("invoice", d),
                        _ => d.Ksef?.KsefNumber is { } number ? Files.Xml("upo", new { documentNumber = d.Number, ksefNumber = number, d.Ksef.AcceptedAt, d.Environment }) : NotFound(),
                    };
            });
        foreach (var file in new[] { "pdf", "xml" })
            app.MapGet(Base + "/purchases/{id:guid}/" + file, (HttpContext ctx, Guid id) =>
            {
                lock (state.Gate)
                    return state.List<PurchaseInvoiceDto>(OrgOf(ctx)!, Base + "/purchases").FirstOrDefault(p => p.Summary.Id == id) is not { } p ? NotFound(ErrorCode.InvoiceNotFound)
                        : file == "xml" ? Files.Xml("purchase", p) : Files.Send(null, $"{p.Summary.InvoiceType} {p.Summary.InvoiceNumber}",
                        [
                            ["Sprzedawca", p.Summary.SellerName, "NIP " + p.Summary.SellerNip, p.SellerAddress ?? ""],
                            ["Data wystawienia", p.Summary.IssueDate.ToString("yyyy-MM-dd")], ["KSeF", p.Summary.KsefNumber],
                            .. p.Lines.Select(l => (IReadOnlyList<string>)[(l.IsStateBefore ? "(przed korektą) " : "") + l.Name,
                                $"{l.Quantity:0.###} {l.Unit} x {l.UnitNetPrice:0.00} ({l.VatRate}%)", $"{l.NetAmount:0.00}", $"{l.GrossAmount:0.00}"]),
                            ["Netto", $"{p.Summary.Net:0.00}"], ["VAT", $"{p.Summary.Vat:0.00}"], ["Brutto", $"{p.Summary.Gross:0.00} {p.Summary.Currency}"],
                        ]);
            });

        app.MapPost(Base + "/invoices/{id:guid}/email", (HttpContext ctx, Guid id, EmailInvoiceRequest r) =>
        {
            var org = OrgOf(ctx)!;
            lock (state.Gate)
            {
                var documents = Documents(state, org);
                var index = documents.FindIndex(d => d.Id == id);
                if (index < 0) return NotFound(ErrorCode.InvoiceNotFound);
                var email = new InvoiceEmailDto(r.To, InvoiceEmailState.Pending, DateTime.UtcNow, null, 0, null);
                documents[index] = documents[index] with { Emails = [.. documents[index].Emails ?? [], email] };
                Save(state, org, "/invoices", documents);
                return Ok(email);
            }
        });

        app.MapPost(Base + "/ksef/credentials/test-certificate", (HttpContext ctx) =>
        {
            // A self-signed certificate naming the organization and its NIP; the test environment takes it.
            var org = OrgOf(ctx)!;
            var subject = new System.Security.Cryptography.X509Certificates.X500DistinguishedNameBuilder();
            subject.AddCommonName(org.Dto.Name);
            subject.Add("2.5.4.5", "TINPL-" + org.Dto.Nip);
            using var key = System.Security.Cryptography.RSA.Create(2048);
            using var certificate = new System.Security.Cryptography.X509Certificates.CertificateRequest(subject.Build(), key,
                System.Security.Cryptography.HashAlgorithmName.SHA256, System.Security.Cryptography.RSASignaturePadding.Pkcs1).CreateSelfSigned(DateTimeOffset.UtcNow, DateTimeOffset.UtcNow.AddYears(1));
            return SaveCredential(state, ctx, new KsefCredentialDto(InvoiceEnvironment.Test, "certificate", DateTime.UtcNow, null, KsefCredentialKind.Certificate,
                certificate.Subject, certificate.NotAfter.ToUniversalTime()));
        });

        app.MapGet(Base + "/taxpayers/lookup", (string nip) =>
        {
            var number = TaxIdRules.NormalizeNip(nip);
            var firm = Registry.FirstOrDefault(f => f.Country == "PL" && f.Number == number);
            return Ok(new TaxpayerLookupDto(firm is null ? TaxpayerLookupStatus.NotFound : TaxpayerLookupStatus.Found, number, firm is null ? null : TaxpayerLookupSource.VatRegister,
                firm?.Name, firm?.Address, firm?.Email, firm?.VatStatus ?? TaxpayerVatStatus.Unknown, Guid.NewGuid().ToString("N"), DateTimeOffset.UtcNow,
                firm is null ? $"NIP {number} is not in the VAT register." : null));
        });
        // VIES itself asks the member state's service online and can report that service as
        // unavailable. This lookup only searches the seeded firms: after upper-casing and dropping
        // a leading country prefix, a number found there is Valid and any other is Invalid. It
        // never answers that a service is unavailable.
        app.MapGet(Base + "/vies/check", (string country, string number) =>
        {
            country = country.Trim().ToUpperInvariant();
            var vat = new string([.. number.Where(char.IsLetterOrDigit)]).ToUpperInvariant();
            vat = vat.StartsWith(country, StringComparison.Ordinal) ? vat[country.Length..] : vat;
            var firm = Registry.FirstOrDefault(f => f.Country == country && f.Number == vat);
            // The request identifier is "WAPI" and twelve random hex characters, made afresh for
            // each answer, not one that VIES issued.
            return Ok(new ViesCheckDto(firm is null ? ViesStatus.Invalid : ViesStatus.Valid, country, vat, firm?.Name, firm?.Address,
                firm is null ? null : "WAPI" + Guid.NewGuid().ToString("N")[..12].ToUpperInvariant(), DateTimeOffset.UtcNow,
                firm is null ? $"{country}{vat} is not a valid VAT number." : null));
        });
    }

    static readonly JsonNode Seed = JsonNode.Parse(typeof(State).Assembly.GetManifestResourceStream("seed.json")!)!;

    /// <summary>The tax office's and the EU's registers can't be had: seed.json's invented firms stand in for both.</summary>
    static readonly List<Firm> Registry = Seed["taxpayers"].Deserialize<List<Firm>>(State.Json)!;

    sealed record Firm(string Country, string Number, string Name, string Address, string? Email, TaxpayerVatStatus VatStatus);

    /// <summary>KSeF can't be had: seed.json's inbox holds the purchase invoices it keeps, each addressed to a buyer's NIP.</summary>
    static readonly List<Inbound> Inbox = Seed["ksefInbox"].Deserialize<List<Inbound>>(State.Json)!;

    sealed record Inbound(string BuyerNip, string KsefNumber, string InvoiceNumber, string InvoiceType, DateOnly IssueDate, DateOnly? SaleDate,
        DateOnly? PaymentDue, DateTime StoredAt, string SellerNip, string Currency, List<PurchaseInvoiceLineDto> Lines);

    /// <summary>A document's PDF: its printout's title and number, then the printout's lines and totals.</summary>
    static IResult PrintoutPdf(InvoicePrintoutJobData p) => Files.Send(null, $"{p.Title} {p.Number}",
    [
        .. p.Meta.Select(m => (IReadOnlyList<string>)[m.Label, m.Value]),
        [p.Seller.Heading, p.Seller.Name, .. p.Seller.Lines], [p.Buyer.Heading, p.Buyer.Name, .. p.Buyer.Lines],
        .. p.Lines.Select(l => (IReadOnlyList<string>)[l.Description, l.Detail, l.Amount]),
        .. p.Totals.Select(t => (IReadOnlyList<string>)[t.Label, t.Value]), [p.GrandTotal.Label, p.GrandTotal.Value],
        .. p.QrCaption is { } ksef ? [(IReadOnlyList<string>)["KSeF", ksef]] : Array.Empty<IReadOnlyList<string>>(),
    ]);

    /// <summary>Numbers, totals, submits and stores a document and its printout.</summary>
    static IResult Issue(State state, HttpContext ctx, SalesDocumentKind kind, InvoiceBuyerDto buyer,
        List<(string Description, decimal Quantity, decimal UnitPrice, decimal Rate, SalesLineSource Source, Guid? SourceId, Guid? SourceOrderId, string? Unit)> lines,
        bool pricesIncludeTax, DateOnly saleDate, Guid key, SalesDocumentDto? corrects, IReadOnlyList<Guid> orderIds, Guid? supplyPlanId, List<int?>? correctsLines = null)
    {
        var org = OrgOf(ctx)!;
        if (buyer.Kind == InvoiceBuyerKind.Business && (string.IsNullOrWhiteSpace(buyer.Name) || string.IsNullOrWhiteSpace(buyer.TaxId)))
            return Fail(400, ErrorCode.InvoiceBuyerInvalid, "A business buyer needs a name and a tax id.");
        if (string.IsNullOrWhiteSpace(org.Dto.Nip) || string.IsNullOrWhiteSpace(org.Dto.Address))
            return Fail(400, ErrorCode.InvoiceSellerIncomplete, "The organization's tax id or address is missing.");
        var environment = corrects?.Environment ?? Environment(state, org);
        var now = DateTime.UtcNow;
        var allSeries = state.List<NumberSeriesDto>(org, Base + "/series");
        if (allSeries.FirstOrDefault(s => s.Environment == environment && s.Kind == kind) is not { } series)
            return Fail(409, ErrorCode.InvoiceSeriesMissing, "No number series for this document kind.");
        var period = Period(series.ResetPolicy, now);
        var sequence = series.Period == period ? series.NextValue : 1;
        var number = System.Text.RegularExpressions.Regex.Replace(series.Format, @"\{seq(?::(\d+))?\}", m => sequence.ToString().PadLeft(m.Groups[1].Success ? int.Parse(m.Groups[1].Value) : 0, '0'))
            .Replace("{yyyy}", now.ToString("yyyy")).Replace("{yy}", now.ToString("yy")).Replace("{mm}", now.ToString("MM")).Replace("{dd}", now.ToString("dd"));
        Save(state, org, "/series", [.. allSeries.Select(s => s.Id == series.Id ? s with { Period = period, NextValue = sequence + 1 } : s)]);

        var rates = lines.Select(l => l.Rate).Distinct().ToList();
        var rules = new TaxRuleSetVersion("invoice", 1, DateOnly.MinValue, null, "invoice",
            [.. rates.Select(r => new TaxRuleRow(Code(r), Code(r), r, r == 0m ? RateKind.Exempt : RateKind.Standard))]);
        var result = Engine.Calculate(new TaxRequest(org.Dto.CountryCode, saleDate, org.Dto.Currency, 2, pricesIncludeTax ? PriceBasis.Gross : PriceBasis.Net, "OnPremise",
            buyer.Kind == InvoiceBuyerKind.Business ? "Business" : "Consumer", true,
            [.. lines.Select((l, i) => new TaxLine($"L{i}", null, Code(l.Rate), Math.Abs(l.Quantity), l.UnitPrice))], []), rules, Rounding);
        if (!result.IsUsable) return Fail(400, ErrorCode.ValidationError, result.Issues[0].Message);
        // A correction's lines take quantities back: the engine prices what moves, the sign says which way.
        var priced = lines.Select((l, i) => result.Lines[i] is var x && l.Quantity < 0 ? x with { AllocatedDiscount = -x.AllocatedDiscount, Net = -x.Net, Tax = -x.Tax, Gross = -x.Gross } : x).ToList();
        var isLocal = !KsefScope.AppliesTo(org.Dto.CountryCode);
        var document = new SalesDocumentDto(Guid.NewGuid(), kind, SalesDocumentStatus.Issued, environment, number, DateOnly.FromDateTime(now), saleDate, org.Dto.Currency,
            pricesIncludeTax, new SellerDto(org.Dto.Name, org.Dto.Nip, org.Dto.CountryCode, org.Dto.Address), buyer,
            [.. lines.Select((l, i) => priced[i] is var x ? new SalesDocumentLineDto(i + 1, l.Description, l.Quantity, l.UnitPrice, l.Rate, x.AllocatedDiscount, x.Net, x.Tax, x.Gross,
                l.SourceOrderId, correctsLines?[i], l.Source, l.SourceId, l.Unit) : null!)],
            [.. priced.GroupBy(x => x.RatePercent).Select(g => new SalesDocumentTaxTotalDto(g.Key, g.Sum(x => x.Net), g.Sum(x => x.Tax), g.Sum(x => x.Gross)))],
            priced.Sum(x => x.Net), priced.Sum(x => x.Tax), priced.Sum(x => x.Gross),
            result.InputHash, result.RoundingPolicyId, corrects?.Id, orderIds, now, isLocal ? null : Submit(state, org, environment, 0), SupplyPlanId: supplyPlanId, IsLocal: isLocal);
        Save(state, org, "/invoices", [.. Documents(state, org), document]);
        var keys = state.Store.GetValueOrDefault(State.Key(org, Base + "/idempotency")) as JsonObject ?? [];
        keys[key.ToString()] = document.Id.ToString();
        state.Store[State.Key(org, Base + "/idempotency")] = keys;
        state.Store[State.Key(org, $"{Base}/invoices/{document.Id}/printout")] = JsonSerializer.SerializeToNode(Printout(document), State.Json)!;
        return Ok(document);
    }

    static InvoicePrintoutJobData Printout(SalesDocumentDto d) => new(
        d.Kind == SalesDocumentKind.Correction ? "FAKTURA KORYGUJĄCA" : "FAKTURA", d.Number, [],
        [new("Data wystawienia", d.IssueDate.ToString("yyyy-MM-dd")), new("Data sprzedaży", d.SaleDate.ToString("yyyy-MM-dd"))],
        new("Sprzedawca", d.Seller.Name, [.. new[] { d.Seller.Address, d.Seller.TaxId is null ? null : "NIP " + d.Seller.TaxId }.OfType<string>()]),
        new("Nabywca", d.Buyer.Name ?? "", [.. new[] { d.Buyer.Address, d.Buyer.TaxId is null ? null : "NIP " + d.Buyer.TaxId }.OfType<string>()]),
        [.. d.Lines.Select(l => new InvoicePrintoutLine(l.Description, $"{l.Quantity:0.###} x {l.UnitPrice:0.00} ({l.RatePercent:0.##}%)", $"{l.Gross:0.00}"))],
        [.. d.TaxTotals.Select(t => new InvoicePrintoutPair($"VAT {t.RatePercent:0.##}%", $"{t.Tax:0.00}"))],
        new("Razem", $"{d.GrossTotal:0.00} {d.Currency}"), d.Ksef?.KsefNumber ?? "", d.Ksef?.KsefNumber, "", "Nie jest dokumentem fiskalnym");

    /// <summary>Hands a document to KSeF: accepted where the environment has a credential, held for a missing one otherwise.</summary>
    static KsefSubmissionDto Submit(State state, Org org, InvoiceEnvironment environment, int attempts)
    {
        // KSeF would check the document and could reject it. Submit contacts nothing and validates
        // nothing: with a credential it answers Accepted at once; without one it answers OnHold;
        // it never answers Rejected. The number is the seller's NIP, the date and random hex, cut
        // to 35 characters and upper-cased, rather than one issued by KSeF. Each call counts one
        // more attempt.
        var now = DateTime.UtcNow;
        return Credential(state, org, environment) is null
            ? new KsefSubmissionDto(KsefSubmissionState.OnHold, KsefHoldReason.CredentialMissing, null, null, null, null, attempts + 1, now)
            : new KsefSubmissionDto(KsefSubmissionState.Accepted, null, $"{org.Dto.Nip}-{now:yyyyMMdd}-{Guid.NewGuid():N}"[..35].ToUpperInvariant(), now, null, null, attempts + 1, now, true);
    }

    static IResult SaveCredential(State state, HttpContext ctx, KsefCredentialDto credential)
    {
        var org = OrgOf(ctx)!;
        lock (state.Gate)
        {
            Save(state, org, "/ksef/credentials", [.. state.List<KsefCredentialDto>(org, Base + "/ksef/credentials").Where(c => c.Environment != credential.Environment), credential]);
            return Ok(credential);
        }
    }

    static KsefCredentialDto? Credential(State state, Org org, InvoiceEnvironment environment) =>
        state.List<KsefCredentialDto>(org, Base + "/ksef/credentials").FirstOrDefault(c => c.Environment == environment);

    /// <summary>The organization's invoicing environment: Production outside KSeF, else its setting, Test until one is made.</summary>
    static InvoiceEnvironment Environment(State state, Org org) =>
        !KsefScope.AppliesTo(org.Dto.CountryCode) ? InvoiceEnvironment.Production
        : Enum.TryParse<InvoiceEnvironment>(state.List<SettingDto>(org, "/api/settings/organization").FirstOrDefault(s => s.Key == "invoicing.environment")?.Value, true, out var e)
            && Enum.IsDefined(e) ? e : InvoiceEnvironment.Test;

    static SalesDocumentDto? Repeat(State state, Org org, Guid key) =>
        (state.Store.GetValueOrDefault(State.Key(org, Base + "/idempotency")) as JsonObject)?[key.ToString()]?.ToString() is { } id
            ? Documents(state, org).FirstOrDefault(d => d.Id.ToString() == id) : null;

    static bool NeedsAttention(SalesDocumentDto d) => d.Ksef?.State is KsefSubmissionState.OnHold or KsefSubmissionState.Rejected;

    static string Period(NumberResetPolicy policy, DateTime at) => policy switch
    {
        NumberResetPolicy.Yearly => at.ToString("yyyy"),
        NumberResetPolicy.Monthly => at.ToString("yyyy-MM"),
        _ => "",
    };

    static string Code(decimal rate) => rate.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture);

    static PagedResult<T> Page<T>(IEnumerable<T> items, int? page, int? pageSize)
    {
        var all = items.ToList();
        var (p, size) = (Math.Max(1, page ?? 1), Math.Max(1, pageSize ?? 50));
        return new PagedResult<T>([.. all.Skip((p - 1) * size).Take(size)], p, size, all.Count);
    }

    static List<SalesDocumentDto> Documents(State state, Org org) => state.List<SalesDocumentDto>(org, Base + "/invoices");

    static void Save<T>(State state, Org org, string path, List<T> items) => state.Save(org, Base + path, items);
}
