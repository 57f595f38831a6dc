using DraneTro.Contracts.Order;
using DraneTro.Contracts.TMS;

namespace DraneTro.Contracts.Reports;

/// <summary>
/// Report root: Cells feed the weekday-by-hour heat map and Windows the rush runs; a null OrderType
/// leaves the order type unfiltered, and TimeZone is the zone the Day and Hour buckets are read in.
/// </summary>
public record RushHourReportDto(
    RushHourMetric Metric,
    OrderType? OrderType,
    RushHourTotalsDto Totals,
    IReadOnlyList<RushHourCellDto> Cells,
    IReadOnlyList<RushHourWindowDto> Windows,
    FloorCapacityDto Capacity,
    string TimeZone);

/// <summary>Headline totals over the whole report range.</summary>
public record RushHourTotalsDto(int Orders, int Items, decimal Revenue, decimal AverageTicket, int Guests);

/// <summary>One weekday + hour-of-day bucket, folded across every day in the range that matches.</summary>
public record RushHourCellDto(
    DayOfWeek Day,
    int Hour,
    int Days,
    int Orders,
    int Items,
    decimal Revenue,
    int PeakTables,
    int PeakGuests);

/// <summary>A consecutive run of rush hours on a weekday.</summary>
public record RushHourWindowDto(
    DayOfWeek Day,
    int StartHour,
    int EndHour,
    int Days,
    int Orders,
    int Items,
    decimal Revenue,
    decimal AverageTicket,
    int PeakTables,
    int PeakGuests,
    IReadOnlyList<RushHourItemDto> TopItems);
