using DraneTro.Contracts.Reports;

namespace DraneTro.Core.ViewModels.Reports;

/// <summary>
/// Aggregated Guest Spend figures over a set of date buckets — total orders and
/// guests across the period, total revenue, and the two derived ratios: average
/// spend per guest and guests per order. Zero when no orders were recorded.
/// </summary>
public sealed record GuestSpendSummary(int Orders, int Guests, decimal Revenue)
{
    /// <summary>
    /// Sums the per-bucket counts and revenue; the two ratios are derived from that
    /// single pooled total rather than from each bucket's own ratio. A null input
    /// yields an all-zero summary.
    /// </summary>
    public static GuestSpendSummary From(IEnumerable<GuestSpendPointDto>? points)
    {
        // Materializing once lets the three sums run over a single pass of the source instead of
        // enumerating it three times.
        var buckets = points?.ToList() ?? [];
        return new GuestSpendSummary(
            buckets.Sum(p => p.OrderCount),
            buckets.Sum(p => p.GuestCount),
            buckets.Sum(p => p.Revenue));
    }

    /// <summary>Average spend per guest; zero when there are no guests recorded.</summary>
    public decimal AvgPerGuest => Guests > 0 ? Revenue / Guests : 0m;

    /// <summary>Guests-per-order ratio; zero when there are no orders recorded.</summary>
    public decimal GuestsPerOrder => Orders > 0 ? (decimal)Guests / Orders : 0m;
}
