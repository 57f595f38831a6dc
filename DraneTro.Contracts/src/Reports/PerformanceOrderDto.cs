/*
 * A labelled average in minutes at a given moment, with the number of samples behind it.
 */
namespace DraneTro.Contracts.Reports;

public record PerformanceOrderDto(string Label, double AvgMinutes, int SampleCount, DateTime At);
