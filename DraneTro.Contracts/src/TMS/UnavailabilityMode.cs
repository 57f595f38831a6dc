namespace DraneTro.Contracts.TMS;

/// <summary>
/// How a resource's unavailability repeats.
/// </summary>
public enum UnavailabilityMode
{
    /// <summary>Unavailable for the whole period the block was set.</summary>
    Always = 0,

    /// <summary>
    /// Unavailable on a date range, repeating every year.
    /// </summary>
    DateRange = 1,

    /// <summary>
    /// Unavailable during a daily time range, repeating on the given days.
    /// </summary>
    TimeRange = 2,
}
