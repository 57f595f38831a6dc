/*
 * One row giving the average minutes for a table within a floor plan, plus its sample count.
 */
namespace DraneTro.Contracts.Reports;

public record PerformanceByTableDto(string TableName, string FloorPlanName, double AvgMinutes, int SampleCount);
