using DraneTro.Api.Services;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.OnlineOrdering;
using DraneTro.Contracts.Order;
using DraneTro.Core.Services.Modules;
using DraneTro.Core.Services.OnlineOrdering;
using DraneTro.Core.Services.Profile;
using DraneTro.Core.ViewModels.OnlineOrdering;
using DraneTro.Tests.Inventory;

namespace DraneTro.Tests.OnlineOrdering;

/// <summary>
/// Online ordering: the venue's settings, the guest's checkout and status page at the public link, and the staff
/// queue, widget and history, each view model built from Core's container and run against the server stand-in.
/// </summary>
public class OnlineOrderingTests
{
    /// <summary>
    /// The offer item the guest orders and the queue edits. The tests price it at 32.
    /// </summary>
    static readonly Guid Burger = Guid.Parse("00000000-0000-4000-8000-000000000051");

    /// <summary>Switches online ordering on, with pickup and delivery to one postal-code zone, as the settings screen saves it.</summary>
    static async Task<OnlineOrderingSettingsViewModel> OpenOnlineOrderingAsync(BackOffice office)
    {
        var settings = office.Create<OnlineOrderingSettingsViewModel>();
        await settings.LoadAsync();
        settings.Enabled = true;
        settings.DeliveryEnabled = true;
        // BeginAddZone opens an EditingZone. The zone only joins the settings once ApplyZoneEdit
        // runs, before SaveAsync stores it.
        settings.BeginAddZone();
        settings.SetZoneKind(settings.EditingZone!, DeliveryZoneKind.PostalCodes);
        settings.EditingZone!.Name = "Centre";
        settings.EditingZone.PostalCodes = "00-001";
        // Two burgers come to 64, which clears this minimum for delivery.
        settings.EditingZone.MinimumOrder = 40;
        settings.ApplyZoneEdit();
        await settings.SaveAsync();
        return settings;
    }

    /// <summary>
    /// A guest at the venue's link orders burgers, paying cash: to pick up, or delivered to a street at the postal code given;
    /// as soon as possible, or for the first time offered on the clock given.
    /// </summary>
    static async Task<(PublicOnlineCheckoutViewModel Checkout, PlaceOnlineOrderResponse? Placed)> OrderAsync(BackOffice office, int burgers = 2,
        string? postalCode = null, TimeProvider? clock = null)
    {
        var checkout = office.Create<PublicOnlineCheckoutViewModel>();
        await checkout.LoadAsync(Slug(office));
        // With a clock, the guest orders for a set time instead of as soon as possible. The slot
        // taken is the first one the checkout offers for that clock's now.
        if (clock is not null)
        {
            checkout.Clock = clock;
            checkout.AsSoonAsPossible = false;
            checkout.Slot = checkout.Slots(clock.GetUtcNow().UtcDateTime)[0];
        }
        checkout.Name = "Ewa";
        checkout.SetPhone("+48 600 100 200");
        checkout.Email = "ewa@example.com";
        checkout.AcceptedTerms = true;
        // Only a postal code passed in makes the order a delivery to that address. Without one it
        // is a pickup.
        if (postalCode is not null)
        {
            checkout.Fulfillment = OnlineFulfillment.Delivery;
            (checkout.Street, checkout.HouseNumber, checkout.PostalCode) = ("Długa", "5", postalCode);
        }
        // The expected total passed is 32 per burger, matching the quote the checkout works out.
        var placed = await checkout.PlaceAsync(Slug(office), [new OnlineOrderLineRequest(Burger, null, burgers, [])], 32m * burgers,
            OnlineOrderOrigin.Direct, null, "en");
        // Data is null when placing is refused, so tests can assert on that refusal.
        return (checkout, placed?.Data);
    }

    /// <summary>A line of the guest's basket, as the storefront page hands it in.</summary>
    sealed record BasketLine(Guid OfferItemId, int Quantity) : IOnlineBasketLine
    {
        /// <summary>
        /// Basket lines carry no variant and no modifiers.
        /// </summary>
        public Guid? VariantId => null;
        public IEnumerable<Guid> ModifierIds => [];
    }

    /// <summary>
    /// A fixed clock. Only GetUtcNow is overridden, so slots are computed from that one instant.
    /// </summary>
    sealed class At(DateTime utc) : TimeProvider
    {
        public override DateTimeOffset GetUtcNow() => utc;
    }

    /// <summary>
    /// The slug set on the profile at sign-in, which is the venue's public link.
    /// </summary>
    static string Slug(BackOffice office) => office.Get<IProfileService>().OrganizationSlug!;

    [Fact]
    public async Task A_zone_saved_in_the_settings_comes_back_on_the_next_load()
    {
        await using var office = await BackOffice.StartAsync();
        var saved = await OpenOnlineOrderingAsync(office);

        var reopened = office.Create<OnlineOrderingSettingsViewModel>();
        await reopened.LoadAsync();

        Assert.True(saved.SavedOnce);
        Assert.True(reopened.Enabled);
        var zone = Assert.Single(reopened.Zones);
        Assert.Equal(("Centre", "00-001", 40m), (zone.Name, zone.PostalCodes, zone.MinimumOrder));
    }

    [Fact]
    public async Task Payment_credentials_saved_once_need_not_be_typed_again()
    {
        await using var office = await BackOffice.StartAsync();
        var settings = office.Create<OnlineOrderingSettingsViewModel>();
        await settings.LoadAsync();
        // Before any fields are typed, CanSaveP24 is false.
        var empty = settings.CanSaveP24;
        (settings.P24MerchantId, settings.P24PosId, settings.P24Crc, settings.P24ApiKey) = ("12345", "12345", "crc-secret", "api-secret");
        await settings.SaveP24Async();

        var reopened = office.Create<OnlineOrderingSettingsViewModel>();
        await reopened.LoadAsync();

        Assert.False(empty);
        // After reload, only the merchant id comes back, and the CRC and API key fields are blank.
        // CanSaveP24 is nevertheless true, because the stored ones stand.
        Assert.Equal(("12345", "", ""), (reopened.P24MerchantId, reopened.P24Crc, reopened.P24ApiKey));
        Assert.True(reopened.CanSaveP24);
    }

    [Fact]
    public async Task A_guest_places_a_pickup_order_at_the_venue_link()
    {
        await using var office = await BackOffice.StartAsync();
        await OpenOnlineOrderingAsync(office);

        var (checkout, placed) = await OrderAsync(office);
        // With debounce off, the quote is worked out at once. For pickup, the delivery fee is 0
        // and the total is 2 × 32 = 64.
        await checkout.RefreshQuoteAsync(Slug(office), [new BasketLine(Burger, 2)], debounce: false);

        Assert.True(checkout.IsAcceptingOrders);
        Assert.Equal((64m, 0m), (checkout.Quote!.Total, checkout.Quote.DeliveryFee));
        Assert.NotNull(placed);
        Assert.Null(checkout.PlaceError);
        Assert.False(string.IsNullOrEmpty(placed.StatusToken));
    }

    [Fact]
    public async Task A_delivery_address_outside_every_zone_keeps_the_guest_on_the_address_step()
    {
        await using var office = await BackOffice.StartAsync();
        await OpenOnlineOrderingAsync(office);

        // 30-001 is not among the zone's codes, so the address check says OutsideArea and nothing
        // reaches the queue.
        var (checkout, placed) = await OrderAsync(office, postalCode: "30-001");

        Assert.Null(placed);
        Assert.Equal(CheckoutStep.Address, checkout.Step);
        Assert.Equal(DeliveryCheckStatus.OutsideArea, checkout.AddressCheck!.Status);
        Assert.Contains(CheckoutProblem.OutsideDeliveryArea, checkout.Problems(1, 64m));
        var queue = office.Create<OnlineOrdersViewModel>();
        await queue.LoadAsync();
        Assert.Empty(queue.Orders);
    }

    [Fact]
    public async Task A_time_booked_full_sends_the_next_guest_back_to_choose_another()
    {
        await using var office = await BackOffice.StartAsync();
        var settings = await OpenOnlineOrderingAsync(office);
        // With at most two items per slot, the first order's two burgers fill the slot. The second
        // guest's one burger would make three and is refused.
        settings.MaxItemsPerSlot = 2;
        await settings.SaveAsync();
        // Ten o'clock UTC tomorrow, so the first slot offered lies in the future.
        var tomorrow = new At(DateTime.UtcNow.Date.AddDays(1).AddHours(10));

        var (_, first) = await OrderAsync(office, clock: tomorrow);
        var (second, refused) = await OrderAsync(office, burgers: 1, clock: tomorrow);

        Assert.NotNull(first);
        Assert.Null(refused);
        Assert.Equal(ErrorCode.OnlineOrderSlotFull, second.PlaceErrorCode);
        // After the refusal, the guest is sent back to the When step, shown a full-slot notice and
        // left with no slot chosen.
        Assert.Equal((CheckoutStep.When, true, false), (second.Step, second.SlotFullNotice, second.AsSoonAsPossible));
        Assert.Null(second.Slot);
    }

    [Fact]
    public async Task A_new_online_order_is_accepted_from_the_queue()
    {
        await using var office = await BackOffice.StartAsync();
        await OpenOnlineOrderingAsync(office);
        await OrderAsync(office);
        var queue = office.Create<OnlineOrdersViewModel>();
        await queue.LoadAsync();
        var order = Assert.Single(queue.Orders);
        // Before accepting, the order counts under New. After accepting, it counts under
        // Preparing.
        var waiting = queue.CountOf(OnlineQueueTab.New);

        queue.BeginAccept(order);
        var accepted = await queue.ConfirmAcceptAsync();

        Assert.Equal(1, waiting);
        Assert.True(accepted);
        Assert.Equal(OnlineOrderState.Accepted, Assert.Single(queue.Orders).State);
        Assert.Equal(1, queue.CountOf(OnlineQueueTab.Preparing));
    }

    [Fact]
    public async Task Pausing_the_queue_closes_the_guest_checkout()
    {
        await using var office = await BackOffice.StartAsync();
        await OpenOnlineOrderingAsync(office);
        var queue = office.Create<OnlineOrdersViewModel>();
        await queue.LoadAsync();

        await queue.SetPausedAsync(true);
        var (checkout, placed) = await OrderAsync(office);
        await queue.LoadAsync();

        Assert.True(queue.IsPaused);
        Assert.True(checkout.IsSwitchedOff);
        Assert.Null(placed);
        Assert.Contains(CheckoutProblem.Closed, checkout.Problems(1, 64m));
        Assert.Empty(queue.Orders);
    }

    [Fact]
    public async Task An_order_edited_from_the_queue_is_charged_for_what_it_now_holds()
    {
        await using var office = await BackOffice.StartAsync();
        await OpenOnlineOrderingAsync(office);
        await OrderAsync(office);
        var queue = office.Create<OnlineOrdersViewModel>();
        await queue.LoadAsync();
        await queue.BeginEditAsync(queue.Orders[0]);
        // Burgers go from 2 to 1, then a lemonade is added. The expected 44 is 32 for the burger
        // plus 12 for the lemonade.
        queue.ChangeEditQuantity(queue.EditLines[0], -1);
        queue.AddToEdit(queue.MenuItems.Single(i => i.Name == "Lemonade"));

        var saved = await queue.SaveEditAsync();

        Assert.True(saved);
        var order = Assert.Single(queue.Orders);
        Assert.Equal(["Burger x1", "Lemonade x1"], order.Lines.Select(l => $"{l.Name} x{l.Quantity}"));
        Assert.Equal(44m, order.Total);
    }

    [Fact]
    public async Task A_rejected_order_tells_the_guest_it_did_not_go_ahead()
    {
        await using var office = await BackOffice.StartAsync();
        await OpenOnlineOrderingAsync(office);
        var (_, placed) = await OrderAsync(office);
        var queue = office.Create<OnlineOrdersViewModel>();
        await queue.LoadAsync();
        queue.BeginReject(queue.Orders[0]);
        // The surrounding spaces are gone by the time the guest's page shows the note. Only the
        // note is set here, and the reason the page reports is ItemUnavailable.
        queue.RejectNote = " Out of buns ";
        await queue.ConfirmRejectAsync();

        var status = office.Create<PublicOnlineOrderStatusViewModel>();
        await status.LoadAsync(Slug(office), placed!.StatusToken);

        // IsOpen filters out finished states, so a rejected order no longer counts as open.
        Assert.Empty(queue.Orders.Where(o => OnlineOrderingRules.IsOpen(o.State)));
        Assert.True(status.IsFinal);
        Assert.True(status.DidNotGoAhead);
        Assert.Equal((OnlineRejectReason.ItemUnavailable, "Out of buns"), (status.Status!.RejectReason, status.Status.RejectNote));
    }

    [Fact]
    public async Task The_guest_status_page_follows_the_order_the_staff_accepted()
    {
        await using var office = await BackOffice.StartAsync();
        await OpenOnlineOrderingAsync(office);
        var (_, placed) = await OrderAsync(office);
        var queue = office.Create<OnlineOrdersViewModel>();
        await queue.LoadAsync();
        queue.BeginAccept(queue.Orders[0]);
        await queue.ConfirmAcceptAsync();

        var status = office.Create<PublicOnlineOrderStatusViewModel>();
        await status.LoadAsync(Slug(office), placed!.StatusToken);

        Assert.Equal(OnlineOrderState.Accepted, status.Status!.State);
        Assert.Equal((placed.OrderNumber, 64m), (status.Status.OrderNumber, status.Status.Total));
        Assert.False(status.IsFinal);
    }

    [Fact]
    public async Task A_short_link_leads_to_the_order_status_page()
    {
        await using var office = await BackOffice.StartAsync();
        await OpenOnlineOrderingAsync(office);
        var (_, placed) = await OrderAsync(office);
        var link = office.Create<OnlineOrderShortLinkViewModel>();

        // The first eight characters of the status token act as the short code. A code that
        // matches nothing resolves to null.
        var path = await link.ResolveAsync(Slug(office), placed!.StatusToken[..8]);
        var unknown = await office.Create<OnlineOrderShortLinkViewModel>().ResolveAsync(Slug(office), "zzzzzzzz");

        Assert.Contains(placed.StatusToken, path);
        Assert.Null(unknown);
    }

    [Fact]
    public async Task The_widget_counts_the_orders_waiting_for_acceptance()
    {
        await using var office = await BackOffice.StartAsync();
        await OpenOnlineOrderingAsync(office);
        await OrderAsync(office);
        // Two guest orders, neither yet accepted, so the widget's Waiting count is 2.
        await OrderAsync(office, burgers: 3);
        var widget = office.Create<OnlineOrdersWidgetViewModel>();

        await widget.LoadAsync();

        Assert.Equal(2, widget.Waiting);
    }

    [Fact]
    public async Task A_picked_up_order_is_paid_at_the_desk_then_in_the_history_and_completing_it_unpaid_is_refused()
    {
        await using var office = await BackOffice.StartAsync();
        await OpenOnlineOrderingAsync(office);
        await OrderAsync(office);
        var queue = office.Create<OnlineOrdersViewModel>();
        await queue.LoadAsync();
        queue.BeginAccept(queue.Orders[0]);
        await queue.ConfirmAcceptAsync();
        await queue.ActAsync(queue.Orders[0], OnlineOrderAction.MarkReady);
        // Completing an order that has not been paid is refused and returns false. Collecting cash
        // at the desk then lets the second Complete go through.
        var unpaid = await queue.ActAsync(queue.Orders[0], OnlineOrderAction.Complete);
        queue.BeginCollect(queue.Orders[0]);
        var collected = await queue.CollectAsync(PaymentMethod.Cash);
        await queue.ActAsync(queue.Orders[0], OnlineOrderAction.Complete);
        var history = office.Create<OnlineOrderHistoryViewModel>();

        await history.LoadAsync();

        Assert.False(unpaid);
        // After collecting the cash, the test expects CollectAsync to return null.
        Assert.Null(collected);
        var done = Assert.Single(history.Orders);
        Assert.Equal((OnlineOrderState.Completed, "Ewa", PaymentMethod.Cash), (done.State, done.CustomerName, done.PaidWith));
    }

    [Fact]
    public async Task A_delivery_sent_out_with_its_courier_is_on_the_courier_s_run_and_its_map_view_is_kept()
    {
        await using var office = await BackOffice.StartAsync();
        await OpenOnlineOrderingAsync(office);
        await OrderAsync(office, postalCode: "00-001");
        var queue = office.Create<OnlineOrdersViewModel>();
        await queue.LoadAsync();
        queue.BeginAccept(queue.Orders[0]);
        await queue.ConfirmAcceptAsync();
        await queue.ActAsync(queue.Orders[0], OnlineOrderAction.MarkReady);

        await queue.BeginSendOutAsync(queue.Orders[0]);
        var sent = await queue.ConfirmSendOutAsync();
        // The map view chosen for the in-delivery tab is stored. Reloading the modules from
        // settings and opening a new queue shows that the choice survives.
        await queue.SetViewAsync(OnlineQueueTab.InDelivery, OnlineQueueView.Map);
        await office.Get<ModuleService>().ReloadAsync(office.Get<SettingsService>());
        var reopened = office.Create<OnlineOrdersViewModel>();
        await reopened.LoadAsync();

        Assert.True(sent);
        // MyDeliveries holds the run of the courier the order was sent out with.
        var drive = Assert.Single(queue.MyDeliveries);
        Assert.Equal((OnlineOrderState.OutForDelivery, "Anna Nowak"), (drive.State, drive.CourierName));
        Assert.Equal(OnlineQueueView.Map, reopened.ViewOf(OnlineQueueTab.InDelivery));
        // The stand-in has no geocoder, so the drive has no pin: it waits below the map with a link that searches its address.
        Assert.Contains("D%C5%82uga", Assert.Single(queue.UnplacedDeliveries).DirectionsLink);
    }
}
