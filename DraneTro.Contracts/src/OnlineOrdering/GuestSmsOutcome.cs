namespace DraneTro.Contracts.OnlineOrdering;

/// <summary>
/// Outcome of the guest-facing transactional SMS.
/// </summary>
public enum GuestSmsOutcome
{
    /// <summary>
    /// Sending is the in-flight state before Sent or Failed.
    /// </summary>
    Sending = 1,
    Sent = 2,
    Failed = 3,
    OverLimit = 4,
}
