/*
 * Declares immutable records for KDS performance reports: station throughput, station bottleneck
 * timings, per-item prep-time statistics, an overview with sample count, and a detail view grouped
 * by performer and by table.
 */
using System.Collections.Generic;

namespace DraneTro.Contracts.Reports;

public record StationThroughputDto(
    string Station,
    int ItemsCompleted,
    double AvgPrepMinutes,
    string PeakHour);

public record BottleneckDto(
    string Station,
    double AvgQueueWaitMinutes,
    double AvgCookMinutes,
    double TotalAvgMinutes,
    int OrderCount);

public record ItemPrepTimeDto(
    string ItemName,
    string Station,
    double AvgPrepMinutes,
    double MinPrepMinutes,
    double MaxPrepMinutes,
    int PrepCount);

/// <summary>
/// Unlike the other records' averages, these are nullable, so an overview can carry no average
/// alongside its sample count.
/// </summary>
public record KdsPerformanceOverviewDto(
    double? AvgQueueMinutes,
    double? AvgCookingMinutes,
    int Samples);

public record KdsPerformanceDetailDto(
    IReadOnlyList<PerformanceByNameDto> ByPerformer,
    IReadOnlyList<PerformanceByTableDto> ByTable);
