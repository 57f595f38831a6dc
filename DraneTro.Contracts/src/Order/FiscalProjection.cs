/*
 * Turns an order line into fiscal receipt positions. It yields either one position mirroring the
 * line or, when components carry positive tax rates, one position per rate that shares the line
 * total by component value. Results are yielded lazily, and Gross adds tax on both paths when
 * prices are tax-exclusive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DraneTro.Contracts.Order;

namespace DraneTro.Contracts.Order;

public sealed record FiscalSourceLine(
    string Name,
    int Quantity,
    decimal UnitPrice,
    decimal TotalPrice,
    decimal? TaxRate,
    IReadOnlyList<string> ModifierNames,
    string Station,
    IReadOnlyList<OrderItemComponentSnapshot>? Components);

public sealed record FiscalPosition(
    string Name,
    decimal Quantity,
    decimal UnitPrice,
    decimal Total,
    decimal? TaxRate,
    IReadOnlyList<string> ModifierNames,
    string Station);

public static class FiscalProjection
{
    public static IEnumerable<FiscalPosition> Project(FiscalSourceLine line, bool isTaxInclusive = true)
    {
        var components = line.Components;
        // Splitting happens only when some component has a positive rate; components with null
        // rate are dropped from the split and their value is shared among the rate groups, while
        // zero-rate components form their own untaxed group.
        if (components is { Count: > 0 } && components.Any(c => c.TaxRate > 0))
        {
            // Weight is each rate's summed UnitPrice times Quantity; ascending order puts the
            // highest rate last.
            var groups = components
                .Where(c => c.TaxRate >= 0)
                .GroupBy(c => c.TaxRate!.Value)
                .OrderBy(g => g.Key)
                .Select(g =>
                {
                    var w = g.Sum(c => c.UnitPrice * c.Quantity);
                    return (Rate: g.Key, Weight: w);
                })
                .ToList();

            if (groups.Count > 0)
            {
                var targetTotal = line.TotalPrice;
                var sumW = groups.Sum(g => g.Weight);
                decimal running = 0m;
                for (int idx = 0; idx < groups.Count; idx++)
                {
                    var (rate, weight) = groups[idx];
                    // Non-last groups get their rounded share of TotalPrice and the last takes the
                    // remainder, so the shares sum exactly: a 10.00 total with weights 1 at 7% and
                    // 2 at 19% gives 3.33 and 6.67. If every weight is zero, the last group takes
                    // the whole total.
                    var lineTotal = idx == groups.Count - 1
                        ? targetTotal - running
                        : sumW > 0 ? Math.Round(targetTotal * weight / sumW, 2) : 0m;
                    running += lineTotal;
                    // With zero quantity the unit price equals the group total; unit and total
                    // round separately, so unit times quantity can miss the total by cents.
                    var unit = line.Quantity != 0 ? Math.Round(lineTotal / (decimal)line.Quantity, 2) : lineTotal;
                    yield return new FiscalPosition(
                        Name: $"{line.Name} ({rate:0.##}%)",
                        Quantity: line.Quantity,
                        UnitPrice: Gross(unit, rate, isTaxInclusive),
                        Total: Gross(lineTotal, rate, isTaxInclusive),
                        TaxRate: rate,
                        ModifierNames: Array.Empty<string>(),
                        Station: line.Station);
                }
                // Keeps the unsplit fallback position from also being yielded.
                yield break;
            }
        }

        // Reached when there are no components or none has a positive rate; the line keeps its own
        // rate and modifiers.
        yield return new FiscalPosition(
            Name: line.Name,
            Quantity: line.Quantity,
            UnitPrice: Gross(line.UnitPrice, line.TaxRate, isTaxInclusive),
            Total: Gross(line.TotalPrice, line.TaxRate, isTaxInclusive),
            TaxRate: line.TaxRate,
            ModifierNames: line.ModifierNames,
            Station: line.Station);
    }

    /// <summary>
    /// 10.00 at 19%, tax-exclusive, becomes 11.90; inclusive prices and zero or null rates pass
    /// through unchanged.
    /// </summary>
    private static decimal Gross(decimal amount, decimal? taxRate, bool isTaxInclusive) =>
        !isTaxInclusive && taxRate.HasValue && taxRate.Value > 0
            ? Math.Round(amount * (100m + taxRate.Value) / 100m, 2)
            : amount;
}
