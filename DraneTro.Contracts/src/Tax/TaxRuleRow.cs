namespace DraneTro.Contracts.Tax;

/// <summary>
/// Wire form of a ruleset row, identified by its (<see cref="CategoryCode"/>, <see cref="RateCode"/>) pair.
/// </summary>
public sealed record TaxRuleRow(
    string CategoryCode,
    string RateCode,
    decimal RatePercent,
    RateKind Kind,
    string? SupplyType = null,
    string? BuyerKind = null,
    string? ExemptionReasonCode = null);
