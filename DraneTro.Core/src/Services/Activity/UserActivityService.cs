using System.Diagnostics.CodeAnalysis;
using DraneTro.Contracts.Identity;
using DraneTro.Core.Services.Auth;
using DraneTro.Core.Services.Profile;
using DraneTro.Lib.Extensions;
using DraneTro.Lib.Services;

namespace DraneTro.Core.Services.Activity;

/// <summary>
/// Tracks the inactivity of the logged in user and decides when the app has to be
/// locked, with the organization's auto lock setting and what the user was doing.
/// Reports come from the UI and the API calls (ActivityHandler), so work still in
/// progress keeps it alive.
/// </summary>
[ExcludeFromCodeCoverage]
[Register(AppMode.Singleton, typeof(IUserActivityService))]
public sealed class UserActivityService : IUserActivityService
{
    private static readonly TimeSpan TickInterval = TimeSpan.FromSeconds(3);

    private readonly IProfileService _profileService;
    private readonly Lock _sync = new();

    /// <summary>
    /// Stored as ticks so it can be read and written atomically through Interlocked without taking
    /// the lock.
    /// </summary>
    private long _lastActivityTicks;
    private int _busyCount;
    private Timer? _timer;
    private bool _autoLockEnabled;
    private int _timeoutSeconds;

    public event Action<InactivityAction>? InactivityElapsed;

    public UserActivityService(IProfileService profileService)
    {
        _profileService = profileService;
        _lastActivityTicks = DateTime.UtcNow.Ticks;
    }

    public void Report()
        => Interlocked.Exchange(ref _lastActivityTicks, DateTime.UtcNow.Ticks);

    public double SecondsSinceActivity
        => (DateTime.UtcNow - new DateTime(Interlocked.Read(ref _lastActivityTicks), DateTimeKind.Utc)).TotalSeconds;

    public bool IsBusy => Volatile.Read(ref _busyCount) > 0;

    public IDisposable BeginBusy()
    {
        Interlocked.Increment(ref _busyCount);
        return new BusyScope(this);
    }

    private void EndBusy()
    {
        // Clamps the count at zero if the decrements ever outnumber the increments. Ending a busy
        // scope also counts as activity.
        if (Interlocked.Decrement(ref _busyCount) < 0) Interlocked.Exchange(ref _busyCount, 0);
        Report();
    }

    // The flag travels through the awaits of the whole chain, so anything
    // awaited inside counts as background and the handler does not count it
    // as user activity
    private static readonly AsyncLocal<bool> BackgroundFlow = new();

    /// <summary>
    /// AsyncLocal flows down the async chain, so the flag is seen only by code started under the
    /// scope.
    /// </summary>
    public bool IsBackgroundWork => BackgroundFlow.Value;

    public IDisposable BeginBackgroundWork()
    {
        var previous = BackgroundFlow.Value;
        BackgroundFlow.Value = true;
        return new BackgroundScope(previous);
    }

    public void Start(bool autoLockEnabled, int timeoutSeconds)
    {
        lock (_sync)
        {
            _autoLockEnabled = autoLockEnabled;
            _timeoutSeconds = timeoutSeconds;

            // A second Start only updates the settings. It does not reset the idle time or restart
            // the timer.
            if (_timer is not null) return;

            Report();
            // The timer fires every 3 seconds, so a lock can come up to about 3 seconds after the
            // timeout.
            _timer = new Timer(_ => Tick(), null, TickInterval, TickInterval);
        }
    }

    public void Stop()
    {
        lock (_sync)
        {
            _timer?.Dispose();
            _timer = null;
        }
    }

    private void Tick()
    {
        // While busy, the work in flight counts as activity
        if (IsBusy)
        {
            Report();
            return;
        }

        var user = _profileService.CurrentUser;
        var action = InactivityPolicy.Resolve(
            loggedIn: _profileService.IsLoggedIn,
            autoLockEnabled: _autoLockEnabled,
            timeoutSeconds: _timeoutSeconds,
            secondsInactive: SecondsSinceActivity,
            hasPin: user?.HasPin ?? false);

        // A non-None action fires once. The timer stays stopped until Start is called again.
        if (action == InactivityAction.None) return;

        // The timer stops before firing and the idle time restarts from now
        Stop();
        Report();
        InactivityElapsed?.Invoke(action);
    }

    public void Dispose() => Stop();

    private sealed class BusyScope(UserActivityService owner) : IDisposable
    {
        private int _disposed;

        public void Dispose()
        {
            // Disposing twice decrements the count only once.
            if (Interlocked.Exchange(ref _disposed, 1) == 0) owner.EndBusy();
        }
    }

    private sealed class BackgroundScope(bool previous) : IDisposable
    {
        private int _disposed;

        public void Dispose()
        {
            // Restores the earlier value, so nested scopes unwind correctly.
            if (Interlocked.Exchange(ref _disposed, 1) == 0) BackgroundFlow.Value = previous;
        }
    }
}
