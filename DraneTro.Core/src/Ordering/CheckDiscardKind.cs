namespace DraneTro.Core.Ordering;

/// <summary>
/// What discarding a Check can end up as.
/// </summary>
public enum CheckDiscardKind
{
    /// <summary>
    /// Done is the only outcome in which the Check was actually discarded.
    /// </summary>
    Done,
    HasPaidShares,
    Unreadable,
    Refused,
}
