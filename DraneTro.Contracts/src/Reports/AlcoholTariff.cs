using DraneTro.Contracts.Common;

namespace DraneTro.Contracts.Reports;

/// <summary>
/// A single product tariff: the fixed fee and the turnover threshold for low-strength drinks and for spirits,
/// together with the percentage charged on sales above the threshold.
/// <see cref="LegalSource"/> names the act the fee is charged under.
/// </summary>
public sealed record AlcoholTariff(
    string Id,
    int FeeYearFrom,
    int? FeeYearTo,
    AlcoholTariffStatus Status,
    string LegalSource,
    AlcoholTariffRates LowStrength,
    AlcoholTariffRates Spirits
)
{
    /// <summary>
    /// Only category C is charged at the spirits rates; every other category falls back to the
    /// low-strength rates.
    /// </summary>
    public AlcoholTariffRates For(AlcoholCategory category)
        => category == AlcoholCategory.C ? Spirits : LowStrength;

    /// <summary>
    /// A null FeeYearTo leaves the range open upwards; both ends are inclusive.
    /// </summary>
    public bool Covers(int feeYear) => feeYear >= FeeYearFrom && (FeeYearTo is null || feeYear <= FeeYearTo);
}

/// <summary>
/// The tariffs, and the one that applies.
/// </summary>
public static class AlcoholTariffs
{
    /// <summary>
    /// The enacted tariff, open-ended in both directions.
    /// </summary>
    public static readonly AlcoholTariff Current = new(
        Id: "PL-UWT-2023-2151",
        FeeYearFrom: 0,
        FeeYearTo: null,
        Status: AlcoholTariffStatus.Enacted,
        LegalSource: "Dz.U. 2023 poz. 2151, art. 11¹ ust. 2 i 5",
        LowStrength: new AlcoholTariffRates(FixedFee: 525m, Threshold: 37_500m, RatePercent: 1.4m),
        Spirits: new AlcoholTariffRates(FixedFee: 2100m, Threshold: 77_000m, RatePercent: 2.7m)
    );

    /// <summary>
    /// The pending tariff from fee year 2027 on. It raises the fixed fees and the rates; the thresholds stay
    /// as they are.
    /// </summary>
    public static readonly AlcoholTariff SenatePrint877 = new(
        Id: "PL-SENATE-877-2027",
        FeeYearFrom: 2027,
        FeeYearTo: null,
        Status: AlcoholTariffStatus.Pending,
        LegalSource: "druk senacki nr 877 (ustawa uchwalona przez Sejm 8 października 2026 r., nieopublikowana)",
        LowStrength: new AlcoholTariffRates(FixedFee: 1050m, Threshold: 37_500m, RatePercent: 1.9m),
        Spirits: new AlcoholTariffRates(FixedFee: 4200m, Threshold: 77_000m, RatePercent: 3.2m)
    );

    /// <summary>
    /// Ordered by FeeYearFrom ascending.
    /// </summary>
    public static readonly IReadOnlyList<AlcoholTariff> All = [Current, SenatePrint877];

    /// <summary>
    /// The enacted tariff a permit for that year is charged by; pending tariffs are never chosen here.
    /// </summary>
    public static AlcoholTariff EnactedFor(int feeYear) => EnactedFor(feeYear, All);

    /// <summary>
    /// Same as above, over the given table; of the enacted tariffs covering the year, the latest one wins.
    /// </summary>
    public static AlcoholTariff EnactedFor(int feeYear, IReadOnlyList<AlcoholTariff> tariffs)
        => tariffs
            .Where(t => t.Status is AlcoholTariffStatus.Enacted && t.Covers(feeYear))
            .OrderByDescending(t => t.FeeYearFrom)
            .First();

    /// <summary>
    /// The pending tariff that would supersede the enacted one for the given year, or <c>null</c> when
    /// no such tariff covers it.
    /// </summary>
    public static AlcoholTariff? PendingFor(int feeYear) => PendingFor(feeYear, All);

    /// <summary>
    /// Only a pending tariff starting later than the enacted one counts, so one that begins at or
    /// before the enacted start is ignored. Throws when no enacted tariff covers the year, since
    /// EnactedFor uses First.
    /// </summary>
    public static AlcoholTariff? PendingFor(int feeYear, IReadOnlyList<AlcoholTariff> tariffs)
    {
        // The enacted lookup runs first so the pending candidates can be compared with its start
        // year.
        var enacted = EnactedFor(feeYear, tariffs);
        return tariffs
            .Where(t => t.Status is AlcoholTariffStatus.Pending && t.Covers(feeYear) && t.FeeYearFrom > enacted.FeeYearFrom)
            .OrderByDescending(t => t.FeeYearFrom)
            .FirstOrDefault();
    }

    /// <summary>
    /// Returns null for an unknown id; with duplicate ids the first in All wins.
    /// </summary>
    public static AlcoholTariff? ById(string id) => All.FirstOrDefault(t => t.Id == id);
}

/// <summary>
/// What a permit costs. Up to and including the threshold the fixed fee is due; above it, the rate on the
/// sales value instead.
/// </summary>
public static class AlcoholPermitFee
{
    /// <summary>
    /// The surcharge for a late filing, as a percentage of the fixed fee.
    /// </summary>
    public const decimal LateFilingSurchargePercent = 30m;

    /// <summary>
    /// IsPercentage tells whether Fee came from the rate on sales or is the fixed fee.
    /// </summary>
    public sealed record Estimate(
        decimal Fee,
        bool IsPercentage,
        decimal Threshold,
        decimal FixedFee,
        decimal RatePercent
    );

    /// <summary>
    /// At exactly the threshold the fixed fee still applies. Example: low-strength sales of 40,000
    /// at 1.4% give a fee of 560.00, while 37,500 gives 525.
    /// </summary>
    public static Estimate For(AlcoholCategory category, decimal salesValue, AlcoholTariff tariff)
    {
        var rates = tariff.For(category);
        // The threshold and percentage are always returned alongside the fee so the caller can
        // show how it was reached.
        if (salesValue <= rates.Threshold)
            return new Estimate(rates.FixedFee, false, rates.Threshold, rates.FixedFee, rates.RatePercent);

        return new Estimate(
            Round(salesValue * rates.RatePercent / 100m),
            true,
            rates.Threshold,
            rates.FixedFee,
            rates.RatePercent
        );
    }

    /// <summary>
    /// The surcharge for a late filing, computed from the category's fixed fee.
    /// </summary>
    public static decimal LateFilingSurcharge(AlcoholCategory category, AlcoholTariff tariff)
        => Round(tariff.For(category).FixedFee * LateFilingSurchargePercent / 100m);

    /// <summary>
    /// Rounds to two decimals with halves going away from zero, so 12.345 becomes 12.35 and not the
    /// banker's 12.34.
    /// </summary>
    internal static decimal Round(decimal value) => decimal.Round(value, 2, MidpointRounding.AwayFromZero);
}
