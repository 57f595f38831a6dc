namespace DraneTro.Contracts.Reports;

/// <summary>
/// Names are matched by KdsGroupByParser, so renaming a member changes which query strings parse.
/// </summary>
public enum KdsGroupBy
{
    Station,
    Cook
}

/// <summary>
/// Parses the grouping case-insensitively; anything unrecognised falls back to Station.
/// </summary>
public static class KdsGroupByParser
{
    /// <summary>
    /// Null, empty or unknown text yields Station. Numeric strings also parse, so "1" gives Cook.
    /// </summary>
    public static KdsGroupBy Parse(string? value) =>
        Enum.TryParse<KdsGroupBy>(value, ignoreCase: true, out var parsed) ? parsed : KdsGroupBy.Station;
}

/// <summary>
/// One point of the cooking-time trend.
/// </summary>
public record CookingTimePointDto(
    DateTime Period,
    double AvgMinutes,
    double MinMinutes,
    double MaxMinutes,
    int OrderCount
);

/// <summary>
/// One row per cook over the report period; the minute values describe preparation time per
/// completed item.
/// </summary>
public record CookPerformanceDto(
    Guid CookId,
    string CookName,
    int ItemsCompleted,
    double AvgPrepMinutes,
    double MinPrepMinutes,
    double MaxPrepMinutes,
    double OnTimePercent
);
