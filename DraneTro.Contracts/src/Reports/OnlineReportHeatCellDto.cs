namespace DraneTro.Contracts.Reports;

/// <summary>
/// A Heat cell at hourly grain: the number of orders for a day of the week
/// and hour.
/// </summary>
public record OnlineReportHeatCellDto(
    System.DayOfWeek Day,
    int Hour,
    int Orders);
