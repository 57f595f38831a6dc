using System.Text;
using DraneTro.Api.Services;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Order;
using DraneTro.Contracts.Public;
using DraneTro.Contracts.TMS;
using DraneTro.Core.Services.OnlineOrdering;
using DraneTro.Core.ViewModels;
using DraneTro.Core.ViewModels.QrMenu;
using DraneTro.Tests.Inventory;

namespace DraneTro.Tests.QrMenu;

/// <summary>The QR menu: the table links the venue prints, and the guest's menu, basket and order at a table.</summary>
public class QrMenuTests
{
    static async Task<FloorPlanDto> HallAsync(BackOffice office, params string[] tables)
    {
        var tms = office.Get<TmsService>();
        // Each call adds a new floor plan named "Hall" and returns it after its tables are added.
        var hall = (await tms.CreateFloorPlanAsync(new CreateFloorPlanRequest("Hall"))).Data!;
        foreach (var table in tables) await tms.AddTableAsync(hall.Id, new CreateTableRequest(table));
        return hall;
    }

    [Fact]
    public async Task Each_table_gets_its_own_link_in_natural_order()
    {
        await using var office = await BackOffice.StartAsync();
        // The tables are created as T10 then T2. They are still listed as T2 before T10, although
        // plain string order would put "T10" first.
        await HallAsync(office, "T10", "T2");
        var links = office.Create<TableLinksViewModel>();

        await links.LoadAsync();
        // BuildCsv returns bytes, decoded here as UTF-8. Its header texts are passed in.
        var csv = Encoding.UTF8.GetString(links.BuildCsv("https://menu.example", ["Room", "Table", "Link"]));

        var room = Assert.Single(links.Rooms);
        Assert.Equal(["T2", "T10"], room.Tables.Select(t => t.Name));
        Assert.Contains("Hall", csv);
        // The CSV holds the table's id in the N format, 32 hex digits without hyphens.
        Assert.Contains($"{room.Tables[1].Id:N}", csv);
        // The link contains "/demo", the same value the menu is loaded by.
        Assert.Contains("/demo", links.LinkFor("https://menu.example", room.Tables[1].Id));
    }

    [Fact]
    public async Task A_guest_orders_from_the_menu_at_a_table_and_follows_the_order_the_staff_see()
    {
        await using var office = await BackOffice.StartAsync();
        await HallAsync(office, "T1");
        var menu = office.Create<PublicMenuViewModel>();
        var loaded = (await menu.LoadMenuAsync("demo", "en", online: false)).Data!;
        var table = Assert.Single((await menu.LoadTablesAsync(loaded.OrganizationId)).Data!);
        var burger = loaded.Categories.SelectMany(c => c.Items).Single(i => i.Name == "Burger");

        // The request prices Burger at 0.01 for quantity 2, yet the order's subtotal is 64.00,
        // which is 2 × 32.00. The price sent by the guest is not what is charged.
        var placed = await menu.PlaceQrOrderAsync(new CreateAnonymousOrderRequest(loaded.OrganizationId, OrderType.DineIn, table.Id, table.Name,
            null, [new CreateOrderItemRequest(burger.Id, burger.Name, 0.01m, 2, "", [])]));

        // The guest follows the order with the status token returned when it was placed, not with
        // the order id.
        var status = (await menu.LoadQrOrderStatusAsync("demo", placed.Data!.GuestStatusToken!)).Data!;

        var order = Assert.Single((await office.Get<OrderService>().GetActiveAsync()).Data!);
        Assert.Equal((table.Id, "T1", 64m, OrderSource.QrMenu), (order.TableId, order.TableName, order.SubTotal, order.Source));
        // The guest's view and the staff's view show the same order number, and the order is still
        // Created.
        Assert.Equal((order.OrderNumber, OrderStatus.Created), (status.OrderNumber, status.Status));
    }

    [Fact]
    public async Task A_qr_order_with_alcohol_leaves_the_pending_list_once_its_adult_items_are_removed()
    {
        await using var office = await BackOffice.StartAsync();
        // Sets alcohol category A on a seeded offer item, so an order containing it needs an age
        // check.
        await office.Get<OfferItemService>().SetAlcoholCategoryAsync(Guid.Parse("00000000-0000-4000-8000-000000000053"), AlcoholCategory.A);
        var menu = office.Create<PublicMenuViewModel>();
        var loaded = (await menu.LoadMenuAsync("demo", "en", online: false)).Data!;
        var items = loaded.Categories.SelectMany(c => c.Items).Where(i => i.Name is "Burger" or "Lemonade").ToList();
        var placed = (await menu.PlaceQrOrderAsync(new CreateAnonymousOrderRequest(loaded.OrganizationId, OrderType.DineIn, null, null,
            null, [.. items.Select(i => new CreateOrderItemRequest(i.Id, i.Name, i.Price, 1, "", []))]))).Data!;
        var pending = office.Create<OrdersPendingViewModel>();
        await pending.LoadAsync();
        // The QR order with both items waits in the pending list.
        var waiting = Assert.Single(pending.Orders);

        await pending.RemoveAdultItemsCommand.ExecuteAsync(waiting.Id);
        var reloaded = office.Create<OrdersPendingViewModel>();
        await reloaded.LoadAsync();

        // CanRemoveAdultItems is checked on the order as it was loaded before the removal.
        Assert.True(OrdersPendingViewModel.CanRemoveAdultItems(waiting));
        // A freshly loaded screen no longer lists the order.
        Assert.Empty(reloaded.Orders);
        var order = (await office.Get<OrderService>().GetByIdAsync(placed.Id)).Data!;
        // After removal the order is marked AdultItemsRemoved and moves on to Submitted, with only
        // Burger left.
        Assert.Equal((AgeCheckState.AdultItemsRemoved, OrderStatus.Submitted, "Burger"), (order.AgeCheck, order.Status, Assert.Single(order.Items).Name));
    }

    [Fact]
    public async Task A_basket_kept_on_the_guest_s_device_comes_back_without_what_the_menu_no_longer_sells()
    {
        await using var office = await BackOffice.StartAsync();
        var menu = office.Create<PublicMenuViewModel>();
        var loaded = (await menu.LoadMenuAsync("demo", "en", online: false)).Data!;
        var burger = loaded.Categories.SelectMany(c => c.Items).Single(i => i.Name == "Burger");
        // One line is a real menu item and the other a random id the menu does not sell.
        await menu.SaveBasketAsync("demo", GuestPage.Order, [new StoredLine(burger.Id, null, [], 2), new StoredLine(Guid.NewGuid(), null, [], 1)]);

        // A new view model restores the basket, so the lines come from what SaveBasketAsync
        // stored, not from the first instance.
        var restored = await office.Create<PublicMenuViewModel>().RestoreBasketAsync("demo", GuestPage.Order,
            new PublicMenuDto(loaded.Categories, loaded.UncategorizedItems));

        // The line with the unknown id is dropped and counted. The Burger line keeps its quantity
        // of 2.
        Assert.Equal(1, restored.Dropped);
        var line = Assert.Single(restored.Lines);
        Assert.Equal((burger.Id, 2), (line.Item.Id, line.Quantity));
    }
}
