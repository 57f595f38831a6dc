/*
 * One row giving the average minutes for a name and how many samples produced it.
 */
namespace DraneTro.Contracts.Reports;

public record PerformanceByNameDto(string Name, double AvgMinutes, int SampleCount);
