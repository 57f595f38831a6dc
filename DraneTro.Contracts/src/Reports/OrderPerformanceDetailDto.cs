/*
 * Pairs two row lists of averaged minutes, one keyed by name and one by table.
 */
namespace DraneTro.Contracts.Reports;

public record OrderPerformanceDetailDto(
    IReadOnlyList<PerformanceByNameDto> ByPerformer,
    IReadOnlyList<PerformanceByTableDto> ByTable);
