using DraneTro.Contracts.Identity;

namespace DraneTro.Contracts.OnlineOrdering;

/// <summary>
/// Public view of an organization's online ordering setup, as served to the storefront:
/// channel-aware payment lists, delivery zones, working hours and the current
/// ordering-window state.
/// </summary>
public record PublicOnlineOrderingConfigDto(
    Guid OrganizationId,
    string Name,
    string? LogoUrl,
    string Currency,
    string CountryCode,
    bool IsAcceptingOrders,
    OnlineClosedReason? ClosedReason,
    IReadOnlyList<WorkingHoursEntryDto> WorkingHours,
    string TimeZone,
    bool PickupEnabled,
    bool DeliveryEnabled,
    IReadOnlyList<OnlinePaymentChoice> PickupPayments,
    IReadOnlyList<OnlinePaymentChoice> DeliveryPayments,
    IReadOnlyList<DeliveryZoneDto> Zones,
    decimal PickupMinimumOrder,
    int DefaultPrepMinutes,
    int ScheduleAheadDays,
    IReadOnlyList<string> AllowedEmbedDomains,
    string? TermsUrl,
    string? PrivacyUrl,
    // Consent. When `RequireTermsAcceptance` is true the public checkout blocks submit
    // until the shopper ticks a box that links to `TermsUrl`.
    // `TermsText`, when non-null, overrides the default box label with a custom
    // phrasing (per org). Null = default label. `PrivacyUrl` renders as a
    // "Privacy policy" link next to the checkbox once set.
    bool RequireTermsAcceptance = true,
    string? TermsText = null,
    // --- Availability window + busy state -------------------------------------
    // `WindowState` is the resolved phase at fetch time. The window fields carry the
    // values the storefront needs to tick its own countdowns between fetches.
    // `IsAcceptingOrders` remains the authoritative order gate. `BusyUntil` and
    // `BusyMinutes` describe the current busy period.
    OnlineOrderWindowState WindowState = OnlineOrderWindowState.Open,
    DateTime? OpensAt = null,
    DateTime? OrdersFrom = null,
    DateTime? LastOrderAt = null,
    int? OrdersFromMinutesBeforeOpening = 0,
    int LastOrderMinutesBeforeClosing = 0,
    int BusyMinutes = 0,
    DateTime? BusyUntil = null,
    // --- Operational options (per-store toggles) ------------------------------
    bool SmsUpdates = false,
    bool CouponsOffered = false,
    bool LoyaltyOffered = false,
    bool DeliveryFeeCharged = true,
    string? VenueCity = null);
