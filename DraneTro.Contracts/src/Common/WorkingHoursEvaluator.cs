using DraneTro.Contracts.Identity;

namespace DraneTro.Contracts.Common;

/// <summary>
/// Whether a tenant is open right now, against the hours they have set, and when
/// it next opens. The rule lives here so every caller reads the same hours the
/// same way.
/// </summary>
public static class WorkingHoursEvaluator
{
    /// <summary>
    /// Whether <paramref name="hours"/> is open at <paramref name="localTime"/>,
    /// the tenant's wall clock. An empty set reads as open. A day's window is
    /// <c>[Open, Close)</c>, and one whose close is not after its open is a span
    /// continuing into the next day, so a continuation from the day just ended
    /// still counts.
    /// </summary>
    public static bool IsOpenAt(IReadOnlyCollection<WorkingHoursEntryDto> hours, DateTime localTime)
    {
        if (hours is null || hours.Count == 0)
        {
            return true;
        }

        var time = TimeOnly.FromDateTime(localTime);

        // FirstOrDefault means only the first entry for each weekday counts. A missing day is
        // treated as closed.
        var today = hours.FirstOrDefault(h => h.Day == localTime.DayOfWeek);
        if (today is { IsOpen: true } && CoversToday(today, time))
        {
            return true;
        }

        // A span that opened yesterday still owns the small hours — they are not
        // a closure.
        var carried = hours.FirstOrDefault(h => h.Day == localTime.AddDays(-1).DayOfWeek);
        // Only an overnight span carries into the next day (close <= open). An entry with no set
        // times does not carry over.
        return carried is { IsOpen: true, OpenTime: { } open, CloseTime: { } close } && close <= open && time < close;
    }

    /// <summary>
    /// The instant at which the place next opens, at or after
    /// <paramref name="localTime"/>. <c>null</c> when no day in the coming week opens.
    /// </summary>
    public static DateTime? NextOpening(IReadOnlyCollection<WorkingHoursEntryDto> hours, DateTime localTime)
    {
        // An empty set reads as always open, so it returns localTime and never reaches the loop.
        if (IsOpenAt(hours, localTime))
        {
            return localTime;
        }

        // Walk forward at most one full week; a closed day contributes nothing.
        for (var offset = 0; offset <= 7; offset++)
        {
            var date = localTime.Date.AddDays(offset);
            var day = hours.FirstOrDefault(h => h.Day == date.DayOfWeek);
            if (day is not { IsOpen: true })
            {
                continue;
            }

            // A day with no open time opens at midnight.
            var opensAt = day.OpenTime is { } t ? date.Add(t.ToTimeSpan()) : date;
            // An opening time earlier today that has already passed is skipped. The walk then
            // moves on to later days.
            if (opensAt > localTime)
            {
                return opensAt;
            }
        }

        return null;
    }

    /// <summary>
    /// <see cref="NextOpening"/> for a UTC clock: the instant, returned in UTC and
    /// <see cref="DateTimeKind.Utc"/>-kinded. <c>null</c> when no day in the coming week opens.
    ///
    /// When the place *is* open the instant is <paramref name="utcNow"/> itself rather
    /// than its wall-clock round-trip: the round-trip does not invert on a
    /// DST boundary — the spring-forward gap maps to a local instant that never
    /// existed and lands an hour early.
    /// </summary>
    public static DateTime? NextOpeningUtc(
        IReadOnlyCollection<WorkingHoursEntryDto> hours,
        string? timeZoneId,
        DateTime utcNow)
    {
        utcNow = DateTime.SpecifyKind(utcNow, DateTimeKind.Utc);
        var localNow = ToLocal(timeZoneId, utcNow);
        var opening = NextOpening(hours, localNow);
        if (opening is not { } openingLocal)
        {
            return null;
        }

        // A local time that round-trips exactly to "now" means the place is open, so the original
        // UTC instant is returned instead.
        return openingLocal == localNow ? utcNow : ToUtc(timeZoneId, openingLocal);
    }

    /// <summary>
    /// "Now" on the tenant's wall clock, the clock its working hours are read against.
    /// </summary>
    public static DateTime LocalNow(string? timeZoneId, DateTime utcNow) => ToLocal(timeZoneId, utcNow);

    /// <summary>
    /// Converts <paramref name="local"/> (a wall-clock time in
    /// <paramref name="timeZoneId"/>) to UTC, <see cref="DateTimeKind.Utc"/>-kinded. Falls back
    /// to UTC when the zone is absent or unknown. During a fall-back hour the later
    /// instance is taken.
    /// </summary>
    public static DateTime ToUtc(string? timeZoneId, DateTime local)
    {
        local = DateTime.SpecifyKind(local, DateTimeKind.Unspecified);

        if (string.IsNullOrWhiteSpace(timeZoneId))
        {
            // With no zone, the wall-clock time is taken as UTC unchanged.
            return DateTime.SpecifyKind(local, DateTimeKind.Utc);
        }

        try
        {
            var zone = TimeZoneInfo.FindSystemTimeZoneById(timeZoneId);

            // Land past the spring-forward gap: a time inside it never existed on
            // the wall clock, so step forward a minute at a time until it does.
            while (zone.IsInvalidTime(local))
            {
                local = local.AddMinutes(1);
            }

            return TimeZoneInfo.ConvertTimeToUtc(local, zone);
        }
        catch (Exception ex) when (ex is TimeZoneNotFoundException or InvalidTimeZoneException)
        {
            // An unknown zone falls back to UTC, the same as no zone, rather than throwing.
            return DateTime.SpecifyKind(local, DateTimeKind.Utc);
        }
    }

    /// <summary>
    /// Converts a UTC instant to the tenant's wall clock. Falls back to the
    /// UTC clock when the zone is absent or unknown.
    /// </summary>
    public static DateTime ToLocal(string? timeZoneId, DateTime utc)
    {
        utc = DateTime.SpecifyKind(utc, DateTimeKind.Utc);

        if (string.IsNullOrWhiteSpace(timeZoneId))
        {
            return utc;
        }

        try
        {
            return TimeZoneInfo.ConvertTimeFromUtc(utc, TimeZoneInfo.FindSystemTimeZoneById(timeZoneId));
        }
        catch (Exception ex) when (ex is TimeZoneNotFoundException or InvalidTimeZoneException)
        {
            return utc;
        }
    }

    private static bool CoversToday(WorkingHoursEntryDto day, TimeOnly time)
    {
        if (day.OpenTime is not { } open || day.CloseTime is not { } close)
        {
            // An open day missing either time counts as open all day.
            return true; // an open day with no set times is open all day
        }

        // For an overnight span such as 22:00–02:00, this method covers only 22:00 onward. The
        // hours before 02:00 are handled by the previous day's carry in IsOpenAt.
        return close > open ? time >= open && time < close : time >= open;
    }
}
