namespace DraneTro.Contracts.Public;

/// <summary>
/// Which channel a public menu item is shown on.
/// </summary>
public enum PublicMenuChannel
{
    /// <summary>
    /// Zero is Any, so an item with no channel set shows on every channel.
    /// </summary>
    Any = 0,
    QrMenu = 1,
    Online = 2,
}
