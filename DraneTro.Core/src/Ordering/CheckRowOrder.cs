namespace DraneTro.Core.Ordering;

public sealed class CheckRowOrder
{
    private readonly List<CheckRowKey> _rows = [];

    // Lines that belong to the 會帳 (check) block: they are appended at the
    // end, while other fresh lines are placed above the trailing 會帳 block.
    private readonly HashSet<Guid> _billing = [];
    public void SetBillingLines(IEnumerable<Guid> lineIds)
    {
        _billing.Clear();
        _billing.UnionWith(lineIds);
    }

    public IReadOnlyList<CheckRowKey> Rows => _rows;

    /// <summary>When set, the plan reports courses even when no separator
    /// opened one.</summary>
    public bool ForcesCourses { get; set; }

    /// <summary>When set, a separator before the first line already opens
    /// the next course.</summary>
    public bool HasLinesAbove { get; set; }

    /// <summary>Each separator advances one course instead of consecutive
    /// separators collapsing into one course.</summary>
    public bool StepPerSeparator { get; set; }

    /// <summary>Ceiling for course numbers: separators past it no longer
    /// open a new course.</summary>
    public int? MaxCourse { get; set; }

    public bool HasSeparators => _rows.Any(r => r.IsSeparator);

    /// <summary>Reconcile with the live line set: new lines are added, removed
    /// lines drop out. Manual order survives ordinary recalcs.</summary>
    public void Sync(IEnumerable<Guid> lineIds)
    {
        var ids = lineIds.ToList();
        var present = ids.ToHashSet();
        // Only line rows are dropped here; separators stay even if every line around them is
        // removed.
        _rows.RemoveAll(r => !r.IsSeparator && !present.Contains(r.Id));

        // Lines that are already present keep their manual position, and duplicate ids in the
        // input are added only once.
        var seen = _rows.Where(r => !r.IsSeparator).Select(r => r.Id).ToHashSet();
        foreach (var id in ids)
            if (seen.Add(id))
                // Fresh 會帳 lines append; everything else goes just above
                // the existing trailing 會帳 block.
                _rows.Insert(_billing.Contains(id) ? _rows.Count : TrailingBillingStart(), new(id, false));

        // Drop a drag handle that no longer exists.
        if (ReorderTarget is { } target && _rows.All(r => r.Id != target))
            ReorderTarget = null;
    }

    /// <summary>The row currently being moved; null when none.</summary>
    public Guid? ReorderTarget { get; private set; }

    public bool IsReordering => ReorderTarget is not null;

    /// <summary>Place <paramref name="newLineId"/> right after
    /// <paramref name="afterLineId"/>. A line already in the rows keeps its
    /// place; an unknown anchor appends.</summary>
    public void InsertAfter(Guid afterLineId, Guid newLineId)
    {
        // Returns early so an existing row is never duplicated and keeps its current position.
        if (_rows.Any(r => r.Id == newLineId)) return;
        var id = IndexOf(afterLineId);
        _rows.Insert(id < 0 ? _rows.Count : id + 1, new(newLineId, false));
    }

    /// <summary>Do two line ids sit in the same course of the current
    /// plan?</summary>
    public bool SameCourse(Guid a, Guid b)
    {
        var p = Plan();
        var ca = p.CourseOf(a);
        var cb = p.CourseOf(b);
        // Both ids are null when the plan has no courses or neither id is known, so two unknown
        // lines count as the same course.
        return ca == cb;
    }

    /// <summary>First row of the trailing 會帳 block (== Count when the
    /// last row is not 會帳).</summary>
    private int TrailingBillingStart()
    {
        var i = _rows.Count;
        while (i > 0 && !_rows[i - 1].IsSeparator && _billing.Contains(_rows[i - 1].Id)) i--;
        return i;
    }

    public IEnumerable<Guid> LineIds => _rows.Where(r => !r.IsSeparator).Select(r => r.Id);

    /// <summary>Order <paramref name="lines"/> by current row position; lines the
    /// order doesn't know about keep their original relative order at the
    /// end (OrderBy is stable — no accidental jumping).</summary>
    public List<T> OrderLines<T>(IEnumerable<T> lines, Func<T, Guid> lineId)
    {
        var rank = new Dictionary<Guid, int>();
        var i = 0;
        foreach (var id in LineIds)
            rank[id] = i++;
        // Lines missing from the rank get int.MaxValue, so with the stable OrderBy they sit after
        // all known lines and keep their incoming order.
        return lines.OrderBy(l => rank.TryGetValue(lineId(l), out var r) ? r : int.MaxValue).ToList();
    }

    /// <summary>Forget all manual placement.</summary>
    public void Clear()
    {
        _rows.Clear();
        ReorderTarget = null;
    }

    public Guid AddSeparator()
    {
        var id = Guid.NewGuid();
        _rows.Add(new(id, true));
        return id;
    }

    public bool RemoveSeparator(Guid id)
    {
        if (ReorderTarget == id) ReorderTarget = null;
        return _rows.RemoveAll(r => r.IsSeparator && r.Id == id) > 0;
    }

    /// <summary>Turn a row into the drag handle. False when the row is
    /// gone.</summary>
    public bool BeginReorder(Guid rowId)
    {
        if (_rows.All(r => r.Id != rowId)) return false;
        ReorderTarget = rowId;
        return true;
    }

    public void EndReorder() => ReorderTarget = null;

    /// <summary>Move the drag handle by <paramref name="delta"/> slots; false
    /// when there is no handle or it cannot move.</summary>
    public bool MoveTarget(int delta)
        => ReorderTarget is { } target && MoveTo(target, IndexOf(target) + delta);

    public bool MoveTo(Guid rowId, int index)
    {
        var from = IndexOf(rowId);
        if (from < 0) return false;
        // Clamping means an out-of-range delta moves the row to the first or last slot rather than
        // failing; it returns false only when the row would not move.
        var to = Math.Clamp(index, 0, _rows.Count - 1);
        if (to == from)
            return false;
        var row = _rows[from];
        _rows.RemoveAt(from);
        _rows.Insert(to, row);
        return true;
    }

    public int IndexOf(Guid rowId) => _rows.FindIndex(r => r.Id == rowId);

    // ── courses ──────────────────────────────────────────────────────────
    //
    // A separator below at least one line opens the next course for the
    // lines after it; separators stacked without a line between them count
    // once unless StepPerSeparator is set. 會帳 lines never open a course:
    // they take the current one. MaxCourse caps the numbering.
    /// <summary>Derive the course numbers of lines and separators for the
    /// current row order.</summary>
    public CoursePlan Plan()
    {
        var lineCourse = new Dictionary<Guid, int>();
        var sepCourse = new Dictionary<Guid, int>();
        // Lines above the first effective separator take BaseCourse; each opening separator then
        // raises the number by one.
        var next = BaseCourse;
        var hasLinesAbove = HasLinesAbove;
        var pending = new List<Guid>();
        foreach (var row in _rows)
        {
            if (row.IsSeparator)
            {
                // A separator counts only below a line; consecutive ones
                // collapse unless each one steps.
                if (hasLinesAbove && (pending.Count == 0 || StepPerSeparator)) pending.Add(row.Id);
                continue;
            }

            // Separators pending above a 會帳 line stay pending, so they open their course at the
            // next ordinary line instead.
            if (_billing.Contains(row.Id))
            {
                lineCourse[row.Id] = next; // 會帳 lines are never a course of their own
                continue;
            }

            foreach (var sep in pending)
            {
                // Once next reaches the ceiling, the remaining pending separators get no entry in
                // the separator map, so SeparatorCourse returns null for them.
                if (MaxCourse is { } m && next >= m) break; // 最大上菜数: the rest collapse
                next++;
                sepCourse[sep] = next;
            }
            pending.Clear();
            lineCourse[row.Id] = next;
            hasLinesAbove = true;
        }
        // Any separator that opened a course turns courses on, even when ForcesCourses is off;
        // otherwise CourseOf returns null for every line.
        var forced = ForcesCourses || sepCourse.Count > 0;

        // Trailing separators open at most one course between them unless
        // StepPerSeparator is set — then each of them steps, up to MaxCourse.
        var barriers = StepPerSeparator ? pending.Count : Math.Min(pending.Count, 1);
        // Worked example: with next 2, three trailing separators and StepPerSeparator, barriers is
        // 3 and the result is 5, or 4 under MaxCourse 4. The Math.Max keeps a ceiling below next
        // from pulling the number down.
        int? next2 = pending.Count > 0
            ? (MaxCourse is { } max ? Math.Min(next + barriers, Math.Max(max, next)) : next + barriers)
            : (forced ? next : null);
        return new CoursePlan(forced, lineCourse, sepCourse, next2);
    }

    /// <summary>Rebuild the row order from a draft: lines in their persisted
    /// order, each separator re-materialised directly before the line at
    /// its position; surplus separators trail the line rows.</summary>
    public void Restore(IEnumerable<Guid> lineIdsInOrder, IEnumerable<int> separatorsBefore)
    {
        Clear();
        // Sorting lets a single forward pass place the marks. A negative mark ends up before the
        // first line, and duplicate marks give stacked separators.
        var marks = (separatorsBefore ?? []).OrderBy(i => i).ToList();
        var lines = lineIdsInOrder.ToList();
        var mark = 0;
        // The loop runs to lines.Count inclusive so that a mark equal to the line count becomes a
        // separator after the last line. Marks beyond that are handled below.
        for (var i = 0; i <= lines.Count; i++)
        {
            while (mark < marks.Count && marks[mark] <= i)
            {
                _rows.Add(new(Guid.NewGuid(), true));
                mark++;
            }
            if (i < lines.Count) _rows.Add(new(lines[i], false));
        }
        // Any surplus separators go to the very end.
        while (mark++ < marks.Count) _rows.Add(new(Guid.NewGuid(), true));
    }

    /// <summary>Positions in the line sequence where separators sit, for
    /// draft persistence. Position <c>i</c> means "directly before line i"
    /// (<c>0</c> = before all lines, <c>Count</c> = after all lines).</summary>
    public IReadOnlyList<int> SeparatorIndices()
    {
        var result = new List<int>();
        var lineIndex = 0;
        // Each separator records how many lines came before it, which is the position format
        // Restore reads back.
        foreach (var row in _rows)
            if (row.IsSeparator) result.Add(lineIndex);
            else lineIndex++;
        return result;
    }

    /// <summary>Course number of the lines before the first separator.</summary>
    public int BaseCourse { get; set; } = 1;
}

/// <summary>The course picture of one check: which lines form which
/// course, which course each separator opens, and the course an added
/// line would continue at.</summary>
public sealed class CoursePlan(
    bool hasCourses,
    IReadOnlyDictionary<Guid, int> lineCourse,
    IReadOnlyDictionary<Guid, int> separatorCourse,
    int? nextLineCourse)
{
    public static readonly CoursePlan None = new(false, new Dictionary<Guid, int>(), new Dictionary<Guid, int>(), null);

    public bool HasCourses { get; } = hasCourses;

    public int? CourseOf(Guid lineId)
        => HasCourses && lineCourse.TryGetValue(lineId, out var course) ? course : null;

    /// <summary>The course a separator opens; null when the separator
    /// opens none.</summary>
    public int? SeparatorCourse(Guid separatorId)
        => separatorCourse.TryGetValue(separatorId, out var c) ? c : null;

    /// <summary>Course for a line added after the last row; null when the
    /// check has no courses.</summary>
    public int? NextLineCourse { get; } = nextLineCourse;

    /// <summary>
    /// Returns 0, not null, when there are no courses or no lines.
    /// </summary>
    public int LastCourse => HasCourses && lineCourse.Count > 0 ? lineCourse.Values.Max() : 0;

    /// <summary>Can a new line be merged into <paramref name="existingLineId"/>
    /// without losing its continue-or-add-course signal?</summary>
    public bool CanMergeInto(Guid existingLineId)
        => NextLineCourse is { } next
            ? lineCourse.TryGetValue(existingLineId, out var c) && c == next
            : true;
}
