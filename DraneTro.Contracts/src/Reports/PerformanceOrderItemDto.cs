/*
 * Pairs a name with a single minutes value and, unlike its sibling rows, carries no sample count.
 */
namespace DraneTro.Contracts.Reports;

public record PerformanceOrderItemDto(string Name, double Minutes);
