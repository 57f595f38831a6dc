using DraneTro.Api.Services;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Inventory;
using DraneTro.Contracts.OnlineOrdering;
using DraneTro.Contracts.Order;
using DraneTro.Contracts.Reports;
using DraneTro.Core.Services.Modules;
using DraneTro.Core.ViewModels.Inventory;
using DraneTro.Core.ViewModels.OnlineOrdering;
using DraneTro.Core.ViewModels.Reports;
using DraneTro.Tests.Inventory;
using DraneTro.Tests.Server;

namespace DraneTro.Tests.Reports;

/// <summary>The reports: each view model built from Core's container, run against what the server stand-in counts.</summary>
public class ReportsTests
{
    /// <summary>
    /// Report buckets follow the venue's local day and hour, so "now" is converted to this zone
    /// before comparing cells.
    /// </summary>
    static readonly TimeZoneInfo Venue = TimeZoneInfo.FindSystemTimeZoneById("Europe/Warsaw");

    /// <summary>The seeded Burger (32.00) and unit "pcs".</summary>
    static readonly Guid Burger = Guid.Parse("00000000-0000-4000-8000-000000000051"), Piece = Guid.Parse("00000000-0000-4000-8000-000000000021");

    /// <summary>
    /// With no item given, the line is a new id named "Soup" at 12.00. With an item, it is named
    /// "Burger" at 32.00.
    /// </summary>
    static Task OrderAsync(BackOffice office, OrderType type, int quantity, Guid? item = null) =>
        office.Get<OrderService>().CreateAsync(new CreateOrderRequest(type, null, null, null, null, null, null,
            [new CreateOrderItemRequest(item ?? Guid.NewGuid(), item is null ? "Soup" : "Burger", item is null ? 12m : 32m, quantity, "Kitchen", [])]));

    [Fact]
    public async Task Rush_hour_counts_this_hours_dine_in_orders()
    {
        await using var office = await BackOffice.StartAsync();
        await OrderAsync(office, OrderType.DineIn, 2);
        await OrderAsync(office, OrderType.DineIn, 1);
        // The take-out order with 5 items falls outside the DineIn filter.
        await OrderAsync(office, OrderType.TakeOut, 5);
        var rush = office.Create<RushHourReportViewModel>();
        rush.OrderType = OrderType.DineIn;
        rush.Metric = RushHourMetric.Items;
        var now = TimeZoneInfo.ConvertTime(DateTime.UtcNow, Venue);

        var loaded = await rush.LoadAsync(DateTime.UtcNow.AddDays(-1), DateTime.UtcNow.AddHours(1));

        Assert.True(loaded);
        // Two dine-in orders with 2 + 1 items give Orders = 2 and Items = 3.
        Assert.Equal((2, 3), (rush.Report!.Totals.Orders, rush.Report.Totals.Items));
        Assert.Equal((now.DayOfWeek, now.Hour), (rush.Busiest!.Day, rush.Busiest.StartHour));
        // With the metric set to Items, the current hour's cell holds 3.
        Assert.Equal(3m, rush.ValueAt(now.DayOfWeek, now.Hour));
    }

    [Fact]
    public async Task A_rush_hour_load_reset_while_running_leaves_no_spinner()
    {
        await using var office = await BackOffice.StartAsync();
        var rush = office.Create<RushHourReportViewModel>();

        var load = rush.LoadAsync(DateTime.UtcNow.AddDays(-1), DateTime.UtcNow.AddHours(1));
        // Invalidate is called while the load is still running.
        rush.Invalidate();
        await load;

        // After the stale load finishes, it neither leaves IsLoading set nor publishes its report.
        Assert.Equal((false, null), (rush.IsLoading, rush.Report));
    }

    [Fact]
    public async Task Cogs_costs_the_burgers_sold_at_their_recipe_and_counts_the_waste()
    {
        await using var office = await BackOffice.StartAsync();
        var bun = (await office.Get<ProductService>().CreateAsync(new CreateProductRequest("Bun", Piece, Sku: "BUN"))).Data!;
        // Ten buns received at 2.00 each.
        await office.Get<StockService>().ReceiveAsync(new ReceiveStockRequest(bun.Id, 10, Piece, 2m));
        // Each Burger's recipe uses 2 buns.
        await office.Get<RecipeService>().UpsertAsync(new UpsertRecipeRequest(RecipeTargetType.OfferItem, Burger, [new RecipeLineRequest(bun.Id, 2, Piece)]));
        await office.Get<StockService>().WasteAsync(new WasteStockRequest(bun.Id, 1, Piece));
        // Three Burgers sold: 3 × 2 buns × 2.00 gives a cost of 12.00, and 3 × 32.00 gives revenue
        // of 96.00.
        await OrderAsync(office, OrderType.DineIn, 3, Burger);
        var cogs = office.Create<CogsViewModel>();

        await cogs.LoadAsync();

        var burger = Assert.Single(cogs.MenuItems);
        Assert.Equal(("Burger", 3, 12m, 96m), (burger.Name, burger.TimesSold, burger.Cost, burger.Revenue));
        // The wasted bun costs 2.00. The gross margin is 96 − 12 = 84, so the waste is not
        // deducted from it.
        Assert.Equal((2m, 84m), (cogs.WasteCost, cogs.GrossMargin));
    }

    [Fact]
    public async Task The_inventory_report_values_the_stock_left_and_the_waste_by_reason()
    {
        await using var office = await BackOffice.StartAsync();
        var milk = (await office.Get<ProductService>().CreateAsync(new CreateProductRequest("Milk", Piece, Sku: "MLK"))).Data!;
        // Ten at 3.00 are received and two are wasted, which leaves 8 on hand, worth 8 × 3.00 =
        // 24.00.
        await office.Get<StockService>().ReceiveAsync(new ReceiveStockRequest(milk.Id, 10, Piece, 3m));
        await office.Get<StockService>().WasteAsync(new WasteStockRequest(milk.Id, 2, Piece, WasteReason.Expired));
        var report = office.Create<InventoryReportViewModel>();

        // Each tab loads its own figures, so both are loaded before checking.
        await report.LoadAsync(InventoryReportTab.StockValue);
        await report.LoadAsync(InventoryReportTab.Usage);

        Assert.Equal((24m, 8m), (report.StockTotalValue, Assert.Single(report.StockRows).OnHand));
        // Waste costs 2 × 3.00 = 6.00. With no sales it is all the usage recorded, hence 100 %.
        Assert.Equal((6m, 100m), (report.UsageWasteCost, report.WastePercent));
        Assert.Equal(WasteReason.Expired, Assert.Single(report.WasteByReason).Reason);
    }

    /// <summary>Four lagers (beer, 15.00) ordered, and the declaration profile opened in the editor with its holder; the beer permit's row.</summary>
    static async Task<AlcoholPermitDraft> LagerAndBeerPermitAsync(BackOffice office, AlcoholReportViewModel alcohol)
    {
        // Four Lagers at 15.00 in category A make 60.00 of beer sales.
        await office.Get<OrderService>().CreateAsync(new CreateOrderRequest(OrderType.DineIn, null, null, null, null, null, null,
            [new CreateOrderItemRequest(Guid.NewGuid(), "Lager", 15m, 4, "Bar", [], AlcoholCategory: AlcoholCategory.A)]));
        // Opens the declaration editor and sets the holder's name. The category A draft is
        // returned for the caller to fill in.
        alcohol.BeginEditDeclaration();
        alcohol.HolderName = "Demo Bistro";
        return alcohol.PermitDrafts.First(d => d.Category == AlcoholCategory.A);
    }

    [Fact]
    public async Task A_beer_permit_saved_prices_the_years_beer_sales_and_a_permit_ending_before_it_starts_is_refused()
    {
        await using var office = await BackOffice.StartAsync();
        var alcohol = office.Create<AlcoholReportViewModel>();
        var beer = await LagerAndBeerPermitAsync(office, alcohol);
        (beer.IsHeld, beer.Number, beer.ValidTo) = (true, "A/1/2026", beer.ValidFrom.AddDays(-1));

        // The permit ends the day before it starts, so saving returns false.
        var backwards = await alcohol.SaveDeclarationAsync();
        beer.ValidTo = beer.ValidFrom.AddYears(3);
        var saved = await alcohol.SaveDeclarationAsync();
        // Modules are reloaded from the saved settings before the new screen reads them.
        await office.Get<ModuleService>().ReloadAsync(office.Get<SettingsService>());
        var year = office.Create<AlcoholReportViewModel>();
        (year.From, year.To) = (new DateTime(DateTime.Today.Year, 1, 1), new DateTime(DateTime.Today.Year, 12, 31));
        await year.LoadAsync();

        Assert.False(backwards);
        Assert.True(saved);
        Assert.Equal("A/1/2026", Assert.Single(year.Declaration.Permits).Number);
        // The year's category A net value is the 4 × 15.00 = 60.00 of Lager.
        Assert.Equal(60m, year.CategoryRows.Single(r => r.Category == AlcoholCategory.A).NetValue);
        Assert.NotNull(year.FeePlan);
    }

    [Fact]
    public async Task The_online_report_counts_a_guests_order_accepted_and_one_refused()
    {
        await using var office = await BackOffice.StartAsync();
        var setup = office.Create<OnlineOrderingSettingsViewModel>();
        await setup.LoadAsync();
        // Online ordering is switched on and saved, and modules are reloaded so the checkout
        // accepts orders.
        setup.Enabled = true;
        await setup.SaveAsync();
        await office.Get<ModuleService>().ReloadAsync(office.Get<SettingsService>());
        foreach (var guest in new[] { "Ewa", "Jan" })
        {
            var checkout = office.Create<PublicOnlineCheckoutViewModel>();
            await checkout.LoadAsync(SignedInDevice.Slug);
            (checkout.Name, checkout.Email, checkout.AcceptedTerms) = (guest, "guest@example.com", true);
            checkout.SetPhone("+48 600 100 200");
            // Each guest places one Burger for 32.00 directly. The phone was set beforehand
            // through SetPhone.
            await checkout.PlaceAsync(SignedInDevice.Slug, [new OnlineOrderLineRequest(Burger, null, 1, [])], 32m, OnlineOrderOrigin.Direct, null, "en");
        }
        var queue = (await office.Get<OnlineOrderService>().GetOrdersAsync()).Data!;
        await office.Get<OnlineOrderService>().AcceptAsync(queue.Single(o => o.CustomerName == "Ewa").Id, 15);
        // Jan's order is rejected as too busy, which makes it the one lost order.
        await office.Get<OnlineOrderService>().RejectAsync(queue.Single(o => o.CustomerName == "Jan").Id, OnlineRejectReason.TooBusy, null);
        var report = office.Create<OnlineOrdersReportViewModel>();
        var now = TimeZoneInfo.ConvertTime(DateTime.UtcNow, Venue);

        var loaded = await report.LoadAsync(DateTime.UtcNow.AddHours(-1), DateTime.UtcNow.AddHours(1));

        Assert.True(loaded);
        // Two orders placed, one accepted, and one lost.
        Assert.Equal((2, 1, 1), (report.Report!.Totals.Placed, report.Report.Totals.Accepted, report.Lost));
        // Both orders fall in the current venue hour's cell.
        Assert.Equal(2, report.HeatAt(now.DayOfWeek, now.Hour));
    }

    [Fact]
    public async Task A_supply_plan_generated_from_a_week_of_paid_orders_holds_their_items_quantities()
    {
        await using var office = await BackOffice.StartAsync();
        var orders = office.Get<OrderService>();
        // This order has 3 Burgers with Extra cheese and 2 Pierogi, and it is paid.
        var paid = (await orders.CreateAsync(new CreateOrderRequest(OrderType.DineIn, null, null, null, null, null, null,
        [
            new CreateOrderItemRequest(Burger, "Burger", 32m, 3, "Kitchen", [new CreateOrderItemModifierRequest(Guid.Parse("00000000-0000-4000-8000-000000000071"), "Extra cheese", 4m)]),
            new CreateOrderItemRequest(Guid.Parse("00000000-0000-4000-8000-000000000052"), "Pierogi", 28m, 2, "Kitchen", []),
        ]))).Data!;
        await orders.ProcessPaymentAsync(paid.Id, new ProcessPaymentRequest(PaymentMethod.Cash));
        // These 5 Burgers stay unpaid and are not counted, so Burger comes out at 3, not 8.
        await OrderAsync(office, OrderType.DineIn, 5, Burger);
        var planning = office.Create<SupplyPlanningViewModel>();
        await planning.LoadAsync();
        planning.NewName = "Next week";
        var editor = office.Create<SupplyPlanEditorViewModel>();
        // CreateAsync returns the new plan's id, which the editor loads.
        await editor.LoadAsync((await planning.CreateAsync())!.Value);
        var today = DateOnly.FromDateTime(DateTime.Today);
        (editor.HistoryFrom, editor.HistoryTo, editor.TargetFrom, editor.TargetTo) = (today.AddDays(-6), today, today.AddDays(1), today.AddDays(7));

        // The history covers the last seven days up to today, and the target is the following
        // seven days.
        var generated = await editor.GenerateFromHistoryAsync();

        Assert.True(generated);
        // Extra cheese counts once per Burger it was added to, so it is 3.
        Assert.Equal([("Burger", 3m), ("Extra cheese", 3m), ("Pierogi", 2m)], editor.Lines.Select(l => (l.Name, l.Quantity)).OrderBy(l => l.Name));
    }

    [Fact]
    public async Task The_purchases_and_variance_tabs_show_a_deliverys_spend_and_a_stocktakes_shortage()
    {
        await using var office = await BackOffice.StartAsync();
        var flour = (await office.Get<ProductService>().CreateAsync(new CreateProductRequest("Flour", Piece, Sku: "FLR"))).Data!;
        // Ten received at 3.00 on one delivery document give a spend of 30.00 and an average unit
        // cost of 3.00.
        await office.Get<StockService>().ReceiveAsync(new ReceiveStockRequest(flour.Id, 10, Piece, 3m, DocumentNumber: "WZ/1"));
        var stocktake = office.Create<StocktakeViewModel>();
        await stocktake.LoadAsync();
        await stocktake.StartAsync();
        // The single stock line is counted at 8, against 10 expected.
        await stocktake.SetCountAsync(stocktake.Open!.Lines.Single(), 8);
        await stocktake.CompleteAsync();
        var report = office.Create<InventoryReportViewModel>();

        await report.LoadAsync(InventoryReportTab.Purchases);
        await report.LoadAsync(InventoryReportTab.Variance);

        Assert.Equal((30m, 1, 10m, 3m), (report.PurchaseSpend, report.PurchaseDeliveries, Assert.Single(report.PurchaseRows).Quantity, report.PurchaseRows[0].AvgUnitCost));
        // Two units short at 3.00 give a shortage value of 6.00 from one stocktake, with no
        // surplus.
        Assert.Equal((6m, 0m, 1, 2m), (report.VarianceShortageValue, report.VarianceSurplusValue, report.VarianceStocktakes, Assert.Single(report.VarianceRows).ShortageQuantity));
    }

    [Fact]
    public async Task A_declaration_prepared_from_the_years_beer_sales_carries_its_fee_and_is_finalized_and_filed_but_not_filed_as_a_draft()
    {
        await using var office = await BackOffice.StartAsync();
        var alcohol = office.Create<AlcoholReportViewModel>();
        var beer = await LagerAndBeerPermitAsync(office, alcohol);
        (beer.IsHeld, beer.Number, alcohol.SinglePointOfSale) = (true, "A/1/2026", true);
        // The declaration is saved with the permit held and a single point of sale set.
        await alcohol.SaveDeclarationAsync();
        var year = (From: new DateTime(DateTime.Today.Year, 1, 1), To: new DateTime(DateTime.Today.Year, 12, 31));
        (alcohol.From, alcohol.To) = year;
        await alcohol.LoadAsync();

        // Preparing reports the two blocks still open: the point of sale not attested and the
        // return policy not confirmed.
        await alcohol.PrepareDeclarationAsync();
        var blocks = alcohol.DeclarationBlocks;
        // Filing the declaration while it is still a draft returns false.
        var filedAsDraft = await alcohol.FileDeclarationAsync();
        await alcohol.AcknowledgeAsync(AlcoholAcknowledgementKind.SinglePointOfSale, null);
        await alcohol.AcknowledgeAsync(AlcoholAcknowledgementKind.ReturnPolicy, null);
        // Finalizing succeeds only after both acknowledgements are recorded. Filing then succeeds.
        var finalized = await alcohol.FinalizeDeclarationAsync();
        var filed = await alcohol.FileDeclarationAsync();
        var later = office.Create<AlcoholReportViewModel>();
        (later.From, later.To) = year;
        await later.LoadAsync();

        Assert.Equal([AlcoholDeclarationBlock.PointOfSaleNotAttested, AlcoholDeclarationBlock.ReturnPolicyNotConfirmed], blocks);
        Assert.Equal((false, true, true), (filedAsDraft, finalized, filed));
        // A new screen reads back the stored declaration: Filed, with 60.00 of category A sales
        // and the plan's total.
        Assert.Equal((AlcoholDeclarationStatus.Filed, 60m, 525m), (later.Stored!.Status, later.Stored.Plan.Lines.Single(l => l.Category == AlcoholCategory.A).SalesValue, later.Stored.Plan.Total));
    }
}
