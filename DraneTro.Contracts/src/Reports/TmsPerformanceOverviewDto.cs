/*
 * Nullable average table-release minutes paired with an integer sample count.
 */
namespace DraneTro.Contracts.Reports;

public record TmsPerformanceOverviewDto(
    double? AvgTableReleaseMinutes,
    int Samples
);
