using DraneTro.Api.Core;
using DraneTro.Api.Services;
using DraneTro.Contracts.Printer;
using DraneTro.Contracts.Order;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Identity;
using DraneTro.Contracts.TMS;
using DraneTro.Core.Ordering;
using DraneTro.Core.Services.Printing;
using DraneTro.Core.Services.Profile;
using DraneTro.Core.Services.Offline;
namespace DraneTro.Core.ViewModels;

/// <summary>
/// Starting the next course and completing an order. Split out of
/// OrdersActiveViewModel — behaviour unchanged.
/// </summary>
public partial class OrdersActiveViewModel
{
    public async Task<ApiResult<OrderDto>?> CompleteOrderAsync(Guid orderId)
    {
        var result = await _orderService.CompleteAsync(orderId);
        if (result.IsSuccess)
            await LoadDataAsync();
        return result;
    }


    /// <summary>
    /// Sets the cover count of a check and splices the updated order into the
    /// list. Null = no-op (no permission, unknown or bulk order, unchanged value).
    /// </summary>
    public async Task<ApiResult<OrderDto>?> SetGuestCountAsync(Guid orderId, int guestCount)
    {
        if (!CanEditOrder)
            return null;
        var order = _orders.FirstOrDefault(o => o.Id == orderId);
        // Bulk orders keep no cover count.
        if (order is null || order.Type == OrderType.Corporate)
            return null;
        var value = GuestCount.Clamp(guestCount);
        // A check with no stored count is treated as 1 cover.
        if (value == (order.GuestCount ?? 1)) return null;

        var result = await _orderService.SetGuestCountAsync(orderId, value);
        if (result.IsSuccess)
            SpliceAndRefresh(result.Data!);
        return result;
    }

    // ── Courses ──────────────────────────────────────────────────────────────────

    public static bool HasCourses(OrderDto check) => CourseRules.HasCourses(check);

    public static bool IsCourseWaiting(OrderDto check, OrderItemDto item) => CourseRules.IsWaiting(check, item);

    public static int? CourseTagOf(OrderDto check, OrderItemDto item) => CourseRules.TaggedCourse(check, item);

    public bool ShowNextCourseButton(OrderDto check)
        => CanStartNextCourse(check) || IsStartingCourse(check.Id);

    /// <summary>The fallback when no next course is known on the check.</summary>
    public static int NextCourseNumber(OrderDto check) => CourseRules.NextCourse(check) ?? (check.ActiveCourse ?? 1) + 1;

    public bool IsStartingCourse(Guid orderId) => _startingCourse.Contains(orderId);

    public bool CanStartNextCourse(OrderDto check)
        => CanEditOrder
            && CourseRules.NextCourse(check) is not null
            && check.Status is OrderStatus.Submitted or OrderStatus.InProgress or OrderStatus.Ready
            && !IsReadOnlyCheck(check)
            && !IsStartingCourse(check.Id);

    /// <summary>
    /// Starts the next course on the server and, when this till prints kitchen
    /// tickets, prints the course's tickets. The in-flight flag keeps a second
    /// tap from starting it twice.
    /// </summary>
    public async Task<CourseStartOutcome?> StartNextCourseAsync(Guid orderId)
    {
        var order = _orders.FirstOrDefault(o => o.Id == orderId);
        if (order is null || !CanStartNextCourse(order))
            return null;

        // Set before the first await, so a second tap sees the flag and gets null.
        _startingCourse.Add(orderId);
        RaiseStateChanged();
        try
        {
            // Assumes CanStartNextCourse implies an active course; .Value throws when ActiveCourse
            // is null.
            var before = order.ActiveCourse.Value;
            var printsHere = _localPrint.HandlesKitchenTickets;
            // The course started from is sent along, so the server can tell a race from a real
            // start.
            var result = await _orderService.StartNextCourseAsync(orderId, before, printsHere);
            if (result.IsSuccess)
                SpliceAndRefresh(result.Data!);

            IReadOnlyList<string>? printNotPrinted = null;
            // Tickets are printed only when this till prints them and the server succeeded.
            if (printsHere && result is { IsSuccess: true, Data: { } printed })
                printNotPrinted = await PrintCourseStartAsync(printed);

            // One that lost the race says so instead of vanishing.
            var alreadyStarted = result.ErrorCode == ErrorCode.CourseAlreadyStarted;

            // Failure falls back to a reload: the refusal may not agree with
            // what this screen was showing.
            if (!result.IsSuccess)
                await LoadDataAsync();

            // Success carries the number of the course just started.
            var startedCourse = result is { IsSuccess: true, Data: { } started }
                && started.ActiveCourse is { } active && active > before ? active : (int?)null;

            return new CourseStartOutcome(result,
                startedCourse,
                alreadyStarted,
                printNotPrinted);
        }
        finally
        {
            // Cleared in finally so that a throw does not leave the button stuck.
            _startingCourse.Remove(orderId);
            RaiseStateChanged();
        }
    }

    /// <summary>
    /// Prints the course's kitchen tickets here. Returns the stations left unprinted,
    /// or null when everything printed or the misses were queued for retry.
    /// </summary>
    private async Task<IReadOnlyList<string>?> PrintCourseStartAsync(OrderDto order)
    {
        var user = _profile.CurrentUser;
        var ticket = LocalKitchenTicketBuilder.CourseStart(order,
            user is null ? null : (user.FirstName + " " + user.LastName).Trim());
        // A course with no items prints nothing and reports nothing.
        if (ticket.Items.Count == 0)
            return null;

        LocalPrintOutcome printed;
        IReadOnlyList<string>? unprinted;
        try
        {
            printed = await _localPrint.PrintKitchenTicketsAsync(ticket);
            unprinted = CourseTicketStations(ticket, printed.FailedStations);
        }
        catch (Exception)
        {
            // A throw counts every station on the ticket as failed.
            var stations = ticket.Items
                .Select(i => i.Station).Where(s => !string.IsNullOrWhiteSpace(s))
                .Select(s => s!).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
            printed = new LocalPrintOutcome(
                LocallyPrintedDocuments.None,
                stations.Count > 0 ? stations : [string.Empty],
                RequiresAttention: false);
            // Null means the retry queue is asked for every station.
            unprinted = null;
        }
        if (printed.FailedStations.Count == 0)
            return null;

        bool queued;
        try
        {
            // Queueing is tried only when the order has an active course; a throw counts as not
            // queued.
            queued = order.ActiveCourse is { } course
                && (await _orderService.QueueCourseTicketAsync(order.Id, course, unprinted)).IsSuccess;
        }
        catch (Exception)
        {
            queued = false;
        }
        // Queued and nothing needs attention: the retry reaches the printer later.
        return queued && !printed.RequiresAttention ? null : printed.FailedStations;
    }

    /// <summary>
    /// The ticket's named stations that failed, plus an empty entry when a failed
    /// station is not one the ticket names.
    /// </summary>
    public static IReadOnlyList<string> CourseTicketStations(LocalKitchenTicket ticket, IReadOnlyList<string> failed)
    {
        var named = ticket.Items
            .Select(i => i.Station).Where(s => !string.IsNullOrWhiteSpace(s))
            .Select(s => s!).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
        // Names match without regard to case. Failed names the ticket does not hold become one
        // empty entry.
        var stations = named.Where(s => failed.Contains(s, StringComparer.OrdinalIgnoreCase)).ToList();
        if (failed.Any(f => !named.Contains(f, StringComparer.OrdinalIgnoreCase)))
            stations.Add(string.Empty);
        return stations;
    }

}
