/*
 * Computes tax for a request against a versioned rule set and a rounding policy. Calculate first
 * validates the whole request and, if anything fails, returns an empty result carrying the issues.
 * Otherwise it rounds line amounts, splits each combo's total across its parts, applies discounts
 * in sequence, and then taxes lines per rate code before building per-rate and document totals.
 * Allocate is the shared splitter for combo parts, discounts and document-level tax, and Round
 * applies the policy's midpoint mode throughout. Every result, usable or not, carries a SHA-256
 * hash of the inputs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text.Json;

namespace DraneTro.Contracts.Tax;

/// <summary>A pure function. No I/O, no clock, no state. Deterministic.</summary>
public sealed class TaxEngine : ITaxEngine
{
    public TaxResult Calculate(TaxRequest request, TaxRuleSetVersion rules, RoundingPolicy policy)
    {
        // The hash is taken before validation so that unusable results still identify their
        // inputs.
        var inputHash = InputHash(request, rules, policy);
        var issues = new List<TaxIssue>();

        // Minor units are limited to 0 through 6 because they feed Round and Pow10 as a
        // decimal-place count.
        if (string.IsNullOrWhiteSpace(request.Currency) || request.MinorUnits is < 0 or > 6)
            issues.Add(new TaxIssue(TaxIssueCode.CurrencyUnknown, null,
                "The currency or its minor units are not known."));

        if (!rules.IsValidOn(request.TaxPointDate))
            issues.Add(new TaxIssue(TaxIssueCode.UnknownRate, null,
                $"Rule set {rules.RuleSetId} v{rules.Version} is not valid on {request.TaxPointDate:yyyy-MM-dd}."));

        // A line named as some other line's parent is a combo header. The taxed lines are every
        // line except those headers, so for combo C with parts A and B, A and B are taxed and C is
        // not.
        var parents = request.Lines.Where(l => l.ParentLineId is not null).Select(l => l.ParentLineId!).ToHashSet();
        var lines = request.Lines.Where(l => !parents.Contains(l.LineId)).ToList();

        // Validate everything up front.
        var ruleOf = new Dictionary<string, TaxRuleRow>();
        // Quantity, amount and weight checks cover every line, combo headers included, while
        // category and rule checks below cover only taxed lines.
        foreach (var l in request.Lines)
        {
            if (l.Quantity <= 0) issues.Add(new TaxIssue(TaxIssueCode.QuantityInvalid, l.LineId, "Quantity must be positive."));
            if (l.UnitAmount < 0) issues.Add(new TaxIssue(TaxIssueCode.NegativeLine, l.LineId, "A line amount can't be negative."));
            if (l.AllocationWeight < 0) issues.Add(new TaxIssue(TaxIssueCode.NegativeLine, l.LineId, "A combo weight can't be negative."));
        }
        foreach (var l in lines)
        {
            if (string.IsNullOrWhiteSpace(l.CategoryCode))
            {
                issues.Add(new TaxIssue(TaxIssueCode.MissingCategory, l.LineId, "The line has no tax category."));
                continue;
            }
            var rule = Rule(rules, l.CategoryCode, request);
            if (rule is null)
            {
                issues.Add(new TaxIssue(TaxIssueCode.NoRuleForCategory, l.LineId, $"No rule for category {l.CategoryCode}."));
                continue;
            }
            // A rate must be zero exactly when its kind is Zero, Exempt or OutOfScope, so a
            // Standard rate of 0 or an Exempt rate of 5 is rejected.
            if (rule.RatePercent < 0 || (rule.RatePercent == 0) != (rule.Kind is RateKind.Zero or RateKind.Exempt or RateKind.OutOfScope))
            {
                issues.Add(new TaxIssue(TaxIssueCode.UnknownRate, l.LineId, $"Rate {rule.RateCode} is inconsistent with its kind."));
                continue;
            }
            ruleOf[l.LineId] = rule;
        }
        // All validation issues are collected before returning, so the caller sees every problem
        // at once.
        if (issues.Count > 0) return Unusable(rules, policy, inputHash, issues);

        var minor = request.MinorUnits;
        var mode = policy.Mode;

        // Line amounts first; a combo's parts are allocated within that number.
        var amounts = new Dictionary<string, decimal>();
        // Standalone lines are quantity times unit amount, rounded to the currency's minor units.
        foreach (var l in request.Lines.Where(l => l.ParentLineId is null && !parents.Contains(l.LineId)))
            amounts[l.LineId] = Round(l.Quantity * l.UnitAmount, minor, mode);

        foreach (var combo in request.Lines.Where(l => parents.Contains(l.LineId)))
        {
            var parts = request.Lines.Where(l => l.ParentLineId == combo.LineId).ToList();
            var comboTotal = Round(combo.Quantity * combo.UnitAmount, minor, mode);
            // Each part is weighted by its AllocationWeight, or else by its own quantity times
            // unit amount, so the parts sum exactly to the rounded combo total. For example, 10.00
            // with weights 1, 1, 1 at two minor units gives 3.34, 3.33, 3.33.
            var split = Allocate(comboTotal, parts.Select(p => p.AllocationWeight ?? p.Quantity * p.UnitAmount).ToList(), minor);
            for (var i = 0; i < parts.Count; i++) amounts[parts[i].LineId] = split[i];
        }

        // Discounts, after lines, before tax.
        var discounted = lines.ToDictionary(l => l.LineId, _ => 0m);
        foreach (var discount in request.Discounts)
        {
            // Exactly one of Percent and Amount must be set, a percent must be within 0 to 100,
            // and an amount can't be negative. Unlike the earlier checks, this returns at the
            // first bad discount.
            if (!(discount.Percent is not null ^ discount.Amount is not null) || discount.Percent is < 0 or > 100 || discount.Amount < 0)
            {
                return Unusable(rules, policy, inputHash, new[]
                {
                    new TaxIssue(TaxIssueCode.DiscountInvalid, null,
                        $"Discount {discount.DiscountId} must have a percent or an amount."),
                });
            }

            var applies = lines.Where(l => Applies(discount, l, request.Lines)).ToList();
            // Each line's pool is what remains after earlier discounts, so discounts stack in
            // request order.
            var pool = applies.Select(l => amounts[l.LineId] - discounted[l.LineId]).ToList();
            var poolSum = pool.Sum();
            var total = discount.Percent is { } p ? Round(poolSum * p / 100, minor, mode) : discount.Amount!.Value;
            if (total > poolSum)
                return Unusable(rules, policy, inputHash, new[]
                {
                    new TaxIssue(TaxIssueCode.DiscountInvalid, null,
                        $"Discount {discount.DiscountId} ({total}) is larger than what it applies to ({poolSum})."),
                });
            if (total == 0) continue;
            // The discount is split in proportion to the remaining amounts, so each line's share
            // never goes below zero in total.
            var split = Allocate(total, pool, minor);
            for (var i = 0; i < applies.Count; i++) discounted[applies[i].LineId] += split[i];
        }

        // Tax per rate code.
        var results = new List<LineResult>();
        // Lines are grouped by rate code, and each group takes its rate and kind from its first
        // member's rule.
        foreach (var group in lines.GroupBy(l => ruleOf[l.LineId].RateCode))
        {
            var members = group.ToList();
            var rule = ruleOf[members[0].LineId];
            var taxed = members.Select(l => amounts[l.LineId] - discounted[l.LineId]).ToList();
            IReadOnlyList<decimal> taxes;
            // PerLine rounds each line's tax separately. Otherwise the group's sum is taxed once
            // and allocated back. For three lines of 0.03 at 20%, per line gives 0.01 each (0.03
            // total), while per group gives 0.02, split as 0.01, 0.01, 0.00.
            if (policy.Level == VatRoundingLevel.PerLine)
                taxes = taxed.Select(a => TaxOf(a, rule.RatePercent, request.Basis, minor, mode)).ToList();
            else
                taxes = Allocate(TaxOf(taxed.Sum(), rule.RatePercent, request.Basis, minor, mode), taxed, minor);

            for (var i = 0; i < members.Count; i++)
            {
                // On a gross basis, the discounted amount already includes tax, so net is found by
                // subtraction. On a net basis, tax is added on top.
                var net = request.Basis == PriceBasis.Gross ? taxed[i] - taxes[i] : taxed[i];
                var gross = request.Basis == PriceBasis.Gross ? taxed[i] : taxed[i] + taxes[i];
                results.Add(new LineResult(members[i].LineId, rule.RateCode, rule.RatePercent, rule.Kind,
                    amounts[members[i].LineId], discounted[members[i].LineId], net, taxes[i], gross,
                    rule.ExemptionReasonCode));
            }
        }

        // Grouping by rate code changed the order, so results are put back into the input order of
        // the taxed lines.
        var order = lines.Select((l, i) => (l.LineId, i))
            .ToDictionary(x => x.LineId, x => x.i);
        results = results.OrderBy(r => order[r.LineId]).ToList();
        // Totals are kept per rate code, with the highest rate first and ties ordered by ordinal
        // rate code.
        var totals = results.GroupBy(r => r.RateCode)
            .Select(g => new RateTotal(g.Key, g.First().RatePercent, g.First().Kind,
                g.Sum(r => r.Net), g.Sum(r => r.Tax), g.Sum(r => r.Gross)))
            .OrderByDescending(t => t.RatePercent)
            .ThenBy(t => t.RateCode, StringComparer.Ordinal)
            .ToList();

        return new TaxResult(results, totals,
            results.Sum(r => r.Net), results.Sum(r => r.Tax), results.Sum(r => r.Gross),
            rules.Ref, policy.Id, inputHash, Array.Empty<TaxIssue>());
    }

    /// <summary>Scales one line result by a fraction.</summary>
    public static LineResult Scale(LineResult line, decimal fraction, int minorUnits, RoundingMode mode)
    {
        // Gross and tax are rounded independently and net is derived from them, so net plus tax
        // equals gross after scaling.
        var gross = Round(line.Gross * fraction, minorUnits, mode);
        var tax = Round(line.Tax * fraction, minorUnits, mode);
        return line with
        {
            LineAmount = Round(line.LineAmount * fraction, minorUnits, mode),
            AllocatedDiscount = Round(line.AllocatedDiscount * fraction, minorUnits, mode),
            Gross = gross, Tax = tax, Net = gross - tax,
        };
    }

    /// <summary>
    /// Only HalfEven maps to banker's rounding, and any other mode rounds away from zero. For
    /// example, 4.565 becomes 4.56 under HalfEven and 4.57 otherwise.
    /// </summary>
    public static decimal Round(decimal value, int minorUnits, RoundingMode mode)
        => Math.Round(value, minorUnits,
            mode == RoundingMode.HalfEven ? MidpointRounding.ToEven : MidpointRounding.AwayFromZero);

    /// <summary>
    /// Splits a number into exact parts proportional to weights, sliced at the currency's
    /// minor-unit boundary. The biggest remainders get the odd units, lowest
    /// index first. The parts sum to the whole, always.
    /// </summary>
    public static IReadOnlyList<decimal> Allocate(decimal total, IReadOnlyList<decimal> weights, int minorUnits)
    {
        if (weights.Count == 0) return Array.Empty<decimal>();
        // The work is done in whole minor units: for two minor units, the unit is 0.01.
        var unit = 1m / Pow10(minorUnits);
        var weightSum = weights.Sum();
        // When the weights sum to zero, all parts are weighted equally instead.
        var w = weightSum == 0 ? weights.Select(_ => 1m).ToList() : weights.ToList();
        weightSum = weightSum == 0 ? weights.Count : weightSum;
        // The sign is set aside and the magnitude is split, so a negative total splits the same
        // way as a positive one.
        var sign = total < 0 ? -1m : 1m;
        // A total off the unit boundary is first rounded to whole units using Math.Round's default
        // to-even mode.
        var units = Math.Round(Math.Abs(total) / unit);
        var raw = w.Select(wi => units * wi / weightSum).ToList();
        var floored = raw.Select(Math.Floor).ToList();
        // Flooring leaves fewer units than the total has, and the gap is less than the number of
        // weights. Those units go one each to the largest fractional parts.
        var remainder = units - floored.Sum();
        foreach (var i in raw.Select((e, i) => (frac: e - Math.Floor(e), i))
                             .OrderByDescending(x => x.frac).ThenBy(x => x.i)
                             .Take((int)remainder).Select(x => x.i))
            floored[i] += 1;
        return floored.Select(f => sign * f * unit).ToList();
    }

    /// <summary>
    /// Gross-basis tax is extracted from an inclusive amount, so 120 at 20% gives 120 × 20 / 120 =
    /// 20. A zero rate skips rounding entirely.
    /// </summary>
    private static decimal TaxOf(decimal amount, decimal ratePercent, PriceBasis basis, int minor, RoundingMode mode)
        => ratePercent == 0 ? 0 : Round(basis == PriceBasis.Gross
            ? amount * ratePercent / (100 + ratePercent)
            : amount * ratePercent / 100, minor, mode);

    /// <summary>
    /// A null SupplyType or BuyerKind on a row matches anything. Rows matching more of these fields
    /// win, and OrderByDescending is stable, so ties go to the earliest row.
    /// </summary>
    private static TaxRuleRow? Rule(TaxRuleSetVersion rules, string category, TaxRequest request)
        => rules.Rows
            .Where(r => r.CategoryCode == category
                        && (r.SupplyType is null || r.SupplyType == request.SupplyType)
                        && (r.BuyerKind is null || r.BuyerKind == request.BuyerKind))
            .OrderByDescending(r => (r.SupplyType is null ? 0 : 1) + (r.BuyerKind is null ? 0 : 1))
            .FirstOrDefault();

    /// <summary>
    /// Lines scope matches the line's own id or its parent's, so naming a combo reaches its parts.
    /// Any other scope value never applies.
    /// </summary>
    private static bool Applies(DiscountApplication discount, TaxLine line, IReadOnlyList<TaxLine> all)
        => discount.Scope switch
        {
            DiscountScope.Document => true,
            DiscountScope.Lines => discount.LineIds is { } ids
                && (ids.Contains(line.LineId) || (line.ParentLineId is { } p && ids.Contains(p))),
            DiscountScope.Category => line.CategoryCode == discount.CategoryCode,
            _ => false,
        };

    /// <summary>
    /// An unusable result has no lines, no totals and zeros, but it keeps the rule reference,
    /// policy id and hash.
    /// </summary>
    private static TaxResult Unusable(TaxRuleSetVersion rules, RoundingPolicy policy, string hash,
        IReadOnlyList<TaxIssue> issues)
        => new(Array.Empty<LineResult>(), Array.Empty<RateTotal>(), 0, 0, 0,
            rules.Ref, policy.Id, hash, issues);

    /// <summary>
    /// The power is built by repeated decimal multiplication, which keeps it exact as a decimal.
    /// </summary>
    private static decimal Pow10(int n)
    {
        decimal result = 1;
        for (var i = 0; i < n; i++) result *= 10;
        return result;
    }

    /// <summary>
    /// Compact output keeps whitespace out of the hashed text.
    /// </summary>
    private static readonly JsonSerializerOptions HashJson = new() { WriteIndented = false };

    /// <summary>Hashes a request, a rule set's identity and a rounding policy.</summary>
    public static string InputHash(TaxRequest request, TaxRuleSetVersion rules, RoundingPolicy policy)
    {
        // Only the rule set's Ref is hashed, not its rows. The digest is returned as lowercase
        // hex.
        var json = JsonSerializer.Serialize(new { request, rules = rules.Ref, policy }, HashJson);
        return Convert.ToHexString(SHA256.HashData(System.Text.Encoding.UTF8.GetBytes(json))).ToLowerInvariant();
    }
}
