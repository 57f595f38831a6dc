namespace DraneTro.Contracts.Order;

/// <summary>What staff decided about an order that needs an age check.</summary>
public enum AgeCheckDecision
{
    /// <summary>
    /// Removing the adult items keeps the rest of the order instead of rejecting it.
    /// </summary>
    Approve = 1,
    RemoveAdultItems = 2,
    Reject = 3,
}

/// <summary>Where the age check of an order stands.</summary>
public enum AgeCheckState
{
    /// <summary>
    /// Zero is the default, so an order with no stored decision counts as not needing a check.
    /// </summary>
    NotRequired = 0,
    Pending = 1,
    Approved = 2,
    AdultItemsRemoved = 3,
    Rejected = 4,
}
