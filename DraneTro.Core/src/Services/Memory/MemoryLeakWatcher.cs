using DraneTro.Lib.Services.Memory;

namespace DraneTro.Core.Services.Memory;

/// <summary>
/// Leak finder for screens: a watched object that is still alive after several sweeps
/// is reported as a suspect.
/// </summary>
/// <remarks>
/// A watch live for at least the suspect threshold of sweeps is reported.
/// Each suspect is reported once per sweep while it stays alive.
/// </remarks>
internal sealed class MemoryLeakWatcher
{
    /// <summary>Sweeps a watch must survive before it is a suspect — survives an open/close/validate round.</summary>
    private const int SuspectAfterSweeps = 2;

    /// <summary>Watch cap — a leak watcher must never leak the objects it observes.</summary>
    private const int Capacity = 128;

    private readonly List<Entry> _entries = [];
    private long _released;
    private readonly Lock _sync = new();

    /// <summary>Starts watching a target. The watch holds no strong reference.</summary>
    public void Watch(object target, string name)
    {
        using var scope = _sync.EnterScope();
        // At the cap the oldest watch goes first; it is dropped without counting as released.
        if (_entries.Count >= Capacity)
            _entries.RemoveAt(0);
        _entries.Add(new Entry(target, name));
    }

    /// <summary>Ages all watches and reports the ones that survived treatment.</summary>
    public MemoryLeakSweep Sweep()
    {
        using var scope = _sync.EnterScope();
        for (int i = _entries.Count - 1; i >= 0; i--)
        {
            Entry entry = _entries[i];
            // Dead watches are removed and counted as released; live ones age by one sweep.
            // Reverse order keeps RemoveAt indices valid.
            if (!entry.Reference.IsAlive)
            {
                _entries.RemoveAt(i);
                _released++;
            }
            else
            {
                entry.Sweeps++;
            }
        }

        // Reports after aging, so a watch becomes a suspect on its second sweep alive.
        return Snapshot();
    }

    /// <summary>The current state without aging.</summary>
    public MemoryLeakSweep Peek()
    {
        using var scope = _sync.EnterScope();
        return Snapshot();
    }

    private MemoryLeakSweep Snapshot()
    {
        List<MemoryLeakSuspect>? suspects = null;
        DateTime now = DateTime.Now;
        int alive = 0;

        // Re-checks IsAlive because Peek does not prune; a target collected since the last sweep
        // is skipped but stays until the next Sweep counts it.
        foreach (Entry entry in _entries)
        {
            if (!entry.Reference.IsAlive)
                continue;

            alive++;
            if (entry.Sweeps >= SuspectAfterSweeps)
                (suspects ??= []).Add(new MemoryLeakSuspect(entry.Name, entry.Sweeps, now - entry.WatchedAt));
        }

        return new MemoryLeakSweep(suspects ?? [], alive, _released);
    }

    /// <summary>Drops all watches and the released count — a fresh window.</summary>
    public void Clear()
    {
        using var scope = _sync.EnterScope();
        _entries.Clear();
        // Resets the released total with the watches, starting a fresh window.
        _released = 0;
    }

    private sealed class Entry(object target, string name)
    {
        public WeakReference Reference { get; } = new(target);
        public string Name { get; } = name;
        public DateTime WatchedAt { get; } = DateTime.Now;
        public int Sweeps { get; set; }
    }
}
