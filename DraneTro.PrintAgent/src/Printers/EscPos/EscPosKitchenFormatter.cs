using System.Text;
using DraneTro.PrintAgent.Models;

namespace DraneTro.PrintAgent.Printers.EscPos;

/// <summary>
/// Formats a <see cref="KitchenOrderData"/> into ESC/POS bytes for a 58/80 mm kitchen/bar
/// printer.
/// </summary>
public static class EscPosKitchenFormatter
{
    public static byte[] Format(
        KitchenOrderData order,
        OrgPrintProfile? org = null,
        Encoding? enc = null,
        int? paperWidthMm = null)
    {
        var line = EscPosBytes.CharsPerLine(paperWidthMm);
        enc ??= Encoding.UTF8;
        var buf = new List<byte>(512);
        var kl = org?.Kds ?? new KdsPrintLabels();

        void Add(params byte[][] parts) { foreach (var p in parts) buf.AddRange(p); }
        void Text(string s) => buf.AddRange(EscPosBytes.Text(s, enc));

        Add(EscPosBytes.Init);

        // Feed blank lines at the top.
        for (var i = 0; i < 5; i++) Text("");

        // Station name (e.g. "BAR"), else the org's KDS title.
        var title = !string.IsNullOrWhiteSpace(order.StationName) && order.StationName != "*"
            ? order.StationName!.ToUpper()
            : kl.Title.ToUpper();
        Add(EscPosBytes.AlignCenter, EscPosBytes.BoldOn, EscPosBytes.DoubleSize);
        Text(title);
        Add(EscPosBytes.NormalSize, EscPosBytes.BoldOff, EscPosBytes.AlignLeft);

        buf.AddRange(EscPosBytes.Separator(line));

        // Received by + time.
        if (!string.IsNullOrWhiteSpace(order.CreatedByName))
        {
            Text(order.CreatedByName);
        }
        var timeStr = order.SubmittedAt.ToString("HH:mm");
        var orderPrefix = $"{kl.OrderPrefix}{order.OrderLabel ?? order.OrderNumber.ToString()}";
        // Reserve the time plus one space; an over-long order label is truncated so the time
        // always stays on this line.
        var spaceLength = line - timeStr.Length - 1;
        if (orderPrefix.Length > spaceLength)
            orderPrefix = orderPrefix.Substring(0, spaceLength);
        // At least one space separates prefix and time even when the line is narrower than
        // expected.
        var gapSize = Math.Max(1, line - orderPrefix.Length - timeStr.Length);
        Add(EscPosBytes.BoldOn);
        buf.AddRange(enc.GetBytes(orderPrefix + new string(' ', gapSize) + timeStr + "\n"));
        Add(EscPosBytes.BoldOff);

        // Scheduled start time, shown prominently.
        var start = StartLine(order.ScheduledStartAt);
        if (start != null)
        {
            Add(EscPosBytes.AlignCenter, EscPosBytes.BoldOn, EscPosBytes.DoubleSize);
            Text(start);
            Add(EscPosBytes.NormalSize, EscPosBytes.BoldOff, EscPosBytes.AlignLeft);
        }

        if (!string.IsNullOrWhiteSpace(order.TableName))
            Text($"{kl.TableLabel}: {order.TableName}");

        // A course-start ticket is opened by a banner naming the active course.
        if (order.IsCourseStart && order.ActiveCourse is { } activeCourse)
        {
            Add(EscPosBytes.AlignCenter, EscPosBytes.BoldOn, EscPosBytes.DoubleSize);
            Text(CourseStartLine(activeCourse));
            Add(EscPosBytes.NormalSize, EscPosBytes.BoldOff, EscPosBytes.AlignLeft);
        }

        buf.AddRange(EscPosBytes.Separator(line));

        // Group by course when any item carries one.
        var items = (order.Items ?? new List<KitchenItem>()).ToList();
        var coursed = items.Any(i => i.Course != null);
        // OrderBy is stable, so items keep their original order within a course; items without a
        // course sort first as course 0.
        if (coursed) items = items.OrderBy(i => i.Course ?? 0).ToList();

        int? groupCourse = null;
        foreach (var item in items)
        {
            // A course banner is printed only when the course changes; items without a course
            // never print one and never reset the current group.
            if (coursed && item.Course is { } course && course != groupCourse)
            {
                Add(EscPosBytes.AlignCenter, EscPosBytes.BoldOn);
                Text(CourseLine(course, order.ActiveCourse, line));
                Add(EscPosBytes.BoldOff, EscPosBytes.AlignLeft);
                groupCourse = course;
            }

            // Item name wrapped to the printer width. The quantity prefix ("2x ") sits on the
            // first line only; continuation lines align under the name.
            var prefix = $"{item.Quantity}x ";
            // Continuation lines are indented by the prefix width, so the name wraps in the space
            // left after "2x ".
            var wrapWidth = line - prefix.Length;
            var nameText = item.Name ?? string.Empty;
            var indent = new string(' ', prefix.Length);
            var nameCont = EscPosBytes.WordWrap(nameText, wrapWidth).ToList();
            Add(EscPosBytes.BoldOn);
            // Indexing the first line assumes WordWrap yields at least one line, even for an empty
            // name.
            buf.AddRange(enc.GetBytes(prefix + nameCont[0] + "\n"));
            for (var i = 1; i < nameCont.Count; i++)
                buf.AddRange(enc.GetBytes(indent + nameCont[i] + "\n"));
            Add(EscPosBytes.BoldOff);

            // Modifiers ("+")
            foreach (var mod in item.Modifiers ?? new List<string>())
            {
                // The width left after the four-character "  + " marker; continuation lines use
                // four spaces to stay aligned under the text.
                var modLines = EscPosBytes.WordWrap(mod, line - "  + ".Length).Select((l, i) => (l, i)).ToList();
                foreach (var (l, i) in modLines)
                    Text((i == 0 ? "  + " : "    ") + l);
            }

            // Notes / allergies ("!")
            if (!string.IsNullOrWhiteSpace(item.Note))
            {
                // Notes follow the same layout as modifiers, with "!" marking them for the cook.
                var noteLines = EscPosBytes.WordWrap(item.Note, line - "  ! ".Length).Select((l, i) => (l, i)).ToList();
                foreach (var (l, i) in noteLines)
                    Text((i == 0 ? "  ! " : "    ") + l);
            }
        }

        // Feed blank lines at the bottom, then a full cut.
        buf.AddRange(EscPosBytes.FeedLines(5));
        buf.AddRange(EscPosBytes.FullCut);

        return buf.ToArray();
    }

    /// <summary>Course group separator/banner line, centered to <paramref name="width"/>.
    /// Courses after the active one get a trailing " - WAIT" and dash fill; others use '='.</summary>
    public static string CourseLine(int course, int? activeCourse, int width)
    {
        // Only courses after the active one are held; with no active course, nothing is marked
        // WAIT.
        var hold = activeCourse.HasValue && course > activeCourse.Value;
        var mid = hold ? $" COURSE {course} - WAIT " : $" COURSE {course} ";
        var ch = hold ? '-' : '=';
        // When the text is too wide for any fill, it is returned trimmed without padding.
        if (mid.Length >= width) return mid.Trim();
        // Any odd leftover goes to the right side; e.g. width 32 and " COURSE 2 " (10 chars) gives
        // 11 '=' left and 11 right.
        var side = (width - mid.Length) / 2;
        return new string(ch, side) + mid + new string(ch, width - mid.Length - side);
    }

    /// <summary>Banner line used when a course ticket is opened: "COURSE 2 START".</summary>
    public static string CourseStartLine(int course) => $"COURSE {course} START";

    /// <summary>"START HH:mm" (local time) when scheduled, else null. Unspecified times are
    /// treated as UTC.</summary>
    public static string? StartLine(DateTime? scheduledStartAt)
    {
        if (scheduledStartAt is not { } scheduled) return null;
        // An unspecified Kind is taken as UTC, so ToLocalTime shifts it; a value already marked
        // Local is left unchanged.
        var utc = scheduled.Kind == DateTimeKind.Unspecified
            ? DateTime.SpecifyKind(scheduled, DateTimeKind.Utc)
            : scheduled;
        return $"START {utc.ToLocalTime():HH:mm}";
    }
}
