using DraneTro.Api.Services;
using DraneTro.Contracts.Inventory;
using DraneTro.Core.ViewModels.Inventory;

namespace DraneTro.Tests.Inventory;

/// <summary>The inventory back office: each screen's view model built from Core's container, run against the server stand-in.</summary>
public class InventoryTests
{
    /// <summary>The seeded unit, "pcs".</summary>
    static readonly Guid Piece = Guid.Parse("00000000-0000-4000-8000-000000000021");

    static async Task<ProductDto> ProductAsync(BackOffice office, string name) =>
        (await office.Get<ProductService>().CreateAsync(new CreateProductRequest(name, Piece, Sku: name[..3].ToUpperInvariant()))).Data!;

    static Task ReceiveAsync(BackOffice office, ProductDto product, decimal quantity, decimal price, string? document = null) =>
        office.Get<StockService>().ReceiveAsync(new ReceiveStockRequest(product.Id, quantity, Piece, price, DocumentNumber: document));

    [Fact]
    public async Task A_product_added_on_the_products_screen_is_listed_with_its_unit()
    {
        await using var office = await BackOffice.StartAsync();
        var products = office.Create<ProductsViewModel>();
        await products.LoadAsync();
        products.BeginCreate();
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

        var blank = await categories.SubmitAsync();
        categories.FormName = "Dairy";
        var saved = await categories.SubmitAsync();
        var reopened = office.Create<ProductCategoriesViewModel>();
        await reopened.LoadAsync();

        Assert.False(blank);
        Assert.True(saved);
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

        stock.BeginWithdraw(stock.Stock.Single(), isWaste: true);
        stock.WithdrawQuantity = 3;
        var wasted = await stock.SubmitWithdrawAsync();

        Assert.True(wasted);
        var row = Assert.Single(stock.Stock);
        Assert.Equal((7m, 14m), (row.OnHand, row.Value));
    }

    [Fact]
    public async Task Movements_list_the_receipt_and_the_waste()
    {
        await using var office = await BackOffice.StartAsync();
        var flour = await ProductAsync(office, "Flour");
        await ReceiveAsync(office, flour, 10, 2);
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

        await deliveries.SearchAsync("FV/7");
        await deliveries.ToggleDetailAsync(deliveries.Deliveries.Single().Id);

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
        await stocktake.SetCountAsync(stocktake.Open!.Lines.Single(), 8);

        var completed = await stocktake.CompleteAsync();

        Assert.True(completed);
        Assert.Null(stocktake.Open);
        Assert.Equal(-4m, stocktake.Detail!.TotalCostImpact);
        Assert.Equal(8m, (await office.Get<StockService>().GetOnHandAsync()).Data!.Single().OnHand);
    }
}
