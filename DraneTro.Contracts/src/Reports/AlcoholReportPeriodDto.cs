/*
 * Immutable report window given as two DateTime bounds plus a time zone string.
 */
namespace DraneTro.Contracts.Reports;

public record AlcoholReportPeriodDto(DateTime FromUtc, DateTime ToUtc, string TimeZone);
