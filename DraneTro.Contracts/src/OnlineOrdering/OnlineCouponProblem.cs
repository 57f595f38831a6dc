namespace DraneTro.Contracts.OnlineOrdering;

/// <summary>
/// Problem with a coupon a guest entered on the ordering portal.
/// </summary>
public enum OnlineCouponProblem
{
    /// <summary>
    /// No coupon with that code in this organization.
    /// </summary>
    NotFound = 0,

    /// <summary>
    /// The discount itself is switched off.
    /// </summary>
    Inactive,

    /// <summary>
    /// <c>ValidFrom</c> is still in the future.
    /// </summary>
    NotStarted,

    /// <summary>
    /// <c>ValidUntil</c> has passed.
    /// </summary>
    Expired,

    /// <summary>
    /// The discount's consumption cap is exhausted.
    /// </summary>
    UsedUp,

    /// <summary>
    /// The coupon does not apply to online orders.
    /// </summary>
    NotOnline,

    /// <summary>
    /// The coupon's type does not apply to this order.
    /// </summary>
    NotApplicable,
}
