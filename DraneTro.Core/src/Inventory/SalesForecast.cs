/*
 * Turns per-item demand history into forecast quantities for a date range. Each history row adds
 * its per-day average once for every target day, limited to rows of that day's weekday when asked.
 * Contributions are summed per recipe target key, scaled by a percentage, rounded up and sorted
 * largest first. KeyOf decides whether a row counts toward a modifier, a variant or the item.
 */
using DraneTro.Contracts.Inventory;
using DraneTro.Contracts.Reports;

namespace DraneTro.Core.Inventory;

/// <summary>One buyable thing's forecast quantity, keyed the way a recipe is.</summary>
public record ForecastLine(RecipeTargetType TargetType, Guid TargetId, string Name, decimal Quantity);

/// <summary>
/// Projects a target range's demand from recent, comparable history — the period's per-day average, optionally over the
/// same weekdays only.
/// </summary>
public static class SalesForecast
{
    public static List<ForecastLine> Project(IEnumerable<ItemDemandDto> history, DateOnly targetFrom, DateOnly targetTo,
        bool matchWeekday, decimal scalePercent = 100)
    {
        var source = history.ToList();
        if (source.Count == 0) return [];

        // A reversed range is swapped, so from is never after to.
        var from = targetFrom <= targetTo ? targetFrom : targetTo;
        var to = targetFrom <= targetTo ? targetTo : targetFrom;
        // The range is inclusive: 1 to 7 of a month gives 7 days.
        var days = Enumerable.Range(0, to.DayNumber - from.DayNumber + 1).Select(i => from.AddDays(i)).ToList();

        var totals = new Dictionary<(RecipeTargetType Type, Guid Id), (string Name, decimal Quantity)>();
        foreach (var day in days)
        {
            // With matchWeekday, a Monday sums only rows whose DayOfWeek equals Monday's .NET
            // number, 1 (Sunday is 0).
            var rows = matchWeekday ? source.Where(r => r.DayOfWeek == (int)day.DayOfWeek) : source;
            foreach (var row in rows)
            {
                // Rows with no days are skipped so the average never divides by zero.
                if (row.DayCount <= 0) continue;
                var key = KeyOf(row);
                // 28 sold over 14 days adds 2 per target day, so a 7-day range without weekday
                // matching totals 14.
                var daily = row.Quantity / row.DayCount;
                // The first row seen for a key supplies its name.
                totals[key] = totals.TryGetValue(key, out var cur) ? (cur.Name, cur.Quantity + daily) : (row.Name, daily);
            }
        }

        // A zero or negative percent gives zero scale, so the filter below drops every line; 150
        // gives 1.5.
        var scale = scalePercent <= 0 ? 0 : scalePercent / 100m;

        // Quantities round up, 13.2 to 14; equal quantities are ordered by name ignoring case.
        return totals.Select(kv => new ForecastLine(kv.Key.Type, kv.Key.Id, kv.Value.Name, Math.Ceiling(kv.Value.Quantity * scale)))
            .Where(l => l.Quantity > 0)
            .OrderByDescending(l => l.Quantity)
            .ThenBy(l => l.Name, StringComparer.CurrentCultureIgnoreCase)
            .ToList();
    }

    /// <summary>
    /// A modifier id wins over a variant id, and a variant over the item itself.
    /// </summary>
    private static (RecipeTargetType, Guid) KeyOf(ItemDemandDto row) => row switch
    {
        { ModifierId: { } m } => (RecipeTargetType.Modifier, m),
        { VariantId: { } v } => (RecipeTargetType.OfferItemVariant, v),
        _ => (RecipeTargetType.OfferItem, row.OfferItemId),
    };
}
