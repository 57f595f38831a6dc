using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Text;
using DraneTro.Lib.Extensions;
using DraneTro.Lib.Helpers;
using DraneTro.Lib.Services;
using DraneTro.Lib.Services.Memory;

using DraneTro.Core.Helpers;
using DraneTro.Core.Utilities.Tracker;

namespace DraneTro.Core.Services.Memory;

/// <summary>
/// Process memory telemetry and viewmodel leak detection.
/// </summary>
/// <remarks>
/// <para>
/// Managed figures come from the GC itself (<c>GC.GetTotalMemory</c>,
/// <c>GC.GetGCMemoryInfo</c>, <c>GC.GetTotalAllocatedBytes</c>); native, process and
/// headroom figures come from an optional platform probe.
/// </para>
///
/// <para>
/// Reporting is switched on and off by configuration at runtime. There is no
/// DEBUG/RELEASE switch.
/// </para>
///
/// <para>
/// Leak detection is two independent mechanisms:
/// </para>
/// <list type="number">
///   <item>
///     <term><see cref="Watch"/> (weak references).</term>
///     <description>
///     Disposed objects that are still reachable after a collection are reported as
///     leak suspects.
///     </description>
///   </item>
///   <item>
///     <term><see cref="TrackInstance"/> (type census).</term>
///     <description>
///     Live and allocated instance counts per kind and per type.
///     </description>
///   </item>
/// </list>
/// </remarks>
public sealed class MemoryService : IMemoryService, IDisposable
  {
  /// <summary>
  /// Caps the "Live by type" row; with 20 live types the row lists 16 and ends "(+4 more)".
  /// </summary>
  private const int LiveTypeLimit = 16;

  private readonly MemoryLeakWatcher _watcher = new();
  private readonly MemoryInstanceCensus _census = new();

  /// <summary>
  /// Serialises reports. Two navigations can fire within a few milliseconds of each
  /// other, and each of those reports forces a collection; interleaving two of them
  /// would also interleave their <c>_last</c> bookkeeping and produce deltas that are
  /// wrong but look real.
  /// </summary>
  private readonly SemaphoreSlim _reportGate = new(1, 1);

  [AllowNull]
  [MaybeNull]
  private IConfigService _configService;

  [AllowNull]
  [MaybeNull]
  private ITrackerService _trackerService;

  /// <summary>
  /// Resolved lazily because some app hosts do not register a native probe at all,
  /// and a missing optional service must read as "managed only", not as an exception.
  /// </summary>
  private INativeMemoryProbe? _probe;

  private bool _probeResolved;

  private MemorySnapshot _last;

  private long _payloadBytes;

  private int _payloadRequests;

  private InterlockedBool _isDisposed;

  /// <summary>Lazily resolved; never a constructor argument.</summary>
  private IConfigService ConfigService => DependencyResolver.GetService(ref _configService);

  private ITrackerService TrackerService => DependencyResolver.GetService(ref _trackerService);

  /// <summary>
  /// Re-read from configuration on EVERY use, deliberately: flipping the flag in
  /// Settings must take effect on the running process, not at the next launch.
  /// </summary>
  public bool IsEnabled
    {
    get
      {
      try
        {
      return !_isDisposed && ConfigService.TrackMemory;
      }
    catch
        {
      // Config can be unavailable during the first moments of startup and during
      // tests; "off" is the only safe answer, and it never throws into a caller.
      return false;
    }
  }
  }

  /// <inheritdoc />
  public MemorySnapshot Last => _last;

  /// <inheritdoc />
  public MemorySnapshot Capture()
    {
    var gc = GC.GetGCMemoryInfo();
    var probe = ResolveProbe();

    return new MemorySnapshot
      {
      Timestamp = DateTime.Now,
      ManagedBytes = GC.GetTotalMemory(forceFullCollection: false),
      CommittedBytes = gc.TotalCommittedBytes,
      AllocatedBytes = GC.GetTotalAllocatedBytes(precise: false),
      NativeBytes = Read(() => probe?.NativeBytes ?? 0L),
      ProcessBytes = Read(() => probe?.ProcessBytes ?? 0L),
      AvailableBytes = Read(() => probe?.AvailableBytes ?? 0L),
      Gen0Collections = GC.CollectionCount(0),
      Gen1Collections = GC.CollectionCount(1),
      Gen2Collections = GC.CollectionCount(2)
      };
    }

  /// <inheritdoc />
  public void Watch(object? target, string? name = null)
    {
    if (target == null || !IsEnabled) return;

    // A watched object is also marked disposed in the census, which is what the "(n disposed)"
    // suffixes count.
    _watcher.Watch(target, name ?? ReflectionExtensions.GetTypeName(target) ?? target.GetType().Name);
    _census.MarkDisposed(target);
    }

  /// <inheritdoc />
  public void TrackInstance(object? instance, MemoryObjectKind kind)
    {
    if (instance == null || !IsEnabled) return;

    _census.Track(instance, ReflectionExtensions.GetTypeName(instance) ?? instance.GetType().Name, kind);
    }

  /// <inheritdoc />
  public void ReportPayload(long bytes)
    {
    if (!IsEnabled) return;

    // Negative sizes count as zero bytes but still count as a request.
    Interlocked.Add(ref _payloadBytes, Math.Max(0, bytes));
    Interlocked.Increment(ref _payloadRequests);
    }

  /// <inheritdoc />
  public void ReportNavigation(MemoryNavigationAction action, string? detail = null)
    {
    if (!IsEnabled) return;

    var title = string.IsNullOrEmpty(detail) ? action.ToString() : $"{action} → {detail}";

    // Fire-and-forget: the report never blocks the navigation that triggered it.
    Task.Run(() => RunReportAsync(title)).Forget();
  }

  /// <inheritdoc />
  public string BuildReport(string? title = null)
    {
    if (!IsEnabled) return string.Empty;

    var snapshot = Capture();
    var delta = MemoryDelta.Between(in _last, in snapshot);
    // Peek, not Sweep: a manual report must not advance the watcher's sweep state that the
    // navigation reports rely on.
    var sweep = _watcher.Peek();
    var census = _census.Snapshot();

    // The run-total payload is drained by the NEXT full report, not by a peek —
    // otherwise ordinary navigation reports would steal the count from the next
    // manual one and the two numbers would disagree about what happened.
    var payload = Volatile.Read(ref _payloadBytes);
    var requests = Volatile.Read(ref _payloadRequests);

    return Format(title, in snapshot, in delta, in sweep, census, payload, requests);
  }

  /// <summary>
  /// Stops tracking and clears the watch list and the census.
  /// </summary>
  public void Dispose()
    {
    // GetAndSet makes Dispose run its clearing once, even if called twice or from two threads.
    if (_isDisposed.GetAndSet()) return;

    _watcher.Clear();
    _census.Clear();
  }

  // ------------------------------------------------------------------ internals

  /// <summary>
  /// The report body. Serialised, off the caller's thread, and guaranteed not to
  /// throw — <c>ReportNavigation</c> is fire-and-forget by design, and a telemetry
  /// fault must never become an unhandled exception in the region that called it.
  /// </summary>
  private async Task RunReportAsync(string? title)
    {
    await _reportGate.WaitAsync().ConfigureAwait(false);

    try
      {
      // A report queued before Dispose may still reach the gate afterwards; this check stops it
      // from reporting on cleared watch and census data.
      if (_isDisposed) return;

      // Collect first, so that whatever still survives here really is resident.
      GcHelper.ForceCollect();

      var snapshot = Capture();
      var delta = MemoryDelta.Between(in _last, in snapshot);
      var sweep = _watcher.Sweep();
      var census = _census.Snapshot();
      // Exchange drains the run totals here, so bytes and requests reported between two navigation
      // reports land in exactly one of them.
      var payload = Interlocked.Exchange(ref _payloadBytes, 0);
      var requests = Interlocked.Exchange(ref _payloadRequests, 0);

      // The baseline moves only after a full report; BuildReport peeks and leaves it alone, so its
      // deltas are measured from the last navigation report.
      _last = snapshot;

      var report = Format(title, in snapshot, in delta, in sweep, census, payload, requests);

      // Routed through tracking as well, so the figures can be read without anyone
      // operating the device.
      TrackerService.Log("{0}", report);
      Tracker.TrackEvent(
        Summarize(title, in snapshot, in delta, in sweep, census),
        eventPriority: TrackEventPriority.None,
        eventStatus: sweep.Suspects.Count > 0 ? TrackEventStatus.Error : TrackEventStatus.Info,
        eventAction: TrackEventAction.Memory);
      }
    catch (Exception ex)
      {
      // A telemetry fault is recorded, never rethrown.
      ex.TrackError("Memory report failed");
      }
    finally
      {
      // Released in finally so a failed report cannot leave the gate held and block every later
      // report.
      _reportGate.Release();
      }
    }

  private INativeMemoryProbe? ResolveProbe()
    {
    // The flag, not a null probe, marks resolution, so a device with no probe registered is looked
    // up once rather than on every capture.
    if (_probeResolved) return _probe;

    // TryGetService, not GetService: on a device where no probe is registered the
    // report must fall back to managed figures instead of failing.
    _probe = DependencyResolver.TryGetService<INativeMemoryProbe>();
    _probeResolved = true;

    return _probe;
  }

  private static long Read(Func<long> read)
    {
    // A figure the platform refused to give us is a missing reading, never a thrown one.
    try
      {
      // Negative readings clamp to zero, the same value a failed or missing probe yields.
      return Math.Max(0, read());
    }
    catch
      {
      return 0;
    }
    }

  private string Format(
    string? title,
    in MemorySnapshot snapshot,
    in MemoryDelta delta,
    in MemoryLeakSweep sweep,
    MemoryCensus census,
    long payloadBytes,
    int payloadRequests)
    {
    var probe = ResolveProbe();
    var platform = probe?.PlatformName ?? "managed only";
    var heading = string.IsNullOrEmpty(title) ? "MEMORY" : "MEMORY — " + title;
    // With no previous snapshot the delta is empty, so the Allocated row shows the run total
    // instead of a change.
    var empty = delta.IsEmpty;

    var lines = new StringBuilder();

    // A leading blank line, so the report block starts on a line of its own after
    // the log prefix.
    lines.AppendLine();

    lines.AppendLine(CultureInfo.InvariantCulture, $"╭─ {heading} ─ {platform} ─ {snapshot.Timestamp:HH:mm:ss.fff}");

    AppendRow(lines, "Managed heap", snapshot.ManagedBytes, delta.ManagedBytes, empty);
    AppendRow(lines, "GC committed", snapshot.CommittedBytes, delta.CommittedBytes, empty);
    AppendRow(lines, "Native heap", snapshot.NativeBytes, delta.NativeBytes, empty);
    AppendRow(lines, "Process total", snapshot.ProcessBytes, delta.ProcessBytes, empty);
    // Headroom is free memory, not usage, so its change is not shown.
    AppendRow(lines, "Headroom", snapshot.AvailableBytes, 0, hideDelta: true);

    lines.AppendLine(CultureInfo.InvariantCulture,
      $"│ {"Allocated",-14} {(empty ? snapshot.AllocatedBytes.ToMemorySize("n/a") : delta.AllocatedBytes.ToMemoryDelta())} since previous report");

    lines.AppendLine(CultureInfo.InvariantCulture,
      $"│ {"Collections",-14} gen0 {snapshot.Gen0Collections.ToCollectionCount(delta.Gen0Collections)}  " +
      $"gen1 {snapshot.Gen1Collections.ToCollectionCount(delta.Gen1Collections)}  " +
      $"gen2 {snapshot.Gen2Collections.ToCollectionCount(delta.Gen2Collections)}");

    if (payloadRequests > 0)
      {
      lines.AppendLine(CultureInfo.InvariantCulture,
        $"│ {"HTTP traffic",-14} {payloadBytes.ToMemorySize("0 B")} over {payloadRequests} request(s)");
      }

    foreach (var kind in census.Kinds)
      {
      lines.AppendLine(CultureInfo.InvariantCulture,
        $"│ {KindLabel(kind.Kind),-14} {kind.Alive,3} alive{DisposedSuffix(kind.DisposedAlive)} · {kind.Allocated,4} allocated");
      }

    if (census.LiveTypes.Count > 0)
      {
      var breakdown = string.Join("  ",
        census.LiveTypes.Take(LiveTypeLimit).Select(static x => $"{x.Name} ×{x.Count}{DisposedSuffix(x.Disposed)}"));
      var more = census.LiveTypes.Count > LiveTypeLimit ? $"  (+{census.LiveTypes.Count - LiveTypeLimit} more)" : string.Empty;

      lines.AppendLine(CultureInfo.InvariantCulture, $"│ {"Live by type",-14} {breakdown}{more}");
      }

    lines.AppendLine(CultureInfo.InvariantCulture,
      $"│ {"Watched",-14} {sweep.Alive} alive · {sweep.Released} released");

    if (sweep.Suspects.Count > 0)
      {
      lines.AppendLine(
        $"│ {"LEAK SUSPECTS",-14} {sweep.Suspects.Count} object(s) disposed but still reachable");

      foreach (var suspect in sweep.Suspects)
        {
        lines.AppendLine(CultureInfo.InvariantCulture,
          $"│    ⚠ {suspect.Name} — survived {suspect.SurvivedSweeps} sweeps, alive {suspect.AliveFor:hh\\:mm\\:ss}");
        }
      }

    lines.AppendLine("╰─");

    return lines.ToString();
  }

  private static void AppendRow(StringBuilder sb, string label, long value, long delta, bool hideDelta)
    => sb.AppendLine(CultureInfo.InvariantCulture,
      $"│ {label,-14} {value.ToMemorySize("n/a"),12}{(hideDelta ? string.Empty : "   " + delta.ToMemoryDelta())}");

  private static string DisposedSuffix(int disposed) => disposed > 0 ? $" ({disposed} disposed)" : string.Empty;

  /// <summary>
  /// The words the report uses, which are NOT the <see cref="MemoryObjectKind"/> member
  /// names, and deliberately so.
  /// </summary>
  private static string KindLabel(MemoryObjectKind kind) => kind switch
    {
    MemoryObjectKind.ViewModel => "ViewModels",
    MemoryObjectKind.Page => "Pages",
    MemoryObjectKind.ShellView => "Shell views",
    _ => kind.ToString()
    };

  /// <summary>
  /// One line for the tracking log, carrying the headline figures and any suspects —
  /// the same information as the console block, just greppable and remote-readable.
  /// </summary>
  private static string Summarize(
    string? title,
    in MemorySnapshot snapshot,
    in MemoryDelta delta,
    in MemoryLeakSweep sweep,
    MemoryCensus census)
    {
    // Alive counts joined in census order, e.g. "3/2/1"; the "vm/page/view" label fits that order
    // only when the census lists kinds that way.
    var live = string.Join("/", census.Kinds.Select(static x => x.Alive));
    var core =
      $"{title}: managed {snapshot.ManagedBytes.ToMemorySize("n/a")} ({delta.ManagedBytes.ToMemoryDelta()})" +
      $", process {snapshot.ProcessBytes.ToMemorySize("n/a")} ({delta.ProcessBytes.ToMemoryDelta()})" +
      $", live vm/page/view {live}";

    return sweep.Suspects.Count > 0
      ? $"{core}, {sweep.Suspects.Count} leak suspect(s): {string.Join(", ", sweep.Suspects.Select(static x => x.Name).Distinct())}"
      : core;
  }
  }
