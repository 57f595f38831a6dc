namespace DraneTro.Contracts.Common;

/// <summary>
/// Phone number comparison that survives the formatting a person puts in by hand.
///
/// The same number arrives as a bare local number, a national number with an area
/// code, or the same number typed again with spaces, dashes or brackets.
///
/// This is the one place the rule lives.
/// </summary>
public static partial class PhoneNormalizer
{
    /// <summary>How many trailing digits identify a subscriber once any country code has gone.</summary>
    public const int SignificantDigits = 9;

    /// <summary>
    /// Two numbers name the same subscriber when their normalised forms agree.
    /// An empty value never matches, so a booking without a phone can't collide
    /// with one that has one.
    /// </summary>
    public static bool Matches(string? a, string? b)
    {
        // Normalize is applied to both sides, so formatting differences between the two inputs do
        // not matter.
        var left = Normalize(a);
        // When a is null or normalises to null, the result is false even if b is also null.
        return left is not null && left == Normalize(b);
    }
}
