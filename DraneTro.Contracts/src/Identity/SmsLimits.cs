namespace DraneTro.Contracts.Identity;

/// <summary>
/// Limits for the monthly SMS sending cap. <c>MaxPerMonth</c> is the highest
/// per-organization value an admin may set.
/// </summary>
public static class SmsLimits
{
    /// <summary>
    /// The upper bound for the per-organization monthly cap, one million.
    /// </summary>
    public const int MaxPerMonth = 1_000_000;
}
