using DraneTro.Api.Services;
using DraneTro.Contracts.Delivery;
using DraneTro.Contracts.Order;
using DraneTro.Core.ViewModels.Delivery;
using DraneTro.Tests.Inventory;

namespace DraneTro.Tests.QrMenu;

/// <summary>
/// Delivery platforms: the venue's connections, its menu mapped onto the catalog, the platform's orders and the sync log,
/// against the stand-in's Simulator platform (the real platforms can't be reached).
/// </summary>
public class DeliveryPlatformsTests
{
    /// <summary>Connects the Simulator as the connections screen does, and switches it on.</summary>
    static async Task<(DeliveryConnectionsViewModel Screen, DeliveryConnectionDto Connection)> ConnectAsync(BackOffice office)
    {
        var screen = office.Create<DeliveryConnectionsViewModel>();
        await screen.LoadAsync();
        screen.BeginCreate();
        // The name is given with surrounding spaces, and the connection is expected to come back
        // as "Simulator", trimmed.
        screen.FormDisplayName = " Simulator ";
        await screen.SubmitAsync();
        await screen.SetEnabledAsync(screen.Connections[0], true);
        // The first connection is used because the new Simulator is the venue's only one.
        return (screen, screen.Connections[0]);
    }

    static async Task<DeliveryMenuMappingViewModel> MappingAsync(BackOffice office)
    {
        var mapping = office.Create<DeliveryMenuMappingViewModel>();
        await mapping.LoadAsync();
        return mapping;
    }

    [Fact]
    public async Task A_platform_is_connected_switched_on_and_answers_its_test_and_a_blank_name_is_refused()
    {
        await using var office = await BackOffice.StartAsync();
        var blank = office.Create<DeliveryConnectionsViewModel>();
        await blank.LoadAsync();
        blank.BeginCreate();
        // Submitting a form that was never filled in returns false, and no connection is created.
        var refused = await blank.SubmitAsync();

        var (screen, connection) = await ConnectAsync(office);
        await screen.TestAsync(connection);

        Assert.False(refused);
        Assert.Equal(("Simulator", true), (connection.DisplayName, connection.IsEnabled));
        Assert.True(screen.CanEnable(connection));
        Assert.True(screen.CanSimulate(connection));
        Assert.True(screen.TestResults[connection.Id].Success);
        // Only one connection exists after the refused blank submit, and it has a last successful
        // sync time after its test.
        Assert.NotNull(Assert.Single(screen.Connections).LastSuccessfulSyncAt);
    }

    [Fact]
    public async Task The_platform_s_menu_is_matched_to_the_catalog_by_name()
    {
        await using var office = await BackOffice.StartAsync();
        await ConnectAsync(office);
        var mapping = await MappingAsync(office);
        var before = mapping.UnmappedCount;

        var result = await mapping.AutoMapAsync();

        // The Simulator's menu has four external items, and none are mapped before auto-mapping.
        Assert.Equal(4, before);
        Assert.Equal((4, 0), (result!.Mapped, result.StillUnmapped));
        Assert.Equal(0, mapping.UnmappedCount);
        // Items are matched by name, so the external "Burger" maps to the catalog's "Burger".
        Assert.Equal("Burger", mapping.TargetOf(mapping.Mappings.Single(m => m.ExternalName == "Burger"))!.ItemName);
    }

    [Fact]
    public async Task A_platform_order_accepted_goes_to_the_kitchen_as_a_delivery_order()
    {
        await using var office = await BackOffice.StartAsync();
        var (screen, connection) = await ConnectAsync(office);
        // Auto-mapping runs before the order is simulated, so every item in it has a catalog
        // target when it is accepted.
        await (await MappingAsync(office)).AutoMapAsync();
        await screen.SimulateOrderAsync(connection);
        var orders = office.Create<DeliveryOrdersViewModel>();
        await orders.LoadAsync();
        // The simulated order waits in the New lane until it is acted on.
        var waiting = orders.CountOf(DeliveryQueueTab.New);

        var accepted = await orders.ActAsync(orders.Orders[0].Id, DeliveryOrderAction.Accept);

        Assert.Equal(1, waiting);
        Assert.True(accepted);
        Assert.Equal(DeliveryQueueTab.InProgress, DeliveryOrdersViewModel.LaneOf(orders.Orders[0]));
        var kitchen = Assert.Single((await office.Get<OrderService>().GetActiveAsync()).Data!);
        Assert.Equal((OrderType.Delivery, orders.Orders[0].PosOrderNumber, 64m), (kitchen.Type, (int?)kitchen.OrderNumber, kitchen.SubTotal));
        Assert.Equal((OrderSource.Marketplace, DeliveryProvider.Simulator), (kitchen.Source, kitchen.MarketplaceProvider));
    }

    [Fact]
    public async Task An_order_with_an_unmapped_item_fails_in_the_log_and_goes_through_on_retry_once_the_item_is_mapped()
    {
        await using var office = await BackOffice.StartAsync();
        var (screen, connection) = await ConnectAsync(office);
        // No mapping is done, so the simulated order's Burger has no catalog target.
        await screen.SimulateOrderAsync(connection);
        var orders = office.Create<DeliveryOrdersViewModel>();
        await orders.LoadAsync();
        // The accept fails, sets ActionError and writes one failed event to the sync log.
        var refused = await orders.ActAsync(orders.Orders[0].Id, DeliveryOrderAction.Accept);
        var log = office.Create<DeliveryLogViewModel>();
        await log.LoadAsync();
        var failed = Assert.Single(log.Events);
        var mapping = await MappingAsync(office);
        // Burger is mapped by hand through the edit form, picking the catalog Burger among the
        // choices.
        mapping.BeginEdit(mapping.Mappings.Single(m => m.ExternalName == "Burger"));
        mapping.SelectedChoice = mapping.ChoiceMatches.Single(c => c.ItemName == "Burger");
        await mapping.SaveMappingAsync();

        // The retry processes the failed event again, now that the mapping exists.
        await log.RetryAsync(failed.Id);

        Assert.False(refused);
        Assert.NotNull(orders.ActionError);
        Assert.True(DeliveryLogViewModel.CanRetry(failed));
        Assert.Equal(DeliveryProcessingStatus.Processed, Assert.Single(log.Events).Status);
        // The orders screen is not reloaded, and the same order id now accepts.
        Assert.True(await orders.ActAsync(orders.Orders[0].Id, DeliveryOrderAction.Accept));
    }
}
