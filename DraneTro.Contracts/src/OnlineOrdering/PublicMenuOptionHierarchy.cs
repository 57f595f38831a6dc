namespace DraneTro.Contracts.OnlineOrdering;

/// <summary>
/// Where an online order stands.
/// </summary>
public enum OnlineOrderState
{
    /// <summary>Placed, but the payment process has not reported back yet.</summary>
    AwaitingPayment = 1,

    /// <summary>
    /// Paid or not needing payment, and waiting for the restaurant to accept.
    /// </summary>
    AwaitingAcceptance = 2,

    /// <summary>Accepted.</summary>
    Accepted = 3,

    /// <summary>Ready.</summary>
    Ready = 4,

    /// <summary>
    /// Only delivery orders pass through this state.
    /// </summary>
    OutForDelivery = 5,

    /// <summary>
    /// Handed to the customer.
    /// </summary>
    Completed = 6,

    /// <summary>Declined.</summary>
    Rejected = 7,

    /// <summary>The restaurant did not decide in time.</summary>
    Expired = 8,

    /// <summary>The customer did not collect the order.</summary>
    NotCollected = 9,
}
/// <summary>
/// How the customer chose to pay for an online order.
/// </summary>
public enum OnlinePaymentChoice
{
    /// <summary>Pay now by card or BLIK — gated on Przelewy24 actually taking the payment.</summary>
    Online = 1,

    /// <summary>Cash, to the driver or at the counter.</summary>
    Cash = 2,

    /// <summary>Card, to the driver or at the counter.</summary>
    Card = 3
}
/// <summary>
/// State of an online payment registration with the processor.
/// </summary>
public enum OnlinePaymentStatus
{
    /// <summary>Registered with the processor, the customer has not paid.</summary>
    Registered = 1,

    /// <summary>
    /// Failed, unlike Expired, is not marked as ready for a fresh registration.
    /// </summary>
    Paid = 2,
    Failed = 3,

    /// <summary>The customer walked away. Safe to open a fresh registration.</summary>
    Expired = 4
}
