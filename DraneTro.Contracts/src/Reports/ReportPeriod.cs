namespace DraneTro.Contracts.Reports;

public static class ReportPeriod
{
    /// <summary>
    /// Truncates a timestamp to the group key for the requested granularity.
    /// Day/Month keep a real DateTime; Hour and Week collapse to synthetic
    /// sentinels built via HourSentinel and WeekdaySentinel.
    /// </summary>
    public static DateTime Truncate(DateTime dt, ReportGranularity granularity)
    {
        // Any granularity other than Hour, Week or Month, including Day, falls to the date part,
        // keeping the Kind of the input.
        return granularity switch
        {
            ReportGranularity.Hour => HourSentinel(dt.Hour),
            ReportGranularity.Week => WeekdaySentinel(dt.DayOfWeek),
            ReportGranularity.Month => new DateTime(dt.Year, dt.Month, 1, 0, 0, 0, dt.Kind),
            _ => dt.Date
        };
    }

    /// <summary>
    /// Synthetic DateTime that encodes an hour of a day (0–23) in its Hour
    /// component, so the bucket can be read back via .Hour without relying
    /// on a specific calendar date.
    /// </summary>
    public static DateTime HourSentinel(int hourOfDay)
        => new(2000, 1, 1, hourOfDay, 0, 0);

    /// <summary>
    /// Synthetic DateTime that encodes a weekday in its DayOfWeek component.
    /// Built on a known Monday (2000-01-03) so consecutive sentinels stay in
    /// a Monday-Sunday week.
    /// </summary>
    public static DateTime WeekdaySentinel(DayOfWeek day)
        => new(2000, 1, 3 + ((int)day + 6) % 7);

    /// <summary>
    /// Parses a granularity query value, return Day when missing or invalid.
    /// </summary>
    public static ReportGranularity Parse(string? value) =>
        Enum.TryParse<ReportGranularity>(value, ignoreCase: true, out var result)
            ? result
            : ReportGranularity.Day;

    /// <summary>
    /// Parses a granularity for date-only reports; Hour is not supported
    /// there and silently downgrades to Day.
    /// </summary>
    public static ReportGranularity ParseDateOnly(string? value) =>
        Parse(value) is ReportGranularity.Hour ? ReportGranularity.Day : Parse(value);
}
