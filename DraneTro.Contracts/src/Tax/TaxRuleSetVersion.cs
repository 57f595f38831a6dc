namespace DraneTro.Contracts.Tax;

/// <summary>
/// Wire form of a versioned rule set. <see cref="IsValidOn"/> semantics: start
/// inclusive, end exclusive — the effective range is
/// <c>[<see cref="ValidFrom"/>, <see cref="ValidTo"/>)</c>; a null <see cref="ValidTo"/> means open-ended.
/// </summary>
public sealed record TaxRuleSetVersion(
    string RuleSetId,
    int Version,
    DateOnly ValidFrom,
    DateOnly? ValidTo,
    string ContentHash,
    IReadOnlyList<TaxRuleRow> Rows)
{
    /// <summary>True if <paramref name="date"/> falls within [<see cref="ValidFrom"/>, <see cref="ValidTo"/>).</summary>
    public bool IsValidOn(DateOnly date)
        => date >= ValidFrom && (ValidTo is null || date < ValidTo.Value);

    /// <summary>
    /// Projects this record into the compact <see cref="RuleRef"/>.
    /// </summary>
    public RuleRef Ref => new(RuleSetId, Version, ContentHash);
}
