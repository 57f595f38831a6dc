namespace DraneTro.Contracts.OnlineOrdering;

/// <summary>
/// Why the guest-facing portal is closed at the moment of a submit attempt.
/// </summary>
public enum OnlineClosedReason
{
    /// <summary>
    /// Online ordering is switched off.
    /// </summary>
    Disabled = 1,

    /// <summary>
    /// <c>OnlineAcceptingOrders</c> is off.
    /// </summary>
    Paused = 2,

    /// <summary>
    /// Outside the configured online hours.
    /// </summary>
    OutsideHours = 3,

    /// <summary>
    /// The next window to open starts more than 15 minutes away.
    /// </summary>
    NotYetTakingOrders = 4,

    /// <summary>
    /// Today's last-orders cutoff has passed.
    /// </summary>
    LastOrdersPassed = 5,
}
