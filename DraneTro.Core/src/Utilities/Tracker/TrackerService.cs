/*
 * Implements ITrackerService with a Log method that discards every message.
 */
using DraneTro.Lib.Services;

namespace DraneTro.Core.Utilities.Tracker;

public class TrackerService : ITrackerService
{
    public void Log(string message, params object[] args)
    {
    }
}
