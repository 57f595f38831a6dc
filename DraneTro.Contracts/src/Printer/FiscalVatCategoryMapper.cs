/*
 * Maps a nullable VAT percentage to one of four fiscal printer letters, with a Try form that
 * reports failure, a throwing form built on it, and a helper listing rates that cannot be mapped.
 */
namespace DraneTro.Contracts.Printer;

public static class FiscalVatCategoryMapper
{
    /// Returns false when the rate has no fiscal letter (caller must
    /// surface the error).
    public static bool TryFromTaxRate(decimal? taxRatePercent, out FiscalVatCategory category)
    {
        switch (taxRatePercent)
        {
            // A missing rate is treated as the 23% rate, A23.
            case null:
                category = FiscalVatCategory.A23;
                return true;
            case 0m:
                category = FiscalVatCategory.D0;
                return true;
            case 5m:
                category = FiscalVatCategory.C5;
                return true;
            case 8m:
                category = FiscalVatCategory.B8;
                return true;
            case 23m:
                category = FiscalVatCategory.A23;
                return true;
            // Any other rate, such as 7, sets category to its default and returns false.
            default:
                category = default;
                return false;
        }
    }

    /// <summary>
    /// Nulls always map, so only non-null rates reach Value; for example {7, null, 3, 7} yields [3,
    /// 7].
    /// </summary>
    public static IReadOnlyList<decimal> UnmappedRates(IEnumerable<decimal?> taxRates)
    {
        return taxRates
            .Where(r => !TryFromTaxRate(r, out _))
            .Select(r => r!.Value)
            .Distinct()
            .OrderBy(r => r)
            .ToList();
    }

    public static FiscalVatCategory FromTaxRate(decimal? taxRatePercent)
    {
        if (!TryFromTaxRate(taxRatePercent, out var category))
            throw new InvalidOperationException(
                $"VAT rate {taxRatePercent:0.##}% has no letter on the fiscal printer (A 23%, B 8%, C 5%, D 0%).");
        return category;
    }
}
