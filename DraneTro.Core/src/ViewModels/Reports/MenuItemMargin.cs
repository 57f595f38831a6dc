namespace DraneTro.Core.ViewModels.Reports;

/// <summary>
/// One row of the CogsViewModel matched-item table — a cost-bearing (BOM-resolved)
/// menu item, plus actual sales revenue when this same item was sold within the
/// matched period (<see cref="HasRevenue"/>). MarginPercent is null when revenue
/// is zero, rather than fabricated.
/// </summary>
/// <param name="OfferItemId">The menu item's OfferItem ID — the stable matching key.</param>
/// <param name="Name">The item's name, sourced from the sales list; empty when there was no revenue match.</param>
/// <param name="TimesSold">How many times the item was sold in the period.</param>
/// <param name="Cost">The item's declared BOM cost, always present.</param>
/// <param name="Revenue">Actual sales revenue for this item over the matched period; zero when unmatched.</param>
/// <param name="HasRevenue">Whether this item was found in the sales list for the period.</param>
public record MenuItemMargin(Guid OfferItemId, string Name, int TimesSold, decimal Cost, decimal Revenue, bool HasRevenue)
{
    /// <summary>
    /// Negative when the declared cost exceeds revenue, and always negative for an item with no
    /// revenue match.
    /// </summary>
    public decimal Margin => Revenue - Cost;

    /// <summary>
    /// With 40 revenue and 10 cost the margin is 30 and this is 75; zero revenue yields null
    /// instead of a division by zero.
    /// </summary>
    public decimal? MarginPercent => Revenue == 0 ? null : Margin / Revenue * 100;

    /// <summary>
    /// Zero sales gives 0 rather than a division error, even if Cost is non-zero.
    /// </summary>
    public decimal CostPerSale => TimesSold == 0 ? 0 : Cost / TimesSold;
}
