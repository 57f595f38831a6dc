/*
 * Optional From and To bounds plus a granularity that defaults to Day when the caller omits it.
 */
namespace DraneTro.Contracts.Reports;

public record ReportDateRange(
    DateTime? From,
    DateTime? To,
    ReportGranularity Granularity = ReportGranularity.Day);
