namespace DraneTro.Contracts.OnlineOrdering;

/// <summary>
/// The transactional email kinds sent to online-ordering guests.
/// </summary>
public enum OnlineGuestEmail
{
    /// <summary>
    /// The order reached a new fulfillment state.
    /// </summary>
    StateChanged,

    /// <summary>
    /// The order was just created.
    /// </summary>
    Created,

    /// <summary>
    /// The order was confirmed paid.
    /// </summary>
    PaymentReceived,

    /// <summary>
    /// The order was paid after it had already been cancelled.
    /// </summary>
    PaidTooLate,
}
