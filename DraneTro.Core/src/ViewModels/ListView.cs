namespace DraneTro.Core.ViewModels;

/// <summary>Page sizing and clamping shared by every paginating list view.</summary>
public static class ListView
{
    public const int PageSize = 10;

    /// <summary>
    /// Rounds up so a partial last page counts; 0 rows gives 0 pages, 21 rows gives 3.
    /// </summary>
    public static int TotalPages(int rowCount) => (int)Math.Ceiling(rowCount / (double)PageSize);

    /// <summary>
    /// Clamps into 1..TotalPages, and to 1 when there are no rows, so Page never skips past the end
    /// or goes negative.
    /// </summary>
    public static int SafePage(int page, int rowCount) => Math.Clamp(page, 1, Math.Max(1, TotalPages(rowCount)));

    public static List<T> Page<T>(IReadOnlyList<T> rows, int page) =>
        rows.Skip((SafePage(page, rows.Count) - 1) * PageSize).Take(PageSize).ToList();

    /// <summary>Sorts rows by a nullable numeric key, rows without a value always last.</summary>
    public static IEnumerable<T> OrderByNullsLast<T, TKey>(this IEnumerable<T> rows, Func<T, TKey?> key, bool ascending)
        where TKey : struct, IComparable<TKey>
    {
        // Materialized once so the key is read over a stable sequence for both halves.
        var materialized = rows as IList<T> ?? rows.ToList();
        var valued = materialized.Where(r => key(r) is not null);
        var missing = materialized.Where(r => key(r) is null);
        return (ascending ? valued.OrderBy(r => key(r)!.Value) : valued.OrderByDescending(r => key(r)!.Value)).Concat(missing);
    }

    /// <summary>Sorts rows by a nullable text key, rows without a value always last.</summary>
    public static IEnumerable<T> OrderByText<T>(this IEnumerable<T> rows, Func<T, string?> key, bool ascending)
    {
        var materialized = rows as IList<T> ?? rows.ToList();
        // Blank and whitespace-only text counts as missing and sorts last with nulls, in either
        // direction.
        var valued = materialized.Where(r => !string.IsNullOrWhiteSpace(key(r)));
        var missing = materialized.Where(r => string.IsNullOrWhiteSpace(key(r)));
        return (ascending
            ? valued.OrderBy(key, StringComparer.CurrentCultureIgnoreCase)
            : valued.OrderByDescending(key, StringComparer.CurrentCultureIgnoreCase)).Concat(missing);
    }
}
