/*
 * Holds two optional averages in minutes, each with the count of samples behind it.
 */
namespace DraneTro.Contracts.Reports;

public record OrderPerformanceOverviewDto(
    double? AvgWaitingMinutes,
    double? AvgDeliveryWaitMinutes,
    int WaitingSamples,
    int DeliverySamples);
