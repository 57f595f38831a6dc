/*
 * Drives the order entry page of a running app through its own controls and checks what the order
 * view model and the server end up holding. Each test starts the app with a remembered
 * organization, signs the owner in, and then writes settings, a delivery zone, a client and (in
 * the first test) a table through the app's services before the page opens. Only then does it go
 * to the new-order section. Controls are found among the elements a person sees inside a named
 * part of the page, matched by bound command, binding context, keyboard or placeholder, and their
 * commands are run on the UI thread.
 */
using System.Windows.Input;
using DraneTro.Api.Services;
using DraneTro.Contracts.Catalog;
using DraneTro.Contracts.CRM;
using DraneTro.Contracts.Identity;
using DraneTro.Contracts.OnlineOrdering;
using DraneTro.Contracts.Order;
using DraneTro.Contracts.TMS;
using DraneTro.Core.Services.Modules;
using DraneTro.Core.ViewModels.OrderEntry;
using DraneTro.Mobile.Controls.TintedImage;
using DraneTro.Mobile.ViewModels.Shell.OrderEntry;
using Microsoft.Maui.Controls;
using ShellSection = DraneTro.Mobile.ViewModels.Main.ShellSection;
using OrderEntryPage = DraneTro.Mobile.Views.Shell.OrderEntry.OrderEntryView;

namespace DraneTro.Tests.App;

/// <summary>
/// The order's type, table, guests, client, delivery address and discount, set on the order entry page;
/// the catalog's list/cards switch and cards' tags, and the delivery tile's not-ready mark.
/// </summary>
[Collection(nameof(AppRun))]
public class OrderSelectorsTests
{
    /// <summary>
    /// Through the page's controls: a delivery order whose client is found by phone and given a new address gets the
    /// address's zone and its fee line; a coupon typed in the discount sheet lowers the total; the order, made a table
    /// order for two guests, reaches the server with its table and guests.
    /// </summary>
    [Fact]
    public async Task The_order_fields_make_a_delivery_with_a_new_address_a_coupon_and_a_table_for_two()
    {
        await using var app = await AppRun.StartWithOrganizationAsync();
        // Declared after app, so it is disposed before the app run ends.
        await using var end = OrderingTests.Ending(app);
        await app.SignInAsync();
        // The zero-priced "Delivery" modifier becomes the zone's fee modifier; in the check it
        // shows as the "Delivery" line at the zone's fee of 8.
        var fee = (await app.Resolve<ModifierService>().CreateAsync(new CreateModifierRequest("Delivery", 0m, ModifierType.Addition, false, ExcludeFromKitchen: true))).Data!;
        // Turns on order types, tables and delivery ordering with one zone, "Centre", which covers
        // postal code 00-001 and has a fee of 8.
        await app.Resolve<SettingsService>().UpsertOrganizationSettingsAsync([
            new UpsertSettingRequest("order.type.enabled", "true"), new UpsertSettingRequest("order.table.enabled", "true"),
            new UpsertSettingRequest("online.ordering", OnlineOrderingSettingsJson.Serialize(OnlineOrderingSettingsDto.Default() with
            {
                Enabled = true, DeliveryEnabled = true, DeliveryFeeModifierId = fee.Id,
                Zones = [new DeliveryZoneDto("Centre", ["00-001"], [], 8m, 0m, null, 30)],
            }))]);
        // Reloads the modules from the settings just written, before the page opens, so that the
        // page offers the order types, tables and delivery those settings enable.
        await app.Resolve<ModuleService>().ReloadAsync(app.Resolve<SettingsService>());
        var hall = (await app.Resolve<TmsService>().CreateFloorPlanAsync(new CreateFloorPlanRequest("Hall"))).Data!;
        await app.Resolve<TmsService>().AddTableAsync(hall.Id, new CreateTableRequest("T1"));
        // The client has a phone but no address, so the picker first shows "No addresses yet" and
        // the address is added on the page.
        await app.Resolve<CrmClientService>().CreateAsync(new CreateClientRequest("Ola", "Nowak", Phones: [new ClientPhoneRequest("700200300", IsPrimary: true)]));

        var order = (await app.GoToAsync<OrderEntryHostViewModel>(ShellSection.NewOrder)).Order;
        var page = (await app.CurrentPageAsync())!;
        // The page view is built inside the shell's section after navigation, so it is waited for,
        // not read at once.
        var view = await app.WaitForAsync(() => page.GetVisualTreeDescendants().OfType<OrderEntryPage>().SingleOrDefault(), "the order page");
        // The check panel is shown first so that the CheckHost buttons tapped below are visible
        // and can be found.
        await app.RunAsync(order.ShowCheckCommand);
        await app.WaitUntilAsync(() => order.Sections.Any(s => s.Name == "Mains"), "the menu");
        await app.RunAsync(order.Sections.Single(s => s.Name == "Mains").SelectCommand);
        await app.RunAsync((await app.WaitForAsync(() => order.Items.SingleOrDefault(r => r.Item.Name == "Pierogi"), "Pierogi")).AddCommand);

        // A control of a part of the page (its check panel or a dialog's host), shown there and bound to what it runs.
        Task<T> Control<T>(string host, Func<T, bool> match) where T : View => app.ShownAsync(view.FindByName<ContentView>(host), match, $"a control in {host}");
        // Matches the visible button bound to exactly this command, so the tap fails with a
        // timeout if the page does not show that button.
        async Task Tap(string host, ICommand command) => await app.RunAsync((await Control<Button>(host, b => b.Command == command)).Command!);
        // Option rows are told apart by their binding context; requiring a command skips elements
        // that share that context but cannot be tapped.
        async Task TapOption(string host, Func<object?, bool> option) => await app.RunAsync((await Control<Button>(host, b => option(b.BindingContext) && b.Command is not null)).Command!);

        await Tap("CheckHost", order.OpenOrderTypePickerCommand);
        await TapOption("OrderTypePickerHost", o => o is OrderTypeOption { Type: OrderType.Delivery });
        await Tap("CheckHost", order.OpenClientPickerCommand);
        // The phone search is the only entry in the sheet with a telephone keyboard.
        var phone = await Control<Entry>("ClientPickerHost", e => e.Keyboard == Keyboard.Telephone);
        await app.OnUi(() => phone.Text = "700200300");
        await TapOption("ClientPickerHost", o => o is ClientResultRow);
        await Control<Label>("ClientPickerHost", l => l.Text == "No addresses yet");
        await Tap("ClientPickerHost", order.BeginAddClientAddressCommand);
        var fields = await app.OnUi(() => AppRun.ShownIn<Entry>(view.FindByName<ContentView>("ClientPickerHost")).ToList());
        // The entries are filled by position: street, house number, postal code and city. The
        // entry at index 2 is left as it is. Postal code 00-001 falls inside the "Centre" zone.
        await app.OnUi(() => (fields[0].Text, fields[1].Text, fields[3].Text, fields[4].Text) = ("Długa", "5", "00-001", "Warszawa"));
        await Tap("ClientPickerHost", order.SaveClientAddressCommand);
        // The new address's zone is looked up after it is saved, so the test waits for the zone
        // fee before confirming the client.
        await app.WaitUntilAsync(() => order.ClientPicker.ZoneFee is not null, "the new address's zone");
        await Tap("ClientPickerHost", order.ConfirmClientCommand);

        Assert.Equal(("Centre", 8m), (order.SelectedClient?.ZoneCheck?.ZoneName, order.SelectedClient?.ZoneCheck?.Fee));
        // The check now holds Pierogi at 28 and the zone's fee line at 8, which gives the total of
        // 36 checked below.
        Assert.Equal([("Pierogi", 28m), ("Delivery", 8m)], order.Lines.Select(l => (l.Name, l.UnitPrice)));
        Assert.StartsWith("Długa 5", order.DeliveryClientAddress);
        await Control<Label>("CheckHost", l => l.Text == "Ola Nowak");

        await Tap("CheckHost", order.OpenDiscountCommand);
        var coupon = await Control<Entry>("DiscountPickerHost", e => e.Placeholder == "Coupon code");
        await app.OnUi(() => coupon.Text = "WELCOME10");
        await Tap("DiscountPickerHost", order.ApplyCouponCommand);
        // Traced: 10 % of Pierogi's 28 is 2.80, and 36 − 2.80 = 33.20, because the 8 fee is not
        // discounted.
        await app.WaitUntilAsync(() => order.HasDiscount, "the coupon's discount");
        // WELCOME10 takes 10 % of the dish; the delivery fee stays whole.
        Assert.Equal((36m, 33.20m), (order.Total, order.DiscountedTotal));
        await Tap("DiscountPickerHost", order.CloseDiscountCommand);

        await Tap("CheckHost", order.OpenOrderTypePickerCommand);
        // Switching to dine-in after the delivery setup must still let the order reach the server
        // as a table order.
        await TapOption("OrderTypePickerHost", o => o is OrderTypeOption { Type: OrderType.DineIn });
        await Tap("CheckHost", order.OpenTablePickerCommand);
        await TapOption("TablePickerHost", o => o is TableOption { Name: "T1" });
        // One step up gives the guest count of 2 that the server must hold.
        await Tap("CheckHost", order.StepCheckGuestsUpCommand);
        await app.RunAsync(order.ApplyOrderCommand);

        Assert.Null(order.SubmitError);
        var sent = Assert.Single((await app.Resolve<OrderService>().GetTodaysAsync()).Data!);
        Assert.Equal((order.TableRooms.SelectMany(r => r.Tables).Single(t => t.Name == "T1").Id, 2), (sent.TableId, sent.GuestCount));
    }

    /// <summary>
    /// On a wide screen: Burger's card reads its modifiers tag, and the list switch shows the menu as a list;
    /// a dine-in order's client, the order made a delivery, has no address: the delivery tile shows its not-ready mark,
    /// which goes once an address is added in the client sheet's fields, found by their placeholders.
    /// </summary>
    [Fact]
    public async Task On_a_wide_screen_the_list_switch_lists_the_menu_and_a_delivery_is_marked_not_ready_until_it_has_an_address()
    {
        await using var app = await AppRun.StartWithOrganizationAsync();
        await using var end = OrderingTests.Ending(app);
        await app.SignInAsync();
        await app.Resolve<SettingsService>().UpsertOrganizationSettingsAsync([
            new UpsertSettingRequest("order.type.enabled", "true"),
            new UpsertSettingRequest("online.ordering", OnlineOrderingSettingsJson.Serialize(OnlineOrderingSettingsDto.Default() with
            {
                Enabled = true, DeliveryEnabled = true, Zones = [new DeliveryZoneDto("Centre", ["00-001"], [], 8m, 0m, null, 30)],
            }))]);
        await app.Resolve<ModuleService>().ReloadAsync(app.Resolve<SettingsService>());
        await app.Resolve<CrmClientService>().CreateAsync(new CreateClientRequest("Ola", "Nowak", Phones: [new ClientPhoneRequest("700200300", IsPrimary: true)]));

        var order = (await app.GoToAsync<OrderEntryHostViewModel>(ShellSection.NewOrder)).Order;
        var page = (await app.CurrentPageAsync())!;
        var view = await app.WaitForAsync(() => page.GetVisualTreeDescendants().OfType<OrderEntryPage>().SingleOrDefault(), "the order page");
        // Arranging the view at 1280×800 gives it the wide-screen layout that this test checks.
        await app.OnUi(() => ((IView)view).Arrange(new Rect(0, 0, 1280, 800)));
        Element Part(string name) => view.FindByName<Element>(name);
        // Only buttons that are shown and enabled count, so a disabled control makes the wait time
        // out instead of running its command.
        async Task Tap(Element part, Func<Button, bool> which) => await app.TapAsync(await app.ShownAsync<Button>(part, b => which(b) && b.IsEnabled, "a button"));

        await app.WaitUntilAsync(() => order.Sections.Any(s => s.Name == "Mains"), "the menu");
        await app.RunAsync(order.Sections.Single(s => s.Name == "Mains").SelectCommand);
        var burger = await app.WaitForAsync(() => order.Items.SingleOrDefault(r => r.Item.Name == "Burger"), "Burger");
        var grid = (CollectionView)Part("ItemGrid");
        await app.WaitUntilAsync(() => AppRun.IsShown(grid), "the cards");
        // A card is built from the grid's item template and bound to Burger by hand, so its labels
        // can be read whichever cells the grid has made.
        var card = await app.OnUi(() => (View)grid.ItemTemplate.CreateContent());
        await app.OnUi(() => card.BindingContext = burger);
        Assert.Contains(burger.ModChip, await app.OnUi(() => AppRun.ShownIn<Label>(card).Select(l => l.Text).ToList()));
        await Tap(view, b => b.Command == order.ShowListModeCommand);
        // The switch must both show the list and hide the card grid.
        await app.WaitUntilAsync(() => AppRun.IsShown(Part("ItemList")) && !AppRun.IsShown(grid), "the list");

        await Tap(Part("CheckHost"), b => b.Command == order.OpenMoreCommand);
        // In this layout the client picker is opened from the More menu, not straight from the
        // check panel.
        await Tap(Part("MoreMenu"), b => b.Command == order.OpenClientPickerCommand);
        var phone = await app.ShownAsync<Entry>(Part("ClientPickerHost"), e => e.Keyboard == Keyboard.Telephone, "the phone search");
        await app.OnUi(() => phone.Text = "700200300");
        await Tap(Part("ClientPickerHost"), b => b.BindingContext is ClientResultRow && b.Command is not null);
        // The client is confirmed while it still has no address.
        await Tap(Part("ClientPickerHost"), b => b.Command == order.ConfirmClientCommand);
        await Tap(Part("CheckHost"), b => b.Command == order.OpenOrderTypePickerCommand);
        // The delivery option is looked for anywhere in the view, not only inside one host.
        await Tap(view, b => b.BindingContext is OrderTypeOption { Type: OrderType.Delivery } && b.Command is not null);
        // The mark sits inside the check panel's content, so it is looked up there by name.
        var mark = ((ContentView)Part("CheckHost")).Content.FindByName<TintedImage>("ClientNotReadyMark");
        await app.WaitUntilAsync(() => AppRun.IsShown(mark), "the not-ready mark");

        await Tap(Part("CheckHost"), b => b.Command == order.OpenClientPickerCommand);
        await Tap(Part("ClientPickerHost"), b => b.Command == order.BeginAddClientAddressCommand);
        foreach (var (field, text) in new[] { ("Street", "Długa"), ("House number", "5"), ("Postal code", "00-001"), ("City", "Warszawa") })
        {
            // Each address entry is found by its placeholder, so the order of the entries does not
            // matter.
            var entry = await app.ShownAsync<Entry>(Part("ClientPickerHost"), e => e.Placeholder == field, field);
            await app.OnUi(() => entry.Text = text);
        }
        await Tap(Part("ClientPickerHost"), b => b.Command == order.SaveClientAddressCommand);
        await Tap(Part("ClientPickerHost"), b => b.Command == order.ConfirmClientCommand);
        // Saving and confirming the address must hide the not-ready mark while the order stays a
        // delivery.
        await app.WaitUntilAsync(() => !AppRun.IsShown(mark), "the mark gone");
    }
}
