using DraneTro.Contracts.Common;
using DraneTro.Contracts.Identity;

namespace DraneTro.Contracts.OnlineOrdering;

/// <summary>
/// The venue-level online-ordering verdict. It gives the <see cref="OnlineOrderWindowState"/>
/// the venue is in right now and the pickup times on offer for the venue day. "Now" is
/// recomputed on every call.
/// </summary>
public static class OnlineOrderingWindow
{
    // The spacing of the offered pickup times ("12:00, 12:15, …", not "12:07"). This is one
    // fixed grid rather than a venue setting.
    private static readonly TimeSpan Quarter = TimeSpan.FromMinutes(15);

    /// <summary>
    /// The ASAP window for a venue, taken from its online-ordering settings and its weekly
    /// working hours. <paramref name="utcNow"/> is UTC. The wall clock in
    /// <paramref name="timeZone"/> is applied first.
    /// </summary>
    public static OnlineOrderWindow AsapWindow(
        OnlineOrderingSettingsDto settings,
        IReadOnlyCollection<WorkingHoursEntryDto> workingHours,
        string timeZone,
        DateTime utcNow) =>
        AsapWindow(
            settings.OrdersFromMinutesBeforeOpening,
            settings.LastOrderMinutesBeforeClosing,
            workingHours,
            timeZone,
            utcNow);

    /// <summary>
    /// The ASAP window built from the two ordering settings alone, without a full settings
    /// row. <paramref name="utcNow"/> is UTC.
    /// </summary>
    public static OnlineOrderWindow AsapWindow(
        int? ordersFromMinutesBeforeOpening,
        int lastOrderMinutesBeforeClosing,
        IReadOnlyCollection<WorkingHoursEntryDto> workingHours,
        string timeZone,
        DateTime utcNow)
    {
        utcNow = DateTime.SpecifyKind(utcNow, DateTimeKind.Utc);
        var now = WorkingHoursEvaluator.ToLocal(timeZone, utcNow);
        var today = now.Date;
        var periods = Periods(workingHours, today);
        var last = Math.Max(0, lastOrderMinutesBeforeClosing);

        // Where periods overlap, the latest-started open one is taken, so the reported venue day
        // follows that period's start date.
        var open = periods.Where(p => p.Start <= now && now < p.End).OrderByDescending(p => p.Start).Cast<Period?>().FirstOrDefault();
        DateTime? nextOpen = null;
        var searchFrom = now;
        if (open is { } current)
        {
            var chainEnd = ChainEnd(periods, current);
            // Negative last-order settings are clamped to zero, so the limit is never after the
            // run's end.
            var limit = chainEnd?.AddMinutes(-last);
            // While a period is open, ordering runs until the last-order time before the end
            // of the unbroken run of back-to-back periods. A run that reaches the end of the
            // known periods has no limit.
            if (limit == null || now < limit.Value)
            {
                // The venue day is the open period's start date, which for a period past midnight
                // is yesterday's date.
                return new(OnlineOrderWindowState.Open, null,
                    DateOnly.FromDateTime(current.Start), null, null, ToUtcOrNull(limit), null);
            }
            nextOpen = limit;
            searchFrom = chainEnd.Value;
        }

        // After last orders, the search starts at the run's end, so a period inside the finished
        // run is never offered as the next opening.
        var nextPeriod = periods.Where(p => p.Start > now && p.Start >= searchFrom)
            .OrderBy(p => p.Start).Cast<Period?>().FirstOrDefault();
        var followingOpen = ToUtcOrNull(nextPeriod?.Start);

        // Only a period starting on today's local date allows pre-ordering; tomorrow's first
        // period leaves the venue closed.
        if (nextPeriod is { } next && next.Start.Date == today)
        {
            // The pre-order moment is never earlier than local midnight: 120 minutes before a
            // 01:00 opening gives 00:00, not 23:00 of the day before.
            var orderable = ordersFromMinutesBeforeOpening is { } before
                ? Later(next.Start.AddMinutes(-Math.Max(0, before)), today)
                : today;
            if (now >= orderable)
            {
                return new OnlineOrderWindow(
                    OnlineOrderWindowState.BeforeOpening, null, DateOnly.FromDateTime(today),
                    ToUtc(next.Start), null, null, followingOpen);
            }
            // The venue takes orders some minutes before it opens, and that moment hasn't come yet.
            if (nextOpen == null && ordersFromMinutesBeforeOpening is > 0)
            {
                return new OnlineOrderWindow(
                    OnlineOrderWindowState.Closed, OnlineClosedReason.NotYetTakingOrders,
                    DateOnly.FromDateTime(today), ToUtc(next.Start), ToUtc(orderable), null, followingOpen);
            }
        }

        // Closed. Either last orders have passed for the current run, or the venue is outside its hours.
        if (nextOpen != null)
        {
            return new OnlineOrderWindow(
                OnlineOrderWindowState.Closed, OnlineClosedReason.LastOrdersPassed,
                DateOnly.FromDateTime(today), null, null, ToUtc(nextOpen.Value), followingOpen);
        }
        return new OnlineOrderWindow(
            OnlineOrderWindowState.Closed, OnlineClosedReason.OutsideHours,
            DateOnly.FromDateTime(today), null, null, null, followingOpen);

        DateTime ToUtc(DateTime local) => WorkingHoursEvaluator.ToUtc(timeZone, local);
        DateTime? ToUtcOrNull(DateTime? local) => local is { } t ? ToUtc(t) : null;
    }

    /// <summary>
    /// The pickup times offered for the venue day, on a fixed 15-minute grid, computed from
    /// the ASAP window. The result is empty when the window takes no orders.
    /// <paramref name="utcNow"/> is UTC.
    /// </summary>
    public static IReadOnlyList<DateTime> TodaySlots(
        OnlineOrderingSettingsDto settings,
        IReadOnlyCollection<WorkingHoursEntryDto> workingHours,
        string timeZone,
        int leadMinutes, DateTime utcNow) =>
        TodaySlots(AsapWindow(settings, workingHours, timeZone, utcNow), settings.LastOrderMinutesBeforeClosing,
            workingHours, timeZone, leadMinutes, utcNow);

    /// <summary>
    /// The pickup times offered for <paramref name="window"/>'s venue day. They run from the
    /// earliest slot up to the end of each orderable span. The result is empty when the window
    /// takes no orders.
    /// </summary>
    public static IReadOnlyList<DateTime> TodaySlots(
        OnlineOrderWindow window, int lastOrderMinutesBeforeClosing,
        IReadOnlyCollection<WorkingHoursEntryDto> workingHours, string timeZone, int leadMinutes, DateTime utcNow)
    {
        if (!window.CanOrder)
        {
            return Array.Empty<DateTime>();
        }
        utcNow = DateTime.SpecifyKind(utcNow, DateTimeKind.Utc);
        var earliest = OnlineOrderingRules.EarliestSlot(leadMinutes, window.BaseTime(utcNow));

        var slots = new List<DateTime>();
        foreach (var (startUtc, endUtc) in OrderableSpans(window, lastOrderMinutesBeforeClosing, workingHours, timeZone, utcNow))
        {
            // A span's start is rounded up to the grid, unless the earliest slot comes later.
            // Slots then step along the grid while they are before the span's end.
            var slot = startUtc > earliest ? RoundUp(startUtc) : earliest;
            while (slot < endUtc)
            {
                if (slots.Count == 0 || slot > slots[^1])
                {
                    slots.Add(slot);
                }
                slot = slot.Add(Quarter);
            }
        }
        return slots;
    }

    /// <summary>
    /// Whether a requested pickup time is allowed. <paramref name="requestedUtc"/> is in UTC.
    /// The time must not be in the past and must fall inside one of the orderable spans of the
    /// window's venue day.
    /// </summary>
    public static bool IsOrderableTime(
        OnlineOrderWindow window, int lastOrderMinutesBeforeClosing,
        IReadOnlyCollection<WorkingHoursEntryDto> workingHours, string timeZone,
        DateTime requestedUtc, DateTime utcNow)
    {
        if (!window.CanOrder)
        {
            return false;
        }
        var wanted = DateTime.SpecifyKind(requestedUtc, DateTimeKind.Utc);
        // Times equal to now are allowed; only strictly earlier ones are refused.
        if (wanted < DateTime.SpecifyKind(utcNow, DateTimeKind.Utc))
        {
            return false;
        }
        return OrderableSpans(window, lastOrderMinutesBeforeClosing, workingHours, timeZone, utcNow)
            .Any(s => wanted >= s.Start && wanted < s.End);
    }

    /// <summary>
    /// The orderable spans of the window's venue day, in UTC. There is one span for each period
    /// that starts that day. A period that ends its run of back-to-back periods is cut at the
    /// last-order time.
    /// </summary>
    private static IEnumerable<(DateTime Start, DateTime End)> OrderableSpans(
        OnlineOrderWindow window, int lastOrderMinutesBeforeClosing,
        IReadOnlyCollection<WorkingHoursEntryDto> workingHours, string timeZone, DateTime utcNow)
    {
        var day = window.VenueDay.ToDateTime(TimeOnly.MinValue);
        // Periods are built around the local date of utcNow, not VenueDay, so a venue day far from
        // now finds no periods and yields no spans.
        var periods = Periods(workingHours, WorkingHoursEvaluator.ToLocal(timeZone, utcNow).Date);
        var last = Math.Max(0, lastOrderMinutesBeforeClosing);
        foreach (var period in periods.Where(p => p.Start.Date == day).OrderBy(p => p.Start))
        {
            var chainEnd = ChainEnd(periods, period);
            // Only the period whose end is the end of its run is cut at last orders; an earlier
            // period of the run keeps its full end. A null run end leaves the period uncut. E.g.
            // 12:00–15:00 then 15:00–22:00 with 30 last-order minutes gives 12:00–15:00 and
            // 15:00–21:30.
            var limit = chainEnd is { } e && e <= period.End ? e.AddMinutes(-last) : period.End;
            // A last-order offset at least as long as the period leaves no span, so that period is
            // dropped.
            if (limit > period.Start)
            {
                yield return (WorkingHoursEvaluator.ToUtc(timeZone, period.Start),
                    WorkingHoursEvaluator.ToUtc(timeZone, limit));
            }
        }
    }

    /// <summary>
    /// The concrete venue-local working periods from the day before <paramref name="today"/>
    /// to eight days after it.
    /// <list type="bullet">
    /// <item>With no schedule at all, the venue is open around the clock.</item>
    /// <item>An open day without times counts as the whole day.</item>
    /// <item>A close time that is not after the open time runs past midnight.</item>
    /// </list>
    /// </summary>
    private static List<Period> Periods(IReadOnlyCollection<WorkingHoursEntryDto> hours, DateTime today)
    {
        var periods = new List<Period>();
        // The day before is included so a period from yesterday that runs past midnight can be
        // open now; the extra days let runs be followed forward.
        for (var offset = -1; offset <= 8; offset++)
        {
            var date = today.AddDays(offset);
            // An empty or null schedule gives ten whole-day periods that chain into one run, so
            // ChainEnd returns null and ordering never has a last-order limit.
            if (hours is not { Count: > 0 })
            {
                periods.Add(new Period(date, date.AddDays(1)));
                continue;
            }
            // Only the first entry for a weekday is used; other entries for the same day are
            // ignored.
            var day = hours.FirstOrDefault(h => h.Day == date.DayOfWeek);
            if (day is not { IsOpen: true })
            {
                continue;
            }
            if (day.OpenTime is not { } open || day.CloseTime is not { } close)
            {
                periods.Add(new Period(date, date.AddDays(1)));
                continue;
            }
            var start = date.Add(open.ToTimeSpan());
            // Equal open and close times count as a period of a full 24 hours, e.g. 09:00–09:00
            // runs to 09:00 the next day.
            var end = close > open ? date.Add(close.ToTimeSpan()) : date.AddDays(1).Add(close.ToTimeSpan());
            periods.Add(new Period(start, end));
        }
        return periods;
    }

    /// <summary>
    /// The end of the unbroken run of back-to-back periods that starts with
    /// <paramref name="from"/>. Returns null when the run reaches the end of the known periods.
    /// </summary>
    private static DateTime? ChainEnd(List<Period> periods, Period from)
    {
        // A run that still reaches the latest known end may go on beyond the nine-day horizon, so
        // null means "no known end" rather than "ends at max".
        var max = periods.Max(p => p.End);
        var end = from.End;
        // Follows any period that starts at or before the current end and reaches past it, so
        // touching or overlapping periods join the run; a gap of any length breaks it.
        while (periods.Where(p => p.Start <= end && p.End > end).Cast<Period?>().FirstOrDefault() is { } next)
        {
            end = next.End;
        }
        return end < max ? end : null;
    }

    private static DateTime Later(DateTime a, DateTime b) => a > b ? a : b;

    /// <summary>
    /// Rounds a time <i>up</i> to the 15-minute grid. A time already on the grid stays as it is.
    /// </summary>
    private static DateTime RoundUp(DateTime t)
    {
        var remainder = t.Ticks % Quarter.Ticks;
        // Example: 12:07 has a remainder of 7 minutes, so it becomes 12:00 plus 15 minutes, 12:15.
        // The time's Kind is kept.
        return remainder == 0 ? t : new DateTime(t.Ticks - remainder, t.Kind).Add(Quarter);
    }

    private readonly record struct Period(DateTime Start, DateTime End);
}
