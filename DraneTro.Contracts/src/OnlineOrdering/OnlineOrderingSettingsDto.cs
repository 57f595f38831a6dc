/*
 * Holds a venue's online-ordering configuration as an immutable positional record and supplies a
 * factory for its starting values. It also declares a small record that pairs a minute count with
 * an optional end time.
 */
using System;
using System.Collections.Generic;

namespace DraneTro.Contracts.OnlineOrdering;

/// <summary>
/// Record equality compares every value, but the IReadOnlyList members compare by reference, not by
/// content. Trailing parameters have defaults, so callers may omit them.
/// </summary>
public record OnlineOrderingSettingsDto(
    bool Enabled,
    bool PickupEnabled,
    bool DeliveryEnabled,
    IReadOnlyList<OnlinePaymentChoice> PickupPayments,
    IReadOnlyList<OnlinePaymentChoice> DeliveryPayments,
    IReadOnlyList<DeliveryZoneDto> Zones,
    Guid? DeliveryFeeModifierId,
    decimal PickupMinimumOrder,
    int DefaultPrepMinutes,
    int AcceptDeadlineMinutes,
    int ScheduleAheadDays,
    IReadOnlyList<string> AllowedEmbedDomains,
    string? TermsUrl,
    string? PrivacyUrl,
    bool RequireTermsAcceptance = true,
    string? TermsText = null,
    bool PayDeliveryWhenReady = false,
    int? MaxItemsPerSlot = null,
    // Öppning/stängning av beställningsperioden.
    int? OrdersFromMinutesBeforeOpening = 0,
    int LastOrderMinutesBeforeClosing = 0,
    GeoPoint? VenueLocation = null,
    OnlineSmsSettingsDto? Sms = null)
{
    /// <summary>
    /// Ordering starts off and pickup starts on. Zones and embed domains are empty arrays rather
    /// than null, so callers can enumerate them without null checks.
    /// </summary>
    public static OnlineOrderingSettingsDto Default() => new(
        Enabled: false,
        PickupEnabled: true,
        DeliveryEnabled: false,
        PickupPayments: [OnlinePaymentChoice.Online, OnlinePaymentChoice.Cash, OnlinePaymentChoice.Card],
        DeliveryPayments: [OnlinePaymentChoice.Online, OnlinePaymentChoice.Cash, OnlinePaymentChoice.Card],
        Zones: Array.Empty<DeliveryZoneDto>(),
        DeliveryFeeModifierId: null,
        PickupMinimumOrder: 0m,
        DefaultPrepMinutes: 20,
        AcceptDeadlineMinutes: 10,
        ScheduleAheadDays: 0,
        AllowedEmbedDomains: Array.Empty<string>(),
        TermsUrl: null,
        PrivacyUrl: null,
        RequireTermsAcceptance: true,
        TermsText: null,
        PayDeliveryWhenReady: false,
        MaxItemsPerSlot: null,
        OrdersFromMinutesBeforeOpening: 0,
        LastOrderMinutesBeforeClosing: 0,
        VenueLocation: null,
        Sms: null);
}

/// <summary>
/// Until is nullable, so an instance may carry minutes without an end time.
/// </summary>
public record OnlineBusyDto(int Minutes, DateTime? Until);
