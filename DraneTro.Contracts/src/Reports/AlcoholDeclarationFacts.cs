namespace DraneTro.Contracts.Reports;

/// <summary>
/// Everything the declaration decision rests on, in one record. The inputs are the existing
/// reports output — the decision adds no query of its own, so what was decided is exactly
/// what the report showed next to it.
/// </summary>
/// <param name="ProfileKnown">
/// Whether the statutory settings were readable at all. A read that failed must not be
/// mistaken for a default that was never set — that would print "unset, choose an answer"
/// on the first screen of an operator who has already filled 33a.
/// </param>
/// <param name="PointOfSaleAttested">
/// Whether the single place of sale has been affirmed in software, as distinct from the
/// warehouse categories existing in the catalog and the stock and price books being kept
/// apart. This can never be inferred — an operator may keep two registers with both
/// channels — so the question is asked directly and the gate stays until it is answered.
/// </param>
public sealed record AlcoholDeclarationFacts(
    bool CatalogUnavailable,
    int UnmarkedCount,
    bool UnmarkedReviewed,
    int RefundAnomalyCount,
    bool RefundsReviewed,
    AlcoholFeePlan Plan,
    AlcoholDeclarationProfile Profile,
    bool ProfileKnown = true,
    bool TimeZoneKnown = true,
    bool CalendarYear = true,
    bool PointOfSaleAttested = true,
    bool ReturnPolicyConfirmed = true);
