namespace DraneTro.Core.Ordering;

/// <summary>
/// The outcome of revising a pre-checked Check.
/// </summary>
public enum PrecheckReviseStatus
{
    Revised,
    Gone,
    Refused,
    /// <summary>
    /// Unreachable means no answer came back, as opposed to Refused.
    /// </summary>
    Unreachable,
}
