namespace DraneTro.Core.Utilities.Tracker;

/// <summary>
/// Marker type that lets snapshot reports be told apart from real exceptions.
/// </summary>
public class EventSnapshotException(string message) : Exception(message);
