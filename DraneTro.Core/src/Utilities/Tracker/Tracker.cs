/*
 * Collects diagnostic events in memory in two lists: header events such as session start and end,
 * kept until a full clear, and a bounded queue of general events. The static helpers build
 * TrackEvent objects and route them to the single Instance. Queue entries first pass configuration
 * filters, then are appended on a thread-pool task under the shared lock. Each stored event is
 * echoed to the console, and a critical or error event in the queue also triggers a snapshot.
 * ToLog renders both lists as text, and a separate counter is updated with Interlocked.
 */
using System.Runtime.CompilerServices;
using System.Text;
using DraneTro.Core.Helpers;
using DraneTro.Lib.Extensions;

namespace DraneTro.Core.Utilities.Tracker;

public class Tracker
{
    /// <summary>
    /// Every static helper writes to this one shared instance.
    /// </summary>
    public static readonly Tracker Instance = new();
    
    private const string NullValue = "<NULL>";
    
    private readonly List<TrackEvent> _headerEvents = [];
    private readonly List<TrackEvent> _queueEvents = [];

    private readonly Lock _locker = new();

    /// <summary>
    /// A public field, so assigning a new configuration switches all filters at once; the flags are
    /// read without taking the lock.
    /// </summary>
    public TrackerConfiguration Configuration = new();

    /// <summary>
    /// Updated only through Interlocked, so concurrent CounterIncrease calls do not lose
    /// increments.
    /// </summary>
    private int _counter;

    public void TrackStartSession() =>
        TrackEventInHeader("Start session",
            eventPriority: TrackEventPriority.High,
            eventStatus: TrackEventStatus.Info,
            eventAction: TrackEventAction.None);

    public void TrackEndSession() =>
        TrackEventInHeader("End session",
            eventPriority: TrackEventPriority.High,
            eventStatus: TrackEventStatus.Info,
            eventAction: TrackEventAction.None);

    public static void TrackApiEvent(
        string message,
        TrackEventPriority eventPriority = TrackEventPriority.None,
        TrackEventStatus eventStatus = TrackEventStatus.None,
        Dictionary<string, string>? properties = null)
    {
        TrackEvent(message,
            eventPriority: eventPriority,
            eventStatus: eventStatus,
            eventAction: TrackEventAction.Api,
            properties: properties);
    }

    public static void TrackNavigationEvent(
        string message,
        TrackEventStatus eventStatus = TrackEventStatus.None,
        Dictionary<string, string>? properties = null)
    {
        TrackEvent(message,
            eventStatus: eventStatus,
            eventAction: TrackEventAction.Navigation,
            properties: properties);
    }

    public static void TrackUnexpectedError(
        string message,
        TrackEventPriority eventPriority = TrackEventPriority.Critical,
        TrackEventAction eventAction = TrackEventAction.None,
        Dictionary<string, string>? properties = null)
    {
        TrackEvent(message,
            eventPriority: eventPriority,
            eventStatus: TrackEventStatus.Error,
            eventAction: eventAction,
            properties: properties);
    }

    public static void TrackWarning(
        string message,
        TrackEventPriority eventPriority = TrackEventPriority.High,
        TrackEventAction eventAction = TrackEventAction.None,
        Dictionary<string, string>? properties = null)
    {
        TrackEvent(message,
            eventPriority: eventPriority,
            eventStatus: TrackEventStatus.Warning,
            eventAction: eventAction,
            properties: properties);
    }

    public static void TrackMethod(
        object? source,
        string? message = null,
        TrackEventPriority eventPriority = TrackEventPriority.None,
        TrackEventStatus eventStatus = TrackEventStatus.None,
        TrackEventAction eventAction = TrackEventAction.None,
        Dictionary<string, string>? properties = null,
        [CallerMemberName] string? member = null)
    {
        var sender = source?.GetTypeName() ?? NullValue;
        // For example, a call from member Save with message "done" gives "<type name>: Save done";
        // a null source gives "<NULL>: Save".
        var finalMessage = $"{sender}: {member}";

        if (message.IsNotEmpty())
        {
            finalMessage += $" {message}";
        }

        TrackEvent(finalMessage,
            eventPriority: eventPriority,
            eventStatus: eventStatus,
            eventAction: eventAction,
            properties: properties);
    }

    public static void TrackEventInHeader(
        string message,
        TrackEventPriority eventPriority = TrackEventPriority.None,
        TrackEventStatus eventStatus = TrackEventStatus.None,
        TrackEventAction eventAction = TrackEventAction.None)
    {
        var trackEvent = new TrackEvent()
        {
            Priority = eventPriority,
            Status = eventStatus,
            Action = eventAction,
            Message = message
        };

        Instance.AddEventInHeader(trackEvent);
    }

    public static void TrackEvent(
        string message,
        TrackEventPriority eventPriority = TrackEventPriority.None,
        TrackEventStatus eventStatus = TrackEventStatus.None,
        TrackEventAction eventAction = TrackEventAction.None,
        Dictionary<string, string>? properties = null)
    {
        var trackEvent = new TrackEvent()
        {
            Priority = eventPriority,
            Status = eventStatus,
            Action = eventAction,
            Message = message,
            Properties = properties
        };

        Instance.AddEventInQueue(trackEvent);
    }

    public static void TrackEventDuration(
        string message,
        ref DateTime timer,
        TrackEventPriority eventPriority = TrackEventPriority.None,
        TrackEventStatus eventStatus = TrackEventStatus.None,
        TrackEventAction eventAction = TrackEventAction.None,
        Dictionary<string, string>? properties = null)
    {
        TrackEvent(
            $"{message} duration: {(DateTime.Now - timer).TotalSeconds} sec",
            eventPriority: eventPriority,
            eventStatus: eventStatus,
            eventAction: eventAction,
            properties: properties);
        timer = DateTime.Now;
    }

    /// <summary>
    /// Without fullClear the session header events survive and only the queue is emptied.
    /// </summary>
    public void Clear(bool fullClear = false)
    {
        lock (_locker)
        {
            if (fullClear)
            {
                _headerEvents.Clear();
            }

            _queueEvents.Clear();
        }
    }

    public string ToLog()
    {
        if (!Configuration.IsEnabled)
        {
            return string.Empty;
        }

        lock (_locker)
        {
            // The flag is off while the text is built, so events that check it during rendering
            // are dropped rather than queued.
            Configuration.IsEnabled = false;
            
            var result = new StringBuilder();

            result.AppendLine("----- Info -----");
            result.AppendLine($"Time: {DateTime.Now:dd/MM/yyyy HH:mm:ss.fff}");

            result.AppendLine("\n----- Head events -----");

            if (_headerEvents.IsNotNullOrEmpty())
            {
                foreach (var item in _headerEvents)
                {
                    result.AppendLine(item.ToString());
                }
            }

            result.AppendLine("\n----- Queue events -----");
            
            if (_queueEvents.IsNotNullOrEmpty())
            {
                foreach (var item in _queueEvents)
                {
                    result.AppendLine(item.ToString());
                }
            }

            Configuration.IsEnabled = true;
            
            return result.ToString();
        }
    }

    public void SendSnapshot(string? message = null)
    {
        if (!Configuration.TrackSnapshotEnabled)
        {
            return;
        }

        if (message.IsEmpty())
        {
            message = "Tracker Snapshot";
        }

        // The event message doubles as the exception message so the report carries it.
        new EventSnapshotException(message).TrackError(message, null, null, false, true);

        // A toast failure is swallowed so it cannot interrupt whoever requested the snapshot.
        try
        {
            StringHelper.ToToast("Report captured: " + message);
        }
        catch (Exception)
        {
            // ignored
        }
    }

    private void AddEventInHeader(TrackEvent trackEvent)
    {
        if (!Configuration.IsEnabled)
        {
            return;
        }
        
        lock (_locker)
        {
            LogEvent(trackEvent);
            _headerEvents.Add(trackEvent);
        }
    }

    private void AddEventInQueue(TrackEvent trackEvent)
    {
        if (!Configuration.IsEnabled)
        {
            return;
        }
        
        // Filters run in order, and any of them drops the event before it reaches the queue.
        if (Configuration.TrackOnlyUiThread && !trackEvent.IsMainThread)
        {
            return;
        }

        // Database events pass only when TrackDatabaseService is on or the event is Critical.
        if (trackEvent.Action == TrackEventAction.DataBase &&
            (!Configuration.TrackDatabaseService && trackEvent.Priority != TrackEventPriority.Critical))
        {
            return;
        }

        if (trackEvent.Action == TrackEventAction.Deferred && !Configuration.TrackDeferredService)
        {
            return;
        }

        if (trackEvent.Action == TrackEventAction.SyncListener &&
            !Configuration.TrackSyncListenerService)
        {
            return;
        }

        // API errors always pass; other API events need TrackHttpRequest.
        if (trackEvent.Action == TrackEventAction.Api &&
            trackEvent.Status != TrackEventStatus.Error &&
            !Configuration.TrackHttpRequest)
        {
            return;
        }

        // Storing happens on a thread-pool task, so the caller returns before the event is stored,
        // and queue order can differ from call order.
        Task.Run(() =>
        {
            lock (_locker)
            {
                _queueEvents.Add(trackEvent);

                // With a capacity of 300 the queue grows to 451 entries, then the oldest 300 are
                // removed, leaving 151.
                if (_queueEvents.Count > Configuration.QueueCapacity * 1.5)
                {
                    _queueEvents.RemoveRange(0, Configuration.QueueCapacity);
                }
                
                LogEvent(trackEvent);

                // Snapshots are only sent when TrackSnapshotEnabled is on; SendSnapshot returns
                // early otherwise.
                if (trackEvent.Priority is TrackEventPriority.Critical || trackEvent.Status is TrackEventStatus.Error)
                {
                    SendSnapshot(trackEvent.Message);
                }
            }
        });
    }

    private static void LogEvent(TrackEvent trackEvent)
    {
        var eventMessage = trackEvent.ToString();
        Console.WriteLine($"[ZennoVex]{eventMessage}");
    }

    public void CounterReset()
    {
        Interlocked.Exchange(ref _counter, 0);
    }

    public void CounterIncrease(int increment)
    {
        Interlocked.Add(ref _counter, increment);
    }

    public void CounterTrack(string? message = null)
    {
        // Reading and resetting in one atomic step keeps increments made in between from being
        // lost.
        var value = Interlocked.Exchange(ref _counter, 0);
        // Goes through the TrackMethod extension with the tracker as source, so a count of 5 and
        // message "x" logs "<tracker type>: CounterTrack CounterTrack: 5 x".
        Instance.TrackMethod($"CounterTrack: {value} {message}");
    }
}
