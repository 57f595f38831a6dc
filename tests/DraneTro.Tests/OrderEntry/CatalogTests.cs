/*
 * Each test starts its own till with Till.StartAsync and disposes it through await using. It
 * changes the venue's data through server-side services resolved from the till's container:
 * modifiers, online ordering settings, clients or offer items. It then drives the order screen or
 * the history view model and asserts what they show. Settings written after sign-in only reach the
 * till once its modules are reloaded.
 */
using DraneTro.Api.Services;
using DraneTro.Contracts.Catalog;
using DraneTro.Contracts.CRM;
using DraneTro.Contracts.Identity;
using DraneTro.Contracts.OnlineOrdering;
using DraneTro.Contracts.Order;
using DraneTro.Core.Services.Modules;
using DraneTro.Core.ViewModels;

namespace DraneTro.Tests.OrderEntry;

/// <summary>What the till reads of the venue's catalog, staff and delivery zones, against the server stand-in.</summary>
public sealed class CatalogTests
{
    [Fact]
    public async Task The_check_modifier_picker_lists_the_modifiers_of_every_group_and_those_without_one()
    {
        await using var till = await Till.StartAsync();
        // The modifier created here is listed alongside the venue's existing Bacon and Extra
        // cheese in the expected names below.
        await till.Get<ModifierService>().CreateAsync(new CreateModifierRequest("Takeaway box", 1m, ModifierType.Addition, false));

        await till.Order.OpenCheckModPickerCommand.ExecuteAsync(null);

        Assert.Null(till.Order.CheckModPickerError);
        // The names are sorted with Order() so the assertion holds in whatever sequence the picker
        // builds its rows.
        Assert.Equal(["Bacon", "Extra cheese", "Takeaway box"], till.Order.CheckModifiers.Select(r => r.Name).Order());
    }

    [Fact]
    public async Task A_delivery_clients_address_gets_its_zone_and_the_zones_fee_line_on_the_check()
    {
        // The order.type.enabled setting is switched on before sign-in reads the venue's settings,
        // since the test later selects Delivery from OrderTypes.
        await using var till = await Till.StartAsync("order.type.enabled");
        // The modifier's own price is 0, so the 8 on the check line can only come from the zone's
        // fee.
        var fee = (await till.Get<ModifierService>().CreateAsync(new CreateModifierRequest("Delivery", 0m, ModifierType.Addition, false, ExcludeFromKitchen: true))).Data!;
        // Online ordering settings are stored as JSON under one key, starting from Default() with
        // only the delivery fields replaced.
        await till.Get<SettingsService>().UpsertOrganizationSettingsAsync([new UpsertSettingRequest("online.ordering", OnlineOrderingSettingsJson.Serialize(
            OnlineOrderingSettingsDto.Default() with
            {
                Enabled = true, DeliveryEnabled = true, DeliveryFeeModifierId = fee.Id,
                Zones = [new DeliveryZoneDto("Centre", ["00-001"], [], 8m, 0m, null, 30)],
            }))]);
        // Sign-in has already loaded the modules, so they are reloaded here to read the settings
        // just written.
        await till.Get<ModuleService>().ReloadAsync(till.Get<SettingsService>());
        // The client's postal code 00-001 is the one listed by the Centre zone, which is how the
        // selected client is matched to it.
        await till.Get<CrmClientService>().CreateAsync(new CreateClientRequest("Ola", "Nowak", Phones: [new ClientPhoneRequest("700 200 300", IsPrimary: true)],
            Addresses: [new ClientAddressRequest("Długa", "5", "Warszawa", PostalCode: "00-001", IsPrimary: true)]));
        till.Order.OrderTypes.Single(o => o.Type == OrderType.Delivery).SelectCommand.Execute(null);

        till.Order.OpenClientPickerCommand.Execute(null);
        // A partial phone number is enough to find the client, and the results arrive in the
        // background, hence the wait on the next line.
        till.Order.ClientSearchText = "700 200";
        await Till.UntilAsync(() => till.Order.ClientResults.Count > 0);
        await till.Order.ClientResults.Single().SelectCommand.ExecuteAsync(null);
        till.Order.ConfirmClientCommand.Execute(null);

        // The null-conditional access turns a missing ZoneCheck into a failed comparison instead
        // of an exception.
        Assert.Equal(("Centre", 8m), (till.Order.SelectedClient?.ZoneCheck?.ZoneName, till.Order.SelectedClient?.ZoneCheck?.Fee));
        // Confirming the client adds exactly one line, the fee modifier, priced at the zone's 8
        // rather than the modifier's 0.
        var line = Assert.Single(till.Order.Lines);
        Assert.Equal(("Delivery", 8m), (line.Name, line.UnitPrice));
    }

    [Fact]
    public async Task The_history_staff_filter_lists_the_signed_in_users_colleagues()
    {
        await using var till = await Till.StartAsync();
        var history = till.Get<OrdersHistoryViewModel>();

        await history.InitializeAsync();

        // The staff filter is compared as full names, in the order the view model lists them.
        Assert.Equal(["Jan Kowalski"], history.StaffUsers.Select(u => $"{u.FirstName} {u.LastName}"));
    }

    /// <summary>
    /// Only the description changes: a till of another test may be shown this catalog from the process-wide cache
    /// before it checks its own stand-in's, and still finds the items it picks.
    /// </summary>
    [Fact]
    public async Task The_menu_shows_an_item_changed_in_the_back_office_when_the_till_opens_it_again()
    {
        await using var till = await Till.StartAsync();
        // Mains is opened before the change, so the reload below has to replace rows the screen
        // already shows.
        till.Order.Sections.Single(s => s.Name == "Mains").SelectCommand.Execute(null);
        await till.Get<OfferItemService>().UpdateAsync(Guid.Parse("00000000-0000-4000-8000-000000000052"), new UpdateOfferItemRequest("Pierogi", "Hand-made",
            28m, 1, 12, Guid.Parse("00000000-0000-4000-8000-000000000031"), "", null, null, CategoryId: Guid.Parse("00000000-0000-4000-8000-000000000041"),
            TaxId: Guid.Parse("00000000-0000-4000-8000-000000000011")));

        // Running InitializeAsync again is how the screen is opened a second time.
        await till.Order.InitializeAsync();
        // The refreshed items can arrive after InitializeAsync returns, so the test polls. ToArray
        // takes a snapshot so a collection being refilled isn't enumerated while it changes.
        await Till.UntilAsync(() => till.Order.Items.ToArray().Any(r => r.Item.Description == "Hand-made"));

        var item = till.Order.Items.ToArray().Single(r => r.Item.Name == "Pierogi").Item;
        // Status and availability are checked too, so the update must not have deactivated the
        // item or made it unavailable.
        Assert.Equal(("Hand-made", 28m, OfferItemStatus.Active, true), (item.Description, item.Price, item.Status, item.IsAvailable));
    }
}
