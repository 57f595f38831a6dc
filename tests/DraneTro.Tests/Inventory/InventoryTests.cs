using System.Globalization;
using ClosedXML.Excel;
using DraneTro.Api.Services;
using DraneTro.Contracts.Inventory;
using DraneTro.Core.ViewModels.Inventory;

namespace DraneTro.Tests.Inventory;

/// <summary>The inventory back office: each screen's view model built from Core's container, run against the server stand-in.</summary>
public class InventoryTests
{
    /// <summary>The seeded unit, "pcs".</summary>
    static readonly Guid Piece = Guid.Parse("00000000-0000-4000-8000-000000000021");

    /// <summary>
    /// Creates the product in pieces, with its SKU taken from the name's first three letters in
    /// upper case ("Beef" gives "BEE", which the spreadsheet test expects). A name shorter than
    /// three characters throws on the range.
    /// </summary>
    static async Task<ProductDto> ProductAsync(BackOffice office, string name) =>
        (await office.Get<ProductService>().CreateAsync(new CreateProductRequest(name, Piece, Sku: name[..3].ToUpperInvariant()))).Data!;

    /// <summary>The seeded Burger (32.00).</summary>
    static readonly Guid Burger = Guid.Parse("00000000-0000-4000-8000-000000000051");

    /// <summary>
    /// Gives the Burger a one-line recipe: quantity pieces of the product per dish. The plate-cost
    /// tests rely on it, since 2 pieces at 4 make 8 against Burger's 32.
    /// </summary>
    static Task RecipeAsync(BackOffice office, ProductDto product, decimal quantity) =>
        office.Get<RecipeService>().UpsertAsync(new UpsertRecipeRequest(RecipeTargetType.OfferItem, Burger, [new RecipeLineRequest(product.Id, quantity, Piece)]));

    /// <summary>
    /// Receives stock at a unit price, with an optional document number that the deliveries list
    /// can be searched by.
    /// </summary>
    static Task ReceiveAsync(BackOffice office, ProductDto product, decimal quantity, decimal price, string? document = null) =>
        office.Get<StockService>().ReceiveAsync(new ReceiveStockRequest(product.Id, quantity, Piece, price, DocumentNumber: document));

    [Fact]
    public async Task A_product_added_on_the_products_screen_is_listed_with_its_unit()
    {
        await using var office = await BackOffice.StartAsync();
        var products = office.Create<ProductsViewModel>();
        await products.LoadAsync();
        products.BeginCreate();
        // The padded name is set on purpose: the reopened list must show "Flour", so the name is
        // stored trimmed.
        products.FormName = " Flour ";
        products.FormUnitId = Piece;

        var saved = await products.SubmitAsync();
        var reopened = office.Create<ProductsViewModel>();
        await reopened.LoadAsync();

        Assert.True(saved);
        var flour = Assert.Single(reopened.FilteredProducts);
        Assert.Equal(("Flour", "pcs", true), (flour.Name, flour.StockUnitAbbreviation, flour.IsActive));
    }

    [Fact]
    public async Task A_category_is_added_and_a_blank_name_is_refused_before_any_call()
    {
        await using var office = await BackOffice.StartAsync();
        var categories = office.Create<ProductCategoriesViewModel>();
        await categories.LoadAsync();
        categories.BeginCreate();

        // Submitted with no name set, the save must report false.
        var blank = await categories.SubmitAsync();
        categories.FormName = "Dairy";
        var saved = await categories.SubmitAsync();
        var reopened = office.Create<ProductCategoriesViewModel>();
        await reopened.LoadAsync();

        Assert.False(blank);
        Assert.True(saved);
        // Only membership is checked, since the reopened list may also hold other categories.
        Assert.Contains(reopened.Categories, c => c.Name == "Dairy" && c.IsActive);
    }

    [Fact]
    public async Task A_supplier_is_added_active()
    {
        await using var office = await BackOffice.StartAsync();
        var suppliers = office.Create<SuppliersViewModel>();
        await suppliers.LoadAsync();
        suppliers.BeginCreate();
        suppliers.FormName = "Mill & Co";
        suppliers.FormTaxId = "5260000001";

        var saved = await suppliers.SubmitAsync();
        var reopened = office.Create<SuppliersViewModel>();
        await reopened.LoadAsync();

        Assert.True(saved);
        var mill = Assert.Single(reopened.FilteredSuppliers);
        Assert.Equal(("Mill & Co", "5260000001", true), (mill.Name, mill.TaxId, mill.IsActive));
    }

    [Fact]
    public async Task Stock_received_then_wasted_leaves_the_rest_on_hand_at_its_cost()
    {
        await using var office = await BackOffice.StartAsync();
        var flour = await ProductAsync(office, "Flour");
        var stock = office.Create<StockViewModel>();
        await stock.LoadAsync();
        stock.BeginReceive(flour.Id);
        stock.ReceiveQuantity = 10;
        stock.ReceiveUnitPrice = 2;
        await stock.SubmitReceiveAsync();

        // The receipt above leaves exactly one stock row, and it is withdrawn as waste rather than
        // consumption.
        stock.BeginWithdraw(stock.Stock.Single(), isWaste: true);
        stock.WithdrawQuantity = 3;
        var wasted = await stock.SubmitWithdrawAsync();

        Assert.True(wasted);
        var row = Assert.Single(stock.Stock);
        // Ten received at 2 less 3 wasted leaves 7, valued at the receipt cost: 7 × 2 = 14.
        Assert.Equal((7m, 14m), (row.OnHand, row.Value));
    }

    [Fact]
    public async Task Withdrawing_more_than_is_on_hand_is_cut_to_what_is_there()
    {
        await using var office = await BackOffice.StartAsync();
        await ReceiveAsync(office, await ProductAsync(office, "Flour"), 10, 2);
        var stock = office.Create<StockViewModel>();
        await stock.LoadAsync();
        stock.BeginWithdraw(stock.Stock.Single(), isWaste: false);

        // Fifteen asked of ten on hand: the withdrawal still succeeds, and on hand ends at 0
        // rather than going negative.
        stock.WithdrawQuantity = 15;
        var consumed = await stock.SubmitWithdrawAsync();

        Assert.True(consumed);
        Assert.Equal(0m, stock.Stock.Single().OnHand);
    }

    [Fact]
    public async Task Movements_list_the_receipt_and_the_waste()
    {
        await using var office = await BackOffice.StartAsync();
        var flour = await ProductAsync(office, "Flour");
        await ReceiveAsync(office, flour, 10, 2);
        // The waste goes straight through the service, so the movements screen only has to list
        // it.
        await office.Get<StockService>().WasteAsync(new WasteStockRequest(flour.Id, 3, Piece, WasteReason.Expired));
        var movements = office.Create<MovementsViewModel>();

        await movements.LoadAsync();

        Assert.Null(movements.Error);
        Assert.Equal([(StockMovementType.Waste, -3m), (StockMovementType.Receipt, 10m)],
            movements.Movements.OrderBy(m => m.Type == StockMovementType.Receipt).Select(m => (m.Type, m.Quantity)));
    }

    [Fact]
    public async Task A_delivery_is_listed_by_its_document_and_opens_on_its_lines()
    {
        await using var office = await BackOffice.StartAsync();
        var flour = await ProductAsync(office, "Flour");
        await ReceiveAsync(office, flour, 10, 2, "FV/7/2026");
        var deliveries = office.Create<DeliveriesViewModel>();

        // The search text is only the start of the document number, "FV/7" of "FV/7/2026". The
        // single match's detail is then opened by its id.
        await deliveries.SearchAsync("FV/7");
        await deliveries.ToggleDetailAsync(deliveries.Deliveries.Single().Id);

        // The delivery's total is its one line: 10 × 2 = 20.
        Assert.Equal(("FV/7/2026", 20m), (deliveries.Deliveries[0].DocumentNumber, deliveries.Deliveries[0].TotalValue));
        Assert.Equal("Flour", Assert.Single(deliveries.Detail!.Lines).ProductName);
    }

    [Fact]
    public async Task A_stocktake_books_the_counted_difference()
    {
        await using var office = await BackOffice.StartAsync();
        var flour = await ProductAsync(office, "Flour");
        await ReceiveAsync(office, flour, 10, 2);
        var stocktake = office.Create<StocktakeViewModel>();
        await stocktake.LoadAsync();
        await stocktake.StartAsync();
        // The count of 8 is set against the 10 on hand.
        await stocktake.SetCountAsync(stocktake.Open!.Lines.Single(), 8);

        var completed = await stocktake.CompleteAsync();

        Assert.True(completed);
        Assert.Null(stocktake.Open);
        // Two missing pieces at the receipt price of 2 give a cost impact of -4. After completion,
        // on hand reads the counted 8 and no stocktake stays open.
        Assert.Equal(-4m, stocktake.Detail!.TotalCostImpact);
        Assert.Equal(8m, (await office.Get<StockService>().GetOnHandAsync()).Data!.Single().OnHand);
    }

    [Fact]
    public async Task The_inventory_configuration_keeps_a_food_cost_target()
    {
        await using var office = await BackOffice.StartAsync();
        var configuration = office.Create<InventoryConfigurationViewModel>();
        await configuration.LoadAsync();

        var saved = await configuration.SetTargetFoodCostPercentAsync(30);
        var reopened = office.Create<InventoryConfigurationViewModel>();
        await reopened.LoadAsync();

        Assert.True(saved);
        // Only the target was set, so HideInsufficient reading false shows that saving the target
        // leaves it at false.
        Assert.Equal((30m, false), (reopened.TargetFoodCostPercent, reopened.HideInsufficient));
    }

    [Fact]
    public async Task A_recipe_saved_in_the_editor_gives_the_dish_its_plate_cost()
    {
        await using var office = await BackOffice.StartAsync();
        var beef = await ProductAsync(office, "Beef");
        await ReceiveAsync(office, beef, 10, 4);
        var editor = office.Create<RecipeEditorViewModel>();
        // The editor opens on the Burger with its price of 32, which the food-cost share is worked
        // from.
        await editor.OpenAsync(RecipeTargetType.OfferItem, Burger, "Burger", 32);
        editor.AddLine();
        // The quantity is set on the row and then announced with LineChanged.
        editor.Lines[0].Quantity = 2;
        editor.LineChanged();

        var saved = await editor.SaveAsync();
        var hint = office.Create<FoodCostHintViewModel>();
        await hint.LoadAsync(RecipeTargetType.OfferItem, Burger);

        Assert.True(saved);
        // The plate cost of 8 matches 2 pieces at beef's receipt price of 4. Against a price of 32
        // that is 8 / 32 = 25%.
        Assert.Equal((8m, PlateCostSource.Calculated), (hint.PlateCost, hint.CostSource));
        Assert.Equal(25m, hint.FoodCostPercentFor(32));
    }

    [Fact]
    public async Task A_recipe_save_that_failed_can_be_tried_again()
    {
        await using var office = await BackOffice.StartAsync();
        var beef = await ProductAsync(office, "Beef");
        await RecipeAsync(office, beef, 2);
        var editor = office.Create<RecipeEditorViewModel>();
        await editor.OpenAsync(RecipeTargetType.OfferItem, Burger, "Burger", 32);
        // Removed from another screen meanwhile, so emptying the editor's recipe fails.
        await office.Get<RecipeService>().DeleteAsync(RecipeTargetType.OfferItem, Burger);
        // The editor still holds the recipe's one line; removing it makes the save an emptying of
        // a recipe that is already gone.
        editor.RemoveLine(editor.Lines.Single());
        var failed = await editor.SaveAsync();

        editor.AddLine();
        editor.Lines[0].Quantity = 3;
        editor.LineChanged();
        // After the failed save, a new line with 3 is added, and this save must go through.
        var retried = await editor.SaveAsync();

        Assert.Equal((false, true), (failed, retried));
        // Reading the recipe back from the service shows the retry stored the 3.
        Assert.Equal(3m, (await office.Get<RecipeService>().GetByTargetAsync(RecipeTargetType.OfferItem, Burger)).Data!.Lines.Single().Quantity);
    }

    [Fact]
    public async Task Food_cost_lists_each_dish_against_its_price()
    {
        await using var office = await BackOffice.StartAsync();
        var beef = await ProductAsync(office, "Beef");
        await ReceiveAsync(office, beef, 10, 4);
        await RecipeAsync(office, beef, 2);
        var foodCost = office.Create<FoodCostViewModel>();

        await foodCost.LoadAsync();

        Assert.Null(foodCost.Error);
        var burger = foodCost.Dishes.Single(d => d.TargetId == Burger);
        // Two beef at 4 make a plate cost of 8, which is 25% of the Burger's 32.
        Assert.Equal((8m, 25m), (burger.PlateCost, burger.FoodCostPercent));
        // Pierogi got no recipe, so its row has no cost.
        Assert.False(foodCost.Dishes.Single(d => d.Name == "Pierogi").HasCost);
    }

    [Fact]
    public async Task An_empty_load_shows_the_empty_food_cost_and_the_clear_shortfall_queue()
    {
        await using var office = await BackOffice.StartAsync();
        // Every offer item, inactive ones included, is deleted, and then the modifier group with
        // the given id. Food cost and shortfalls then load with nothing to list.
        foreach (var item in (await office.Get<OfferItemService>().GetAllAsync(includeInactive: true)).Data!)
            await office.Get<OfferItemService>().DeleteAsync(item.Id);
        await office.Get<ModifierGroupService>().DeleteAsync(Guid.Parse("00000000-0000-4000-8000-000000000061"));
        var (foodCost, shortfalls) = (office.Create<FoodCostViewModel>(), office.Create<ShortfallsViewModel>());
        // What a binding to the empty state shows: the value read at its last announcement.
        bool? emptyShown = null, clearShown = null;
        // Each handler records the flag at the moment it is announced. If IsEmpty or IsClear is
        // never raised, the value stays null and the assertion fails.
        foodCost.PropertyChanged += (_, e) => { if (e.PropertyName == nameof(foodCost.IsEmpty)) emptyShown = foodCost.IsEmpty; };
        shortfalls.PropertyChanged += (_, e) => { if (e.PropertyName == nameof(shortfalls.IsClear)) clearShown = shortfalls.IsClear; };

        await foodCost.LoadAsync();
        await shortfalls.LoadAsync();

        // Both flags must have been announced as true, not merely read as true after the loads.
        Assert.Equal((true, true), (emptyShown, clearShown));
    }

    /// <summary>A plan "Weekend" made on the planning screen and opened in the editor with ten burgers, two beef each, ten on hand at 4.</summary>
    static async Task<(SupplyPlanningViewModel, SupplyPlanEditorViewModel)> WeekendPlanAsync(BackOffice office)
    {
        var beef = await ProductAsync(office, "Beef");
        await ReceiveAsync(office, beef, 10, 4);
        await RecipeAsync(office, beef, 2);
        var planning = office.Create<SupplyPlanningViewModel>();
        await planning.LoadAsync();
        planning.NewName = "Weekend";
        // CreateAsync hands back the new plan's id, which the editor loads by. The null-forgiving
        // read assumes the create succeeded.
        var id = await planning.CreateAsync();
        var editor = office.Create<SupplyPlanEditorViewModel>();
        await editor.LoadAsync(id!.Value);
        // Ten Burgers are planned, picked from the editor's own list of targets.
        editor.AddLine(editor.Targets.Single(t => t.TargetId == Burger), 10);
        return (planning, editor);
    }

    [Fact]
    public async Task A_supply_plan_buys_what_its_dishes_need_beyond_stock()
    {
        await using var office = await BackOffice.StartAsync();
        var (planning, editor) = await WeekendPlanAsync(office);

        // Refresh works out the purchase list. Ten Burgers at 2 beef need 20, 10 are on hand, so
        // 10 are to buy at 4, an estimated 40.
        await editor.RefreshAsync();
        var saved = await editor.SaveAsync();
        await planning.LoadAsync();

        Assert.True(saved);
        var beefToBuy = Assert.Single(editor.ToBuy);
        Assert.Equal((20m, 10m, 10m, 40m), (beefToBuy.Required, beefToBuy.OnHand, beefToBuy.ToBuy, beefToBuy.EstimatedCost));
        // Reloading the planning screen shows the saved plan with its one line.
        Assert.Equal(("Weekend", 1), (planning.PlansList.Single().Name, planning.PlansList.Single().LineCount));
    }

    [Fact]
    public async Task A_supply_plan_exports_its_lines_to_a_spreadsheet()
    {
        await using var office = await BackOffice.StartAsync();
        var (_, editor) = await WeekendPlanAsync(office);
        await editor.RefreshAsync();
        // Quantities and costs are written with at most two decimals in invariant culture, so 40
        // becomes "40". A missing value becomes an empty string.
        static string Number(decimal? value) => value?.ToString("0.##", CultureInfo.InvariantCulture) ?? "";
        // Laid out as the page lays it out: a group a supplier, a line a product to buy.
        var request = new SupplyPlanPdfRequest("Weekend", "Purchase plan", "Generated today", ["Product", "To buy", "Unit", "Cost"],
            [.. editor.Groups.Select(g => new SupplyPlanPdfGroup(g.SupplierName, Number(g.EstimatedTotal),
                [.. g.Lines.Select(l => new SupplyPlanPdfLine(l.ProductName, l.Sku, [Number(l.ToBuy), l.UnitAbbreviation, Number(l.EstimatedCost)]))]))],
            "Total", Number(editor.EstimatedTotal), SkuLabel: "SKU");

        // The request's groups and lines are built from the editor's own totals, and the
        // spreadsheet comes back as bytes.
        var xlsx = await editor.DownloadXlsxAsync(request);

        using var book = new XLWorkbook(new MemoryStream(xlsx));
        // Each used row is flattened into its used cells' text joined by "|". A product row reads
        // name, SKU, amount, unit and cost, and the last row holds the total.
        var rows = book.Worksheets.Single().RowsUsed().Select(r => string.Join("|", r.CellsUsed().Select(c => c.GetString()))).ToList();
        Assert.Contains("Beef|BEE|10|pcs|40", rows);
        Assert.Equal("Total|40", rows[^1]);
    }

    [Fact]
    public async Task An_invoice_creates_its_product_once_and_the_next_one_uses_the_suppliers_item()
    {
        await using var office = await BackOffice.StartAsync();
        var mill = (await office.Get<SupplierService>().CreateAsync(new CreateSupplierRequest("Mill & Co"))).Data!;
        async Task<ReceiveInvoiceResponse?> EnterAsync(string document)
        {
            // A new entry view model is made on each call, so the second invoice cannot reuse
            // anything the first one left in memory.
            var entry = office.Create<InvoiceEntryViewModel>();
            await entry.LoadAsync();
            entry.SupplierId = mill.Id;
            entry.DocumentNumber = document;
            var line = entry.Lines.Single();
            (line.Name, line.Quantity, line.UnitId, line.UnitPrice) = ("Flour T550", 2, Piece, 10);
            await entry.AnalyzeAsync();
            return await entry.SaveAsync();
        }

        var first = await EnterAsync("FV/1");
        var second = await EnterAsync("FV/2");

        // The first invoice makes the product and the supplier's position for it. The second
        // matches that position, so it makes neither, though each invoice adds one lot.
        Assert.Equal((1, 1, 1), (first!.Lots, first.ProductsCreated, first.PositionsCreated));
        Assert.Equal((1, 0, 0), (second!.Lots, second.ProductsCreated, second.PositionsCreated));
        var stock = (await office.Get<StockService>().GetOnHandAsync()).Data!.Single();
        // Two invoices of 2 at 10 leave 4 on hand, valued at 40.
        Assert.Equal(("Flour T550", 4m, 40m), (stock.ProductName, stock.OnHand, stock.Value));
    }

    [Fact]
    public async Task A_suppliers_item_takes_its_pack_size()
    {
        await using var office = await BackOffice.StartAsync();
        var flour = await ProductAsync(office, "Flour");
        // The invoice line is linked to the existing flour, with no supplier given and a unit
        // price of 3. That price is what the supplier item shows as its last price.
        await office.Get<InvoiceService>().ReceiveAsync(new ReceiveInvoiceRequest(null, "FV/1", null,
            [new ReceiveInvoiceLine("Flour 1kg", null, 2, Piece, null, null, 3, InvoiceLineAction.LinkToProduct, ProductId: flour.Id)]));
        var items = office.Create<SupplierItemsViewModel>();
        await items.OpenAsync(flour);
        items.BeginEdit(items.Items.Single());
        items.FormPackQuantity = 6;
        items.FormPackLabel = "6 x 1kg";

        // Only the pack fields are edited. The name and last price must come through the save
        // unchanged.
        var saved = await items.SubmitEditAsync();

        Assert.True(saved);
        var item = Assert.Single(items.Items);
        Assert.Equal(("Flour 1kg", 6m, "6 x 1kg", 3m), (item.Name, item.PackQuantity, item.PackLabel, item.LastUnitPrice));
    }

    [Fact]
    public async Task A_shortfall_is_resolved_off_the_queue()
    {
        await using var office = await BackOffice.StartAsync();
        var beef = await ProductAsync(office, "Beef");
        // The shortfall is posted straight to the endpoint, created unresolved and with no note.
        await office.Get<DraneTro.Api.Core.IApiClient>().PostAsync<StockShortfallDto>("/api/inventory/shortfalls",
            new StockShortfallDto(Guid.NewGuid(), beef.Id, "Beef", 2, 0, 2, "pcs", null, null, DateTime.UtcNow, false, null));
        var shortfalls = office.Create<ShortfallsViewModel>();
        await shortfalls.LoadAsync();

        // Resolving takes the shortfall off the default list, which shows unresolved ones.
        var resolved = await shortfalls.ResolveAsync(shortfalls.Shortfalls.Single().Id, "counted again");

        Assert.True(resolved);
        Assert.Empty(shortfalls.Shortfalls);
        // With resolved entries shown, the same shortfall comes back carrying the note given when
        // it was resolved.
        await shortfalls.ToggleShowResolvedAsync(true);
        Assert.Equal("counted again", Assert.Single(shortfalls.Shortfalls).ResolutionNote);
    }
}
