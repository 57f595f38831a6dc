using System.Collections.Generic;
using DraneTro.Contracts.OnlineOrdering;

namespace DraneTro.Contracts.Reports;

/// <summary>
/// The Online orders report: totals, hourly heat cells, breakdowns by
/// origin, fulfillment, zone, reject reason and courier, the time spent
/// per order state, and the time zone the report is expressed in.
/// </summary>
public record OnlineOrdersReportDto(
    OnlineReportTotalsDto Totals,
    IReadOnlyList<OnlineReportHeatCellDto> Heat,
    IReadOnlyList<OnlineReportOriginDto> ByOrigin,
    IReadOnlyList<OnlineReportFulfillmentDto> ByFulfillment,
    IReadOnlyList<OnlineReportZoneDto> ByZone,
    IReadOnlyList<OnlineReportRejectReasonDto> RejectReasons,
    IReadOnlyList<OnlineReportCourierDto> Couriers,
    OnlineStateTimeDto StateTime,
    string TimeZone);
