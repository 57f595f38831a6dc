/*
 * Immutable positional record carrying one cashier's order, revenue and discount totals for
 * reports.
 */
namespace DraneTro.Contracts.Reports;

public record CashierPerformanceDto(
    Guid    CashierId,
    string? FullName,
    string? StaffId,
    int     OrderCount,
    decimal TotalRevenue,
    decimal AvgOrderValue,
    int     DiscountsApplied,
    decimal TotalDiscountAmount
);
