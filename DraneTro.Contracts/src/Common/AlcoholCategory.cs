namespace DraneTro.Contracts.Common;

/// <summary>
/// Alcohol category of a menu line: A, B, C, plus "non-alcoholic" as a
/// pseudo-category for lines whose alcohol percentage is at most 0.5%.
/// </summary>
public enum AlcoholCategory
{
    /// <summary>Non-alcoholic (≤ 0.5% ABV).</summary>
    NonAlcoholic = 0,
    /// <summary>Category A (0.5% &lt; ABV ≤ 4.5%).</summary>
    A = 1,
    /// <summary>Category B (4.5% &lt; ABV ≤ 18%).</summary>
    B = 2,
    /// <summary>Category C (ABV &gt; 18%).</summary>
    C = 3,
}

/// <summary>
/// Helpers for classifying a menu line to its alcohol category.
/// </summary>
public static class AlcoholCategories
{
    /// <summary>Upper bound for the non-alcoholic category (inclusive).</summary>
    public const decimal NonAlcoholicMaxPercent = 0.5m;
    /// <summary>Upper bound for category A (inclusive).</summary>
    public const decimal CategoryAMaxPercent = 4.5m;
    /// <summary>Upper bound for category B (inclusive).</summary>
    public const decimal CategoryBMaxPercent = 18m;

    /// <summary>
    /// Classify a line by its alcohol-by-volume percentage (0–100).
    /// Returns <c>null</c> for non-alcoholic lines (so the caller can
    /// decide whether to drop them from the category breakdown or key
    /// them on <see cref="AlcoholCategory.NonAlcoholic"/>).
    /// </summary>
    public static AlcoholCategory? ForStrength(decimal percent) => percent switch
    {
        <= 0.5m => null,
        <= 4.5m => AlcoholCategory.A,
        <= 18m => AlcoholCategory.B,
        _ => AlcoholCategory.C,
    };
}
