namespace DraneTro.Contracts.OnlineOrdering;

/// <summary>
/// Outcome of sending a loyalty code by SMS.
/// </summary>
public enum LoyaltyCodeSmsOutcome
{
    /// <summary>
    /// Provider accepted the message.
    /// </summary>
    Sent,

    /// <summary>
    /// SMS is not included in the organization's plan.
    /// </summary>
    NotInPlan,

    /// <summary>
    /// Monthly SMS cap reached.
    /// </summary>
    OverLimit,

    /// <summary>
    /// Unusable mobile number entered.
    /// </summary>
    BadNumber,

    /// <summary>
    /// Nothing resolvable or the send failed.
    /// </summary>
    Failed,
}
