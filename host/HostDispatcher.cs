// Stands in for the OS's UI thread: one thread that runs a queue of work, timers that tick on it,
// and a SynchronizationContext so that an await on the UI thread comes back to it. MAUI's own
// MauiApp Build points MainThread at this dispatcher.
using System.Collections.Concurrent;
using Microsoft.Maui.Dispatching;

namespace DraneTro.Host;

public sealed class HostDispatcher : IDispatcher, IDispatcherProvider
{
    private readonly BlockingCollection<Action> _queue = new();
    private readonly Thread _thread;

    public HostDispatcher()
    {
        _thread = new Thread(Run) { IsBackground = true, Name = "UI" };
        _thread.Start();
    }

    private void Run()
    {
        SynchronizationContext.SetSynchronizationContext(new UiContext(this));
        foreach (var action in _queue.GetConsumingEnumerable())
        {
            // A platform would end the app here; the host prints the fault and goes on.
            try { action(); }
            catch (Exception e) { Console.Error.WriteLine($"[ui] {e}"); }
        }
    }

    public bool IsDispatchRequired => Thread.CurrentThread != _thread;

    public bool Dispatch(Action action)
    {
        _queue.Add(action);
        return true;
    }

    public bool DispatchDelayed(TimeSpan delay, Action action)
    {
        Task.Delay(delay).ContinueWith(_ => Dispatch(action));
        return true;
    }

    public IDispatcherTimer CreateTimer() => new UiTimer(this);

    // Like a platform: the UI thread has this dispatcher, other threads have none.
    public IDispatcher? GetForCurrentThread() => IsDispatchRequired ? null : this;

    private sealed class UiContext(HostDispatcher dispatcher) : SynchronizationContext
    {
        public override void Post(SendOrPostCallback callback, object? state) => dispatcher.Dispatch(() => callback(state));

        public override void Send(SendOrPostCallback callback, object? state)
        {
            if (dispatcher.IsDispatchRequired) dispatcher.DispatchAsync(() => callback(state)).Wait();
            else callback(state);
        }

        public override SynchronizationContext CreateCopy() => this;
    }

    private sealed class UiTimer(HostDispatcher dispatcher) : IDispatcherTimer
    {
        private Timer? _timer;

        public TimeSpan Interval { get; set; }
        public bool IsRepeating { get; set; } = true;
        public bool IsRunning => _timer is not null;
        public event EventHandler? Tick;

        public void Start()
        {
            Stop();
            _timer = new Timer(_ => dispatcher.Dispatch(OnTick), null, Interval, IsRepeating ? Interval : Timeout.InfiniteTimeSpan);
        }

        public void Stop()
        {
            _timer?.Dispose();
            _timer = null;
        }

        private void OnTick()
        {
            if (!IsRunning) return;
            if (!IsRepeating) Stop();
            Tick?.Invoke(this, EventArgs.Empty);
        }
    }
}
