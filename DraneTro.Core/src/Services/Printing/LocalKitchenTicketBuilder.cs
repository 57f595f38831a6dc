/*
 * Builds kitchen tickets for local printing. The order itself, the start of a course, or a
 * not-yet-saved order request can each be the source. All three paths apply the same modifier
 * filter. They attach course numbers only when the order spans more than one course. Station names
 * are normalised through StationOf so that groupings ignore case.
 */
using DraneTro.Contracts.Order;
using DraneTro.Core.Ordering;

namespace DraneTro.Core.Services.Printing;

public static class LocalKitchenTicketBuilder
{
    public static LocalKitchenTicket From(OrderDto order, string createdByName)
    {
        // Courses are shown only when there is an active course and more than one course. Served
        // courses are then computed against a copy whose active course is reset to the starting
        // course.
        var courses = order.ActiveCourse is not null && order.CourseCount > 1;
        var asSubmitted = courses
            ? order with { ActiveCourse = CourseRules.StartingCourse(order) }
            : order;

        var items = order.Items
            .Where(i => i.Status != OrderItemStatus.Cancelled)
            .Select(i =>
            {
                var modifiers = new global::System.Collections.Generic.List<string>();
                modifiers.AddRange(i.Modifiers
                    .Where(m => !m.ExcludeFromKitchen && !m.IsPercent && m.PriceAdjustment >= 0m)
                    .Select(m => m.Name));

                return new LocalKitchenTicketItem(
                    i.Name,
                    i.Quantity,
                    modifiers,
                    i.Station,
                    i.Notes,
                    courses ? CourseRules.ServedCourse(asSubmitted, i) : null);
            })
            .ToList();

        return new LocalKitchenTicket(order.OrderNumber, order.TableName, DateTime.UtcNow, createdByName, items,
            ActiveCourse: courses ? asSubmitted.ActiveCourse : null);
    }

    public static LocalKitchenTicket CourseStart(OrderDto order, string startedByName)
    {
        // A missing active course is treated as course 1.
        var active = order.ActiveCourse ?? 1;

        // Selects pending or in-progress items served at or after the active course, sorted by
        // course (null as 0) and then by position.
        var batch = order.Items
            .Where(i => i.Status is OrderItemStatus.Pending or OrderItemStatus.InProgress &&
                        CourseRules.ServedCourse(order, i) is var c && c >= active)
            .OrderBy(i => i.Course ?? 0).ThenBy(i => i.Position)
            .Select(i =>
            {
                var modifiers = new global::System.Collections.Generic.List<string>();
                modifiers.AddRange(i.Modifiers
                    .Where(m => !m.ExcludeFromKitchen && !m.IsPercent && m.PriceAdjustment >= 0m)
                    .Select(m => m.Name));

                return new LocalKitchenTicketItem(
                    i.Name,
                    i.Quantity,
                    modifiers,
                    i.Station,
                    i.Notes,
                    CourseRules.ServedCourse(order, i));
            })
            .ToList();

        // Only stations with an item in the active course get a ticket. Those stations also
        // receive their later-course items. For example, with active course 2, the grill with
        // courses 2 and 3 gets both, while a bar holding only course 3 gets nothing.
        var starting = batch.Where(i => i.Course == active).Select(StationOf).ToHashSet();

        return new LocalKitchenTicket(
            order.OrderNumber, order.TableName, DateTime.UtcNow, startedByName,
            new global::System.Collections.Generic.List<LocalKitchenTicketItem>(batch.Where(i => starting.Contains(StationOf(i)))),
            ActiveCourse: active,
            IsCourseStart: true);
    }

    public static LocalKitchenTicket FromRequest(CreateOrderRequest request, string localNumber, string createdByName)
    {
        // Collects the distinct courses of real dish lines, meaning lines that are not modifier
        // lines, not cancelled, and have a course.
        var dishCourses = request.Items
            .Where(i => !i.IsModifierLine && i.InitialStatus != OrderItemStatus.Cancelled && i.Course is not null)
            .Select(i => i.Course!.Value)
            .Distinct()
            .ToList();

        // The value is 0 when no dish has a course, which turns course display off because it
        // needs a value above 1.
        var lastDishCourse = dishCourses.Count > 0 ? dishCourses.Max() : 0;

        var items = request.Items
            .Where(i => i.InitialStatus != OrderItemStatus.Cancelled)
            .OrderBy(i => i.Course ?? 0)
            .ThenBy(i => i.Position ?? int.MaxValue)
            .Select(i =>
            {
                var modifiers = new global::System.Collections.Generic.List<string>();
                modifiers.AddRange((i.Modifiers ?? new global::System.Collections.Generic.List<CreateOrderItemModifierRequest>())
                    .Where(m => !m.ExcludeFromKitchen && !m.IsPercent && m.PriceAdjustment >= 0m)
                    .Select(m => m.Name));

                return new LocalKitchenTicketItem(i.Name, i.Quantity, modifiers, i.Station, i.Notes,
                    lastDishCourse > 1 && i.Course is int c ? Math.Min(c, lastDishCourse) : null);
            })
            .ToList();

        return new LocalKitchenTicket(0, request.TableName, DateTime.UtcNow, createdByName, items,
            ActiveCourse: lastDishCourse > 1 ? StartingCourseOf(request) ?? dishCourses.Min() : null,
            OrderLabel: localNumber);
    }

    /// <summary>
    /// Only lines with a station or components count. Min over nullable ints returns null when none
    /// match.
    /// </summary>
    private static int? StartingCourseOf(CreateOrderRequest request)
        => request.Items
            .Where(i => !i.IsModifierLine && i.InitialStatus != OrderItemStatus.Cancelled && i.Course is not null &&
                        (!string.IsNullOrWhiteSpace(i.Station) || (i.Components is { Count: > 0 })))
            .Select(i => i.Course)
            .Min();

    /// <summary>
    /// Blank stations become empty and others become upper-case, so station matching ignores case.
    /// </summary>
    internal static string StationOf(LocalKitchenTicketItem i) => !string.IsNullOrWhiteSpace(i.Station) ? i.Station.ToUpperInvariant() : string.Empty;
}
