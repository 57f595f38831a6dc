/*
 * Immutable record holding a tax calculation's line results, per-rate totals, net, tax and gross
 * amounts, and issues.
 */
using System.Collections.Generic;

namespace DraneTro.Contracts.Tax;

public sealed record TaxResult(
    IReadOnlyList<LineResult> Lines,
    IReadOnlyList<RateTotal> Totals,
    decimal Net,
    decimal Tax,
    decimal Gross,
    RuleRef Rules,
    string RoundingPolicyId,
    string InputHash,
    IReadOnlyList<TaxIssue> Issues)
{
    /// <summary>
    /// Any single issue makes the result unusable.
    /// </summary>
    public bool IsUsable => Issues.Count == 0;
}
