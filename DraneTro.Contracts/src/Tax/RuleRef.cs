namespace DraneTro.Contracts.Tax;

/// <summary>
/// Id, version and content hash of a <see cref="TaxRuleSetVersion"/>.
/// </summary>
public sealed record RuleRef(string RuleSetId, int Version, string ContentHash);
