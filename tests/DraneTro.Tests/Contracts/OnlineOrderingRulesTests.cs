/*
 * Pins the online-ordering rules in the contracts: which settings may be saved, which delivery
 * zone claims a place, and the fee and lead time that zone brings. It also covers the offered
 * slots, busy time, the counts behind the order lanes and phone matching. Rules that depend on
 * time get the fixed Now instead of the clock, and positions are made with North from the demo
 * venue, so each expected value can be worked out by hand. DemoOnlineOrdering.Settings supplies a
 * complete settings record, which the tests vary one field at a time with `with` expressions.
 */
using DraneTro.Contracts.Common;
using DraneTro.Contracts.OnlineOrdering;
using DraneTro.Contracts.Order;

namespace DraneTro.Tests.Contracts;

public class OnlineOrderingRulesTests
{
    /// <summary>
    /// A fixed clock at 12:07 UTC; being seven minutes past a quarter makes the rounding in
    /// EarliestSlot visible.
    /// </summary>
    private static readonly DateTime Now = new(2026, 12, 13, 12, 7, 0, DateTimeKind.Utc);

    // A point the given metres north of the venue (a degree of latitude is about 111.2 km).
    private static GeoPoint North(GeoPoint venue, double meters) => new(venue.Lat + meters / 111_195.0, venue.Lng);

    [Fact]
    public void DemoSettingsSaveAndUnsafeLinksOrBrokenZonesAreRefused()
    {
        var settings = DemoOnlineOrdering.Settings("PL", DemoLanguage.En, Guid.NewGuid());

        Assert.Null(DemoOnlineOrdering.SaveProblem(settings));
        Assert.Equal("unsafe link", DemoOnlineOrdering.SaveProblem(settings with { TermsUrl = "javascript:alert(1)" }));
        Assert.NotNull(DemoOnlineOrdering.SaveProblem(settings with { LastOrderMinutesBeforeClosing = -5 }));
        Assert.NotNull(DemoOnlineOrdering.SaveProblem(settings with { VenueLocation = null }));
        // The first and last corners coincide, so the polygon has only two distinct points and
        // encloses no area; SaveProblem must report a problem for it.
        var triangle = new DeliveryZoneDto("Line", [], [], 5, 0, null, 30, DeliveryZoneKind.Polygon, null,
            [new GeoPoint(52, 21), new GeoPoint(52.1, 21), new GeoPoint(52, 21)]);
        Assert.NotNull(DemoOnlineOrdering.SaveProblem(settings with { Zones = [triangle] }));
    }

    [Fact]
    public void ZoneLookupTakesTheSmallestZoneThatHoldsThePlace()
    {
        var settings = DemoOnlineOrdering.Settings("PL", DemoLanguage.En, Guid.NewGuid());
        var venue = settings.VenueLocation!;

        // 1 km north must land in the centre zone and 4.5 km in the outer one, so the centre zone
        // ends between the two; at 8 km no demo zone holds the place and the lookup gives null.
        Assert.Equal(DemoOnlineOrdering.CentreRadiusMeters, DemoOnlineOrdering.ZoneFor(settings, North(venue, 1000))!.RadiusMeters);
        Assert.Equal(DemoOnlineOrdering.OuterRadiusMeters, DemoOnlineOrdering.ZoneFor(settings, North(venue, 4500))!.RadiusMeters);
        Assert.Null(DemoOnlineOrdering.ZoneFor(settings, North(venue, 8000)));

        // Postal codes match whatever their punctuation; a zone with codes ignores its cities.
        var byCode = new DeliveryZoneDto("Codes", ["00-950"], ["Warszawa"], 8, 0, null, 30);
        var byCity = new DeliveryZoneDto("City", [], ["Piaseczno"], 12, 0, null, 40);
        var far = new GeoPoint(0, 0);
        // "00 950" finds the zone that stores "00-950": the separator takes no part in the match.
        Assert.Same(byCode, OnlineOrderingRules.FindZone([byCity, byCode], "00 950", null, far, venue));
        // The code misses and Warszawa is one of byCode's cities, yet the result is null: once a
        // zone lists codes, its city list is not consulted.
        Assert.Null(OnlineOrderingRules.FindZone([byCode], "01-001", "Warszawa", far, venue));
        // With no postal code the city decides, and neither case nor surrounding spaces matter.
        Assert.Same(byCity, OnlineOrderingRules.FindZone([byCode, byCity], null, " piaseczno ", far, venue));
        Assert.True(OnlineOrderingRules.HasPostalCodes(byCode));

        // A drawn zone is smaller than any postal-code zone, so it wins where both claim the place.
        var drawn = new DeliveryZoneDto("Near", [], [], 3, 0, null, 20, DeliveryZoneKind.Radius, 2000);
        // Both zones claim the place: byCode through its postal code, and drawn because 500 m is
        // within its 2000 m radius.
        Assert.Same(drawn, OnlineOrderingRules.FindZone([byCode, drawn], "00-950", null, North(venue, 500), venue));
    }

    [Fact]
    public void DeliveryFeeComesFromTheCheckedZoneAndIsWaivedFromItsThreshold()
    {
        // A check that found the Centre zone, with a fee of 10 and free delivery from 100; ZoneOf
        // rebuilds a zone from it so the fee rules can run on it.
        var check = new DeliveryCheckDto(DeliveryCheckStatus.InZone, "Centre", 10m, 40m, 100m, 35, "00-950", "Warszawa");
        var zone = OnlineOrderingRules.ZoneOf(check)!;

        // The threshold is inclusive: 99.99 still pays the 10 and exactly 100 pays nothing, while
        // with no threshold the fee stays at any total.
        Assert.Equal(10m, OnlineOrderingRules.DeliveryFee(zone, 99.99m));
        Assert.Equal(0m, OnlineOrderingRules.DeliveryFee(zone, 100m));
        Assert.Equal(10m, OnlineOrderingRules.DeliveryFee(zone with { FreeDeliveryFrom = null }, 1000m));
        Assert.Null(OnlineOrderingRules.ZoneOf(check with { Status = DeliveryCheckStatus.OutsideArea }));

        var settings = DemoOnlineOrdering.Settings("PL", DemoLanguage.En, Guid.NewGuid());
        // Whether any fee is charged depends on the settings naming a delivery-fee modifier; the
        // demo settings name one, and clearing it turns the charge off.
        Assert.True(OnlineOrderingRules.ChargesDeliveryFee(settings));
        Assert.False(OnlineOrderingRules.ChargesDeliveryFee(settings with { DeliveryFeeModifierId = null }));
    }

    [Fact]
    public void EarliestSlotIsTheLeadTimeRoundedUpToTheQuarterAndStartsTheOfferedSlots()
    {
        // 12:07 plus 20 minutes is 12:27, rounded up to the next quarter, 12:30.
        Assert.Equal(Now.Date.AddHours(12).AddMinutes(30), OnlineOrderingRules.EarliestSlot(20, Now));
        var onGrid = Now.Date.AddHours(12).AddMinutes(15);
        // A time already on a quarter, with no lead time, stays where it is instead of moving to
        // the next quarter.
        Assert.Equal(onGrid, OnlineOrderingRules.EarliestSlot(0, onGrid));

        // No schedule means open around the clock: the slots start at the earliest one, 15 minutes apart.
        var settings = OnlineOrderingSettingsDto.Default() with { Enabled = true };
        var slots = OnlineOrderingWindow.TodaySlots(settings, [], "UTC", 20, Now);
        Assert.Equal(OnlineOrderingRules.EarliestSlot(20, Now), slots[0]);
        Assert.Equal(TimeSpan.FromMinutes(15), slots[1] - slots[0]);
        // The last slot still falls before midnight, so only today's slots are offered.
        Assert.True(slots[^1] < Now.Date.AddDays(1));
    }

    [Fact]
    public void BusyMinutesLastUntilTheirEndAndAddToTheLeadTime()
    {
        // A busy setting adds its minutes only while its end lies ahead: one minute before that
        // end it counts 15, one minute after it counts 0.
        Assert.Equal(15, OnlineOrderingRules.BusyMinutes(new OnlineBusyDto(15, Now.AddMinutes(1)), Now));
        Assert.Equal(0, OnlineOrderingRules.BusyMinutes(new OnlineBusyDto(15, Now.AddMinutes(-1)), Now));
        Assert.Equal(30, OnlineOrderingRules.BusyMinutes(new OnlineBusyDto(30, null), Now));
        Assert.Equal(0, OnlineOrderingRules.BusyMinutes(null, Now));

        var zone = new DeliveryZoneDto("Z", [], [], 5, 0, null, 25);
        // Pickup adds the 15 busy minutes to the 20-minute base, giving 35; delivery also adds the
        // zone's 25 minutes, so 20 + 25 + 15 = 60.
        Assert.Equal(35, OnlineOrderingRules.LeadMinutes(20, OnlineFulfillment.Pickup, zone, 15));
        Assert.Equal(60, OnlineOrderingRules.LeadMinutes(20, OnlineFulfillment.Delivery, zone, 15));

        // Only an offered length may be stored.
        Assert.True(OnlineOrderingSettingsJson.IsStorableBusy("{\"minutes\":15,\"until\":null}"));
        Assert.False(OnlineOrderingSettingsJson.IsStorableBusy("{\"minutes\":7,\"until\":null}"));
    }

    [Fact]
    public void CountsKeepProblemsOutOfTheActiveLanesAndCouriersSeeDeliveriesOnly()
    {
        var rejectedLine = new OnlineOrderLineDto(Guid.NewGuid(), Guid.NewGuid(), null, "Soup", null, 1, 9m, 9m,
            OrderItemStatus.Rejected, [], null, false);
        // Orders in seven states and both fulfilments, including an Accepted pickup whose only
        // line was rejected; the expected counts are given field by field in the order
        // OnlineOrderCountsDto declares them.
        OnlineOrderDto[] orders =
        [
            Order(OnlineOrderState.AwaitingAcceptance, OnlineFulfillment.Pickup, Now.AddMinutes(-3)),
            Order(OnlineOrderState.Accepted, OnlineFulfillment.Delivery, Now.AddMinutes(-10)),
            Order(OnlineOrderState.Ready, OnlineFulfillment.Pickup, Now.AddMinutes(-30)),
            Order(OnlineOrderState.OutForDelivery, OnlineFulfillment.Delivery, Now.AddMinutes(-40)),
            Order(OnlineOrderState.Accepted, OnlineFulfillment.Pickup, Now.AddMinutes(-1), [rejectedLine]),
            Order(OnlineOrderState.NotCollected, OnlineFulfillment.Pickup, Now.AddMinutes(-90)),
            Order(OnlineOrderState.Completed, OnlineFulfillment.Delivery, Now.AddMinutes(-120)),
        ];

        var all = OnlineOrderingRules.Count(orders, courierOnly: false);
        Assert.Equal(new OnlineOrderCountsDto(1, 1, 1, 2, Now.AddMinutes(-3), 1, 1), all);

        var courier = OnlineOrderingRules.Count(orders, courierOnly: true);
        Assert.Equal(new OnlineOrderCountsDto(0, 1, 0, 0, Now.AddMinutes(-10), 1, 0), courier);

        Assert.True(OnlineOrderingRules.IsOpen(OnlineOrderState.OutForDelivery));
        Assert.False(OnlineOrderingRules.IsOpen(OnlineOrderState.NotCollected));
    }

    [Fact]
    public void PhoneNumbersMatchWhateverTheirFormatting()
    {
        // A +48 prefix on one side and none on the other still match, as do dashes, spaces and
        // brackets.
        Assert.True(PhoneNormalizer.Matches("+48 600-100-200", "(600) 100 200"));
        Assert.Equal("600100200", PhoneNormalizer.Normalize("0048 600 100 200"));
        Assert.False(PhoneNormalizer.Matches(null, null));
        // Input with no digits normalises to null.
        Assert.Null(PhoneNormalizer.Normalize(" - "));
    }

    /// <summary>
    /// Builds an order with the given state, fulfilment and creation time; everything else is a
    /// fixed cash order of 20 PLN, and the lines default to none.
    /// </summary>
    private static OnlineOrderDto Order(OnlineOrderState state, OnlineFulfillment fulfillment, DateTime createdAt,
        IReadOnlyList<OnlineOrderLineDto>? lines = null) =>
        new(Guid.NewGuid(), 1, state, OrderStatus.Created, fulfillment, OnlinePaymentChoice.Cash, PaymentStatus.Pending,
            null, "Guest", null, null, null, null, null, createdAt, null, null, null, null, "PLN", 20m, 0m, 0m, 0m, 20m,
            null, null, null, OnlineOrderOrigin.Direct, null, lines ?? [], [], []);
}
