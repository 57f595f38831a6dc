using System;

namespace DraneTro.Contracts.Reports;

/// <summary>One period bucket of average guest spend.</summary>
public record GuestSpendPointDto(
    DateTime Period,
    int OrderCount,
    int GuestCount,
    decimal Revenue,
    decimal AvgPerGuest);

/// <summary>A menu item with its total quantity, revenue and share of the total.</summary>
public record TopItemDto(
    Guid OfferItemId,
    string Name,
    string Category,
    int TotalQuantity,
    decimal TotalRevenue,
    double PercentOfTotal);

/// <summary>Demand volume of an item, optionally per variant, modifier and weekday.</summary>
public record ItemDemandDto(
    Guid OfferItemId,
    Guid? VariantId,
    Guid? ModifierId,
    string Name,
    int? DayOfWeek,
    decimal Quantity,
    int DayCount);

/// <summary>An item ordered together with another, with its association measures.</summary>
public record BasketItemDto(
    Guid OfferItemId,
    string Name,
    int CoOccurrenceCount,
    double Support,
    double Confidence,
    double Lift);
