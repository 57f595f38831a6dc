namespace DraneTro.PrintAgent.Lan;

/// <summary>The kind of a LAN frame.</summary>
public enum LanMessageKind : byte
{
    /// <summary>
    /// Values are sent as a byte on the wire, so existing numbers must not change.
    /// </summary>
    PinCheckRequest = 1,
    PinCheckResponse = 2,
    DiscoverRequest = 3,
    DiscoverResponse = 4,
    PingRequest = 5,
    PingResponse = 6,
    KitchenPrintRequest = 7,
    KitchenPrintResponse = 8,
}

/// <summary>Why the agent declines a frame without answering.</summary>
public enum LanDropReason
{
    /// <summary>
    /// A dropped frame gets no reply at all.
    /// </summary>
    NoList,
    Unreadable,
    Stale,
    Replayed,
}

/// <summary>The agent's verdict on one PIN.</summary>
public enum LanPinOutcome
{
    Ok,
    WrongPin,
    LockedOut,
    Expired,
    NotListed,
    NoList,
}
