/*
 * Performance report detail that pairs per-performer and per-table breakdowns as read-only lists.
 */
using System.Collections.Generic;

namespace DraneTro.Contracts.Reports;

public record TmsPerformanceDetailDto(IReadOnlyList<PerformanceByNameDto> ByPerformer, IReadOnlyList<PerformanceByTableDto> ByTable);
