using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.OnlineOrdering;

/// <summary>
/// How much a customer gets back when an online order is marked as not collected.
/// </summary>
public enum OnlineNoShowRefund
{
    Full = 1,
    Partial = 2,
    None = 3
}

/// <summary>Whether online ordering currently takes orders.</summary>
public enum OnlineOrderWindowState
{
    /// <summary>
    /// Values start at one, so a default of zero matches no state.
    /// </summary>
    Open = 1,
    BeforeOpening = 2,
    Closed = 3
}

/// <summary>
/// A reason online ordering is not taking orders right now.
/// </summary>
public enum OnlineOrderingStateKind
{
    Paused = 1,
    Busy = 2
}

/// <summary>
/// Where a refund of an online payment stands.
/// </summary>
public enum OnlineRefundStatus
{
    Pending = 1,
    Requested = 2,
    Completed = 3,
    Failed = 4
}

/// <summary>Why an online order was rejected.</summary>
public enum OnlineRejectReason
{
    TooBusy = 1,
    ItemUnavailable = 2,
    Closed = 3,
    OutOfDeliveryArea = 4,
    CustomerUnreachable = 5,
    Other = 6,
    NotAnswered = 7,
    DeliveryUnavailable = 8,
    AgeNotVerified = 9
}

/// <summary>Which Przelewy24 environment payments are sent to.</summary>
public enum P24Environment
{
    Sandbox = 1,
    Production = 2
}
