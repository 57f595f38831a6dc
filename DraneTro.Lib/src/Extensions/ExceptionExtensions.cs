/*
 * Gives exceptions a TrackError extension, which MainThreadDispatcher calls on each
 * non-cancellation exception caught from its action.
 */
using System.Collections.Generic; 
using System.Diagnostics.CodeAnalysis;

namespace DraneTro.Lib.Extensions;

public static class ExceptionExtensions
{
    [SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "<Pending>")]
    public static void TrackError(this System.Exception self, string message = null, Dictionary<string, string> properties = null, Dictionary<string, string> attachmentLogs = null, bool isTrackLog = false, bool isClearTracker = false)
    {
        // An extension method can run with a null receiver, so a null exception returns here
        // without throwing.
        if (self == null)
        {
            return;
        }
    }
}
