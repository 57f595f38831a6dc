namespace DraneTro.Core.Utilities.Tracker;

public enum TrackEventAction
{
    None = 0,
    Api = 1,
    Navigation = 2,
    Memory = 3,
    /// <summary>
    /// The gap after Memory keeps these stored numbers stable when the low range grows.
    /// </summary>
    DataBase = 20,
    Deferred = 21,
    SyncListener = 22,
}

public enum TrackEventPriority
{
    None = 0,
    Low = 1,
    /// <summary>
    /// Priority and Status values are stored as numbers, so existing members must keep them.
    /// </summary>
    High = 2,
    Critical = 3,
}

public enum TrackEventStatus
{
    None = 0,
    Info = 1,
    Error = 2,
    Warning = 3,
    Breadcrumb = 4,
    /// <summary>A call the framework makes on its own, such as a finalizer or Dispose.</summary>
    InternalCallback = 5,
}
