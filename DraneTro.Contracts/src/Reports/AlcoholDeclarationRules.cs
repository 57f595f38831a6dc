using System.Collections.Generic;

namespace DraneTro.Contracts.Reports;

/// <summary>
/// Decides only from the facts record; it reads nothing else.
/// </summary>
public static class AlcoholDeclarationRules
{
    /// <summary>
    /// Keep <see cref="AlcoholDeclarationBlock.UnmarkedNotReviewed"/>,
    /// <see cref="AlcoholDeclarationBlock.RefundsNotReviewed"/>,
    /// <see cref="AlcoholDeclarationBlock.CatalogUnavailable"/>,
    /// <see cref="AlcoholDeclarationBlock.SoldWithoutPermit"/>,
    /// <see cref="AlcoholDeclarationBlock.PermitAttributionUnresolved"/>,
    /// <see cref="AlcoholDeclarationBlock.PointOfSaleNotConfirmed"/>,
    /// <see cref="AlcoholDeclarationBlock.ReturnPolicyNotConfirmed"/> and
    /// <see cref="AlcoholDeclarationBlock.PointOfSaleNotAttested"/> as separate blocks.
    /// They say different things — such as "you have not looked at this" and "we could not see
    /// the catalog" — and merging them says the first one to every operator whose catalog they
    /// never fully maintained.
    /// </summary>
    public static IReadOnlyList<AlcoholDeclarationBlock> Blocks(AlcoholDeclarationFacts facts)
    {
        // Each unmet condition adds its own block, in a fixed order, so a fully ready declaration
        // returns an empty list.
        var blocks = new List<AlcoholDeclarationBlock>();

        if (!facts.CalendarYear)
        {
            blocks.Add(AlcoholDeclarationBlock.NotACalendarYear);
        }

        if (!facts.ProfileKnown)
        {
            blocks.Add(AlcoholDeclarationBlock.ProfileUnavailable);
        }

        if (!facts.TimeZoneKnown)
        {
            blocks.Add(AlcoholDeclarationBlock.TimeZoneUnknown);
        }

        if (facts.CatalogUnavailable)
        {
            blocks.Add(AlcoholDeclarationBlock.CatalogUnavailable);
        }

        // Zero unmarked lines or zero refund anomalies need no review flag, so an empty finding
        // never blocks.
        if (facts.UnmarkedCount > 0 && !facts.UnmarkedReviewed)
        {
            blocks.Add(AlcoholDeclarationBlock.UnmarkedNotReviewed);
        }

        if (facts.RefundAnomalyCount > 0 && !facts.RefundsReviewed)
        {
            blocks.Add(AlcoholDeclarationBlock.RefundsNotReviewed);
        }

        // A null plan raises neither permit block, so missing fee data never stops the declaration
        // here.
        if (facts.Plan?.HasSoldWithoutPermit ?? false)
        {
            blocks.Add(AlcoholDeclarationBlock.SoldWithoutPermit);
        }

        if (facts.Plan?.HasUnresolvedAttribution ?? false)
        {
            blocks.Add(AlcoholDeclarationBlock.PermitAttributionUnresolved);
        }

        // Both point-of-sale blocks are never raised together: an unconfirmed single place of sale
        // hides the missing attestation, so the operator first answers the setting and only then
        // is asked to attest it.
        if (facts.ProfileKnown && !facts.Profile.SinglePointOfSale)
        {
            blocks.Add(AlcoholDeclarationBlock.PointOfSaleNotConfirmed);
        }
        else if (facts.ProfileKnown && !facts.PointOfSaleAttested)
        {
            blocks.Add(AlcoholDeclarationBlock.PointOfSaleNotAttested);
        }

        if (!facts.ReturnPolicyConfirmed)
        {
            blocks.Add(AlcoholDeclarationBlock.ReturnPolicyNotConfirmed);
        }

        return blocks;
    }
}
