/*
 * Holds the switches and limits Tracker reads for every event. Tracking itself starts enabled,
 * while every optional category and snapshots start off.
 */
namespace DraneTro.Core.Utilities.Tracker;

public class TrackerConfiguration
{
    private const int MinQueueCapacity = 100;
    private const int RecommendedQueueCapacity = 300;

    /// <summary>
    /// The getter enforces a floor, so setting 50 reads back as 100; the default is 300.
    /// </summary>
    public int QueueCapacity { get => Math.Max(field, MinQueueCapacity); set; } = RecommendedQueueCapacity;
    
    public bool IsEnabled { get; set; } = true;

    public bool IsDebugMode { get; set; }

    public bool RestServiceDeepLog { get; set; }

    public bool ShowAlertDebug { get; set; }

    public bool TrackHttpRequest { get; set; } = false;

    public bool TrackFailedHttpRequest { get; set; } = false;

    public bool TrackDeferredService { get; set; } = false;

    public bool TrackDatabaseService { get; set; } = false;

    public bool TrackSyncListenerService { get; set; } = false;

    public bool TrackOnlyUiThread { get; set; } = false;

    public bool TrackHandledError { get; set; } = false;
    
    public bool TrackSnapshotEnabled { get; set; } = false;
}
