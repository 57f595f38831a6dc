namespace DraneTro.Contracts.Reports;

/// <summary>
/// Report DTOs for sales analytics.
/// </summary>

/// <summary>
/// Orders breakdown by period.
/// </summary>
public record OrdersByPeriodDto(
    DateTime Period,
    int TotalOrders,
    int DineInOrders,
    int TakeOutOrders,
    int DeliveryOrders,
    decimal TotalRevenue,
    decimal AvgOrderValue,
    int PickupOrders = 0,
    int OnlineOrders = 0,
    int CorporateOrders = 0
);

/// <summary>
/// Orders breakdown by group key.
/// </summary>
public record OrdersByGroupDto(
    DateTime Period,
    string GroupKey,
    int OrderCount,
    decimal Revenue
);

/// <summary>
/// Payment method breakdown.
/// </summary>
public record PaymentMethodDto(
    string Method,
    int Count,
    decimal TotalAmount,
    double PercentOfRevenue
);

/// <summary>
/// Tax summary by rate.
/// </summary>
public record TaxSummaryDto(
    decimal Rate,
    int OrderCount,
    decimal NetAmount,
    decimal TaxAmount,
    decimal GrossAmount
);

/// <summary>
/// Discount usage analytics.
/// </summary>
public record DiscountUsageDto(
    Guid Id,
    string Name,
    string Type,
    int UsageCount,
    decimal TotalSaved,
    decimal AvgSaving
);
