using DraneTro.Contracts.Common;
using DraneTro.Contracts.Identity;

namespace DraneTro.Contracts.OnlineOrdering;

/// <summary>
/// Turns the venue on online ordering, paying the way a demo venue wants: cash and card, because
/// nobody's real money moves anyway, and two zones rather than one - so a demo can drop addresses
/// across the visitor's own area and watch some land at one fee and others at the next, which is
/// the whole point of the feature. Whoever wants different zones changes them in the back office.
///
/// The demo location of the venue's country becomes the centre of town - the pin and the zone
/// circles - because a pin over one fixed town would mean nothing to a visitor abroad.
/// </summary>
public static class DemoOnlineOrdering
{
    /// <summary>Within this of the venue is the near zone.</summary>
    public const int CentreRadiusMeters = 3000;

    /// <summary>
    /// Out far enough to cover what the browser's geocoder, Nominatim, matches for a name in the
    /// demo town at all - so that everything a visitor can be offered is inside the outer zone
    /// (DraneTro.Contracts.OnlineOrderingRulesTest.ADistanceNominatimCanOfferIsOneTheVenueWouldAccept).
    /// </summary>
    public const int OuterRadiusMeters = 6000;

    public const int DefaultPrepMinutes = 20;
    public const int AcceptDeadlineMinutes = 10;

    /// <summary>How long before opening the demo venue takes orders.</summary>
    public const int OrdersFromMinutesBeforeOpening = 30;

    public const int LastOrderMinutesBeforeClosing = 15;

    /// <summary>
    /// The name of the modifier that carries the delivery fee - the same for both zones.
    /// </summary>
    public const string DeliveryFeeModifierName = "Delivery";

    /// <summary>The very centre of town - seeds the map's demo so the pin and every zone agree.</summary>
    public static GeoPoint VenueLocation(string? countryCode)
    {
        // The country code picks the demo coordinates; what an unknown or null code yields is
        // decided by CountryDefaults.
        var c = CountryDefaults.Profile(countryCode);
        return new GeoPoint(c.DemoLat, c.DemoLng);
    }

    /// <summary>The demo's two delivery zones, both drawn round the venue.</summary>
    public static IReadOnlyList<DeliveryZoneDto> Zones(DemoLanguage language)
    {
        string T(string english)
        {
            return DemoText.Localize(english, language);
        }

        // The centre zone sits inside the outer one, and its smaller area makes it win where both
        // contain a place.
        return
        [
            new DeliveryZoneDto(T("City centre"), [], [], 10, 40, 100, 35,
                DeliveryZoneKind.Radius, CentreRadiusMeters, null),
            new DeliveryZoneDto(T("Outer districts"), [], [], 15, 60, 150, 45,
                DeliveryZoneKind.Radius, OuterRadiusMeters, null),
        ];
    }

    /// <summary>
    /// What to switch on. The modifier is passed in, because it only exists once the venue's
    /// Modifier table does, and that is seeded as most reference data is - by whoever owns the
    /// venue, the first time they open the page where one is made.
    /// </summary>
    public static OnlineOrderingSettingsDto Settings(string? countryCode, DemoLanguage language, Guid? deliveryFeeModifierId)
    {
        string T(string english)
        {
            return DemoText.Localize(english, language);
        }

        // One array is shared by both payment lists.
        OnlinePaymentChoice[] both = [OnlinePaymentChoice.Cash, OnlinePaymentChoice.Card];
        return OnlineOrderingSettingsDto.Default() with
        {
            Enabled = true,
            PickupEnabled = true,
            DeliveryEnabled = true,
            PickupPayments = both,
            DeliveryPayments = both,
            Zones = Zones(language),
            DeliveryFeeModifierId = deliveryFeeModifierId,
            DefaultPrepMinutes = DefaultPrepMinutes,
            AcceptDeadlineMinutes = AcceptDeadlineMinutes,
            ScheduleAheadDays = 0,
            RequireTermsAcceptance = false,
            TermsText = T(
                "Orders are made fresh and are ready, or delivered, at the time shown when you order. Pay in cash or by card when you collect the order or to the courier. To cancel an order, call us before the kitchen starts it. This is demo text: replace it with your own terms of sale."),
            OrdersFromMinutesBeforeOpening = OrdersFromMinutesBeforeOpening,
            LastOrderMinutesBeforeClosing = LastOrderMinutesBeforeClosing,
            VenueLocation = VenueLocation(countryCode),
            Sms = new OnlineSmsSettingsDto(),
        };
    }

    /// <summary>
    /// Whether a settings page has asked for something the ordering site cannot do, so that the
    /// save is refused rather than accepted into a page that only admin settings could ever fix.
    /// A modifier must be checked again where it is used, against the venue it belongs to - here
    /// there is no venue's modifier table to look in.
    /// </summary>
    public static string? SaveProblem(OnlineOrderingSettingsDto s)
    {
        // A round trip through the stored JSON form catches settings that could be saved but not
        // read back.
        var json = OnlineOrderingSettingsJson.Serialize(s);
        if (OnlineOrderingSettingsJson.TryParse(json) is null)
        {
            return "unreadable";
        }

        // The limit counts UTF-16 characters, not bytes; null terms pass.
        if (s.TermsText is not null && s.TermsText.Length > 20000)
        {
            return "terms too long";
        }

        if (!OnlineOrderingRules.IsSafeLink(s.TermsUrl) || !OnlineOrderingRules.IsSafeLink(s.PrivacyUrl))
        {
            return "unsafe link";
        }

        // Checks run in this order and only the first problem is returned, so a page shows one
        // reason at a time.
        if (OnlineOrderingRules.WindowSettingsProblem(s) is { } window)
        {
            return window;
        }

        if (OnlineOrderingRules.ZoneGeometryProblem(s) is { } geometry)
        {
            return geometry;
        }

        // Null means the settings may be saved; any string names the first problem found.
        return OnlineGuestSmsRules.IsValidSenderName(s.Sms?.SenderName) ? null : "sender name";
    }

    /// <summary>The zone that place falls in, or none</summary>
    public static DeliveryZoneDto? ZoneFor(OnlineOrderingSettingsDto settings, GeoPoint point)
    {
        // The two nulls are passed as arguments whose meaning lies with FindZone; the venue
        // location centres the radius zones.
        return OnlineOrderingRules.FindZone(settings.Zones, null, null, point, settings.VenueLocation);
    }
}
