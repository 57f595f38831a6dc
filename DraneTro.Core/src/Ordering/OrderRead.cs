namespace DraneTro.Core.Ordering;

/// <summary>
/// What reading a Check's orders came back as.
/// </summary>
public enum OrderRead
{
    Read,

    /// <summary>
    /// Gone means the Check no longer exists, unlike Unreadable.
    /// </summary>
    Gone,

    Unreadable,
}
