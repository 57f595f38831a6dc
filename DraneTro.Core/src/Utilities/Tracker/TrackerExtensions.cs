/*
 * Lets any object log about itself. TrackMethod forwards to the static Tracker method and passes
 * on the caller's member name. TrackMemory builds a report from IMemoryService and hands it to
 * ITrackerService.
 */
using System.Runtime.CompilerServices;
using DraneTro.Core.Helpers;
using DraneTro.Lib.Services.Memory;
using DraneTro.Lib.Extensions;
using DraneTro.Lib.Services;

namespace DraneTro.Core.Utilities.Tracker;

public static class TrackerExtensions
{
    public static void TrackMethod(
        this object? source,
        string? message = null,
        TrackEventPriority eventPriority = TrackEventPriority.None,
        TrackEventStatus eventStatus = TrackEventStatus.None,
        TrackEventAction eventAction = TrackEventAction.None,
        Dictionary<string, string>? properties = null,
        [CallerMemberName] string? member = null)
    {
        Core.Utilities.Tracker.Tracker.TrackMethod(source, message, eventPriority, eventStatus, eventAction, properties,
            member);
    }

    public static void TrackMemory(this object? source, string? message = null, [CallerMemberName] string? member = null)
    {
        var svc = DependencyResolver.TryGetService<IMemoryService>();
        // Returns quietly when the memory service cannot be resolved or is disabled.
        if (svc is null || !svc.IsEnabled) return;

        var sender = source.GetTypeName() + "." + member;
        if (!string.IsNullOrEmpty(message)) sender += " " + message;

        var tracker = DependencyResolver.TryGetService<ITrackerService>();
        // The report goes in as an argument behind a "{0}" format, so braces in it are not read as
        // placeholders.
        tracker?.Log("{0}", svc.BuildReport(sender));
    }
}
