namespace DraneTro.Contracts.Reports;

/// <summary>
/// KPI totals. The acceptance time figures are nullable and may be absent.
/// </summary>
public record OnlineReportTotalsDto(
    int Placed,
    int Accepted,
    int Completed,
    int Rejected,
    int Expired,
    int NotAnswered,
    int NotCollected,
    int DeliveryFailed,
    int Open,
    int PaymentsStarted,
    int PaymentsPaid,
    double? MedianAcceptMinutes,
    double? P90AcceptMinutes,
    int OnTimeMeasured,
    int OnTime,
    decimal Revenue,
    decimal AverageOrderValue,
    decimal DeliveryFees,
    decimal Refunds,
    decimal Discounts);
