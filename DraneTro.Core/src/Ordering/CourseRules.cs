using DraneTro.Contracts.Order;

namespace DraneTro.Core.Ordering;

/// <summary>
/// How a check's course tags are read: the course each line is served in, the course the check
/// starts on, and the course that comes next. A check has courses only while it has an active
/// course and more than one course.
/// </summary>
public static class CourseRules
{
    public static bool HasCourses(OrderDto check) => check.ActiveCourse is not null && check.CourseCount > 1;

    /// <summary>
    /// The course a line is served in: its tag, with tags past the last dish course brought back to
    /// it (a modifier line on course 5 of a check whose dishes end at 3 is served in 3). Null for an
    /// untagged line.
    /// </summary>
    public static int? ServedCourse(OrderDto check, OrderItemDto item)
    {
        if (item.Course is not { } course) return null;
        var last = Dishes(check).Select(i => i.Course).Max();
        return last is { } l ? Math.Min(course, l) : course;
    }

    /// <summary>The course tag a line shows; none on a check without courses.</summary>
    public static int? TaggedCourse(OrderDto check, OrderItemDto item)
        => HasCourses(check) ? ServedCourse(check, item) : null;

    /// <summary>Whether the line is held for a course the guests have not reached yet.</summary>
    public static bool IsWaiting(OrderDto check, OrderItemDto item)
        => HasCourses(check) && ServedCourse(check, item) is { } course && course > check.ActiveCourse;

    /// <summary>
    /// The course the kitchen starts with: the first course holding a dish that goes to a station
    /// or is made of components, else the first dish course.
    /// </summary>
    public static int? StartingCourse(OrderDto check)
        => Dishes(check)
            .Where(i => !string.IsNullOrWhiteSpace(i.Station) || i.Components is { Count: > 0 })
            .Select(i => i.Course)
            .Min()
            ?? Dishes(check).Select(i => i.Course).Min();

    /// <summary>The first course after the active one that still has a dish; null when none is left.</summary>
    public static int? NextCourse(OrderDto check)
        => HasCourses(check)
            ? Dishes(check)
                .Select(i => ServedCourse(check, i))
                .Where(c => c > check.ActiveCourse)
                .Min()
            : null;

    /// <summary>Tagged dish lines that are still on the check.</summary>
    private static IEnumerable<OrderItemDto> Dishes(OrderDto check)
        => check.Items.Where(i => !i.IsModifierLine && i.Status != OrderItemStatus.Cancelled && i.Course is not null);
}
