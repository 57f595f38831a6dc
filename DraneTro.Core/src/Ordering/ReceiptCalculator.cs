using DraneTro.Contracts.Order;

namespace DraneTro.Core.Ordering;

/// <summary>Single money/VAT engine for receipt lines.</summary>
public static class ReceiptCalculator
{
    public static decimal Subtotal(IReadOnlyCollection<IReceiptLine> lines, decimal lockedBaseForPercent = 0m)
    {
        // Percent modifier lines are excluded from the base, so a percentage never applies to
        // another percentage. A line with IsPercent set but IsModifierLine clear still counts as
        // an ordinary priced line.
        var newBase = lines.Where(l => !(l.IsModifierLine && l.IsPercent)).Sum(l => l.Price * l.Quantity);
        // Each percent line uses BasePrice as its rate and ignores its own Quantity. For example,
        // a base of 40 with 10 locked and a 10% line adds 5.
        var percents = lines.Where(l => l.IsModifierLine && l.IsPercent)
            .Sum(l => (lockedBaseForPercent + newBase) * l.BasePrice / 100m);
        return newBase + percents;
    }

    /// <summary>The charged amount for a single modifier line (flat or percent × base).</summary>
    public static decimal ModifierLinePrice(IReceiptLine line, IReadOnlyCollection<IReceiptLine> allLines,
        decimal lockedBaseForPercent = 0m)
    {
        // Flat modifiers are charged like ordinary lines, price times quantity.
        if (!line.IsPercent)
            return line.Price * line.Quantity;

        var newBase = allLines.Where(l => !(l.IsModifierLine && l.IsPercent))
            .Sum(l => l.Price * l.Quantity);
        // This uses the same base as Subtotal, so this line's amount matches its share of the
        // subtotal.
        return (lockedBaseForPercent + newBase) * line.BasePrice / 100m;
    }

    /// <summary>
    /// An inclusive gross of 121 at 21 gives 21; an exclusive gross of 100 at 21 also gives 21.
    /// </summary>
    public static decimal VatOf(decimal gross, decimal rate, bool taxInclusive) =>
        taxInclusive ? gross * rate / (100m + rate) : gross * rate / 100m;

    /// <summary>
    /// Gross split per VAT rate for one line: by each component's <see cref="OrderItemComponentSnapshot.TaxRate"/>
    /// weighted by component amount — or the line's own rate for a line with no rated components.
    /// </summary>
    public static IEnumerable<(decimal Rate, decimal Gross)> SplitGrossByRate(
        decimal totalGross, decimal? lineRate, IReadOnlyList<OrderItemComponentSnapshot>? components)
    {
        // Components without a rate get no weight, so the whole gross is spread over the rated ones;
        // zero-rate ones take their share of it but add no VAT group.
        if (components is { Count: > 0 } && components.Any(c => c.TaxRate is > 0m))
        {
            var weights = components.Where(c => c.TaxRate is >= 0m)
                .Select(c => (Rate: c.TaxRate!.Value, Weight: c.UnitPrice * c.Quantity)).ToList();
            var sumW = weights.Sum(x => x.Weight);
            // If rated components carry no price weight, no VAT is reported for the line, and the
            // line's own rate is not used as a fallback.
            if (sumW <= 0m) yield break;
            foreach (var g in weights.Where(x => x.Rate > 0m).GroupBy(x => x.Rate))
                yield return (g.Key, totalGross * g.Sum(x => x.Weight) / sumW);
            yield break;
        }

        // A missing or zero rate yields nothing, so the line adds no VAT.
        if (lineRate is > 0m)
            yield return (lineRate.Value, totalGross);
    }

    /// <summary>Per-rate VAT groups for the non-modifier lines of a ticket, ordered by rate.</summary>
    public static IEnumerable<(decimal Rate, decimal Tax)> TaxGroups(IReadOnlyCollection<IReceiptLine> lines,
        bool taxInclusive) =>
        lines.Where(l => !l.IsModifierLine)
            .SelectMany(l =>
                SplitGrossByRate(l.Price * l.Quantity, l.TaxRate, l.Components)
                    .Select(x => (x.Rate, Gross: x.Gross, Tax: VatOf(x.Gross, x.Rate, taxInclusive))))
            .GroupBy(x => x.Rate)
            .OrderBy(g => g.Key)
            .Select(g => (g.Key, g.Sum(x => x.Tax)));

    public static decimal Total(IReadOnlyCollection<IReceiptLine> lines, decimal lockedBaseForPercent,
        bool taxEnabled, bool taxInclusive)
    {
        var subtotal = Subtotal(lines, lockedBaseForPercent);
        // Inclusive VAT is already inside the prices, so the total is just the subtotal.
        if (!taxEnabled || taxInclusive) return subtotal;
        return subtotal + TaxGroups(lines, taxInclusive).Sum(tg => tg.Tax);
    }

    /// <summary>
    /// The effective unit price of a locked line — recomputed when the subtotal changes.
    /// Flat line → <c>TotalPrice / Quantity</c> (or <c>TotalPrice</c> when the quantity is not positive);
    /// percent modifier line → <c>(Σ flat locked totals + Σ new non-percent lines) × rate</c>, rounded to 2 decimals.
    /// </summary>
    public static decimal LockedLineEffectivePrice(ILockedLine line, IReadOnlyCollection<ILockedLine> allLocked,
        IReadOnlyCollection<IReceiptLine>? newLines)
    {
        // A non-positive quantity returns TotalPrice itself rather than dividing by zero.
        if (!line.IsModifierLine || !line.PercentRate.HasValue)
            return line.Quantity > 0 ? line.TotalPrice / line.Quantity : line.TotalPrice;

        // Only flat locked lines form the base, so locked percent charges never compound.
        var std = allLocked.Where(l => !l.IsModifierLine || !l.PercentRate.HasValue).Sum(l => l.TotalPrice);
        var newBase = newLines is { Count: > 0 }
            ? newLines.Where(l => !l.IsModifierLine || !l.IsPercent).Sum(l => l.Price * l.Quantity)
            : 0m;
        // This is rounded to 2 decimals, unlike Subtotal, so the locked and new amounts may differ
        // by cents.
        return Math.Round((std + newBase) * line.PercentRate.Value / 100m, 2);
    }

    public static decimal LockedSubtotalWithRecalc(IReadOnlyCollection<ILockedLine> allLocked, IReadOnlyCollection<IReceiptLine>? newLines) =>
        allLocked.Sum(l => LockedLineEffectivePrice(l, allLocked, newLines) * l.Quantity);

    /// <summary>
    /// The locked ticket's VAT — computed from the current effective gross of each line, split by rate
    /// and summed without rounding.
    /// </summary>
    public static decimal LockedTax(IReadOnlyCollection<ILockedLine> locked, IReadOnlyCollection<IReceiptLine>? newLines,
        bool taxInclusive) =>
        locked.SelectMany(l =>
                SplitGrossByRate(LockedLineEffectivePrice(l, locked, newLines) * l.Quantity, l.TaxRate, l.Components))
            .Sum(x => VatOf(x.Gross, x.Rate, taxInclusive));

    /// <summary>
    /// Per-rate VAT groups of the whole order (locked + new lines), ordered by rate.
    /// </summary>
    public static IEnumerable<(decimal Rate, decimal Tax)> CombinedTaxGroups(IReadOnlyCollection<ILockedLine> locked,
        IReadOnlyCollection<IReceiptLine>? newLines, bool taxInclusive)
    {
        // Locked VAT is grouped here unordered, then merged with the new groups by rate before the
        // final ordering.
        IEnumerable<(decimal Rate, decimal Tax)> lockedGroups = locked.SelectMany(l =>
                SplitGrossByRate(LockedLineEffectivePrice(l, locked, newLines) * l.Quantity, l.TaxRate, l.Components)
                    .Select(x => (x.Rate, Gross: x.Gross, Tax: VatOf(x.Gross, x.Rate, taxInclusive))))
            .GroupBy(x => x.Rate)
            .Select(g => (g.Key, g.Sum(x => x.Tax)));
        var newGroups = newLines is { Count: > 0 } ? TaxGroups(newLines, taxInclusive) : Enumerable.Empty<(decimal Rate, decimal Tax)>();
        return lockedGroups.Concat(newGroups).GroupBy(tg => tg.Rate)
            .Select(g => (g.Key, g.Sum(tg => tg.Tax))).OrderBy(tg => tg.Key);
    }
}
