namespace DraneTro.Contracts.Reports;

/// <summary>
/// The three rate parameters of the tariff computation for one period:
/// flat fee, threshold and % rate.
/// </summary>
public sealed record AlcoholTariffRates(decimal FixedFee, decimal Threshold, decimal RatePercent);
