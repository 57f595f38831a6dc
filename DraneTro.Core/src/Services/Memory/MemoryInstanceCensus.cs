using System.Runtime.CompilerServices;
using DraneTro.Lib.Services.Memory;

namespace DraneTro.Core.Services.Memory;

/// <summary>
/// Process-wide instance counting per object kind and type, with object identity
/// instead of a type id.
/// </summary>
/// <remarks>
/// Identity is an object reference — a WeakReference, so the census never keeps an object alive.
/// The per-kind "allocated" totals are monotonic and never decremented — that is the leak
/// signal for parents without a deterministic Dispose.
/// </remarks>
internal sealed class MemoryInstanceCensus
{
    private readonly List<Entry> _entries = [];
    /// <summary>
    /// One slot per enum value, indexed by the cast kind; assumes the members are numbered 0..n-1
    /// without gaps.
    /// </summary>
    private readonly long[] _allocated = new long[Enum.GetValues<MemoryObjectKind>().Length];
    private readonly Lock _sync = new();

    /// <summary>Registers one allocation.</summary>
    public void Track(object instance, string typeName, MemoryObjectKind kind)
    {
        using var scope = _sync.EnterScope();
        // Every call adds a new entry, even for an instance already tracked, so it is counted
        // twice.
        _entries.Add(new Entry(instance, typeName, kind));
        // Only Clear resets this; live counts come from pruned entries, so allocated minus live
        // gives what was collected.
        _allocated[(int)kind]++;
    }

    /// <summary>Marks one instance disposed. Unknown instances are ignored.</summary>
    public void MarkDisposed(object instance)
    {
        using var scope = _sync.EnterScope();
        foreach (Entry entry in _entries)
        {
            // A linear scan over all entries; only the first match is flagged, and a collected
            // target can never match.
            if (ReferenceEquals(entry.Reference.Target, instance))
            {
                entry.Disposed = true;
                break;
            }
        }
    }

    /// <summary>Counts live and disposed instances, prunes dead references, groups live instances by type.</summary>
    public MemoryCensus Snapshot()
    {
        using var scope = _sync.EnterScope();

        int kinds = _allocated.Length;
        int[] live = new int[kinds];
        int[] disposed = new int[kinds];
        Dictionary<string, (int Live, int Disposed)>? types = null;

        // Walks backwards so RemoveAt does not shift entries still to be visited.
        for (int i = _entries.Count - 1; i >= 0; i--)
        {
            Entry entry = _entries[i];
            // IsAlive is checked once; a target collected right after still counts as live in this
            // snapshot.
            if (!entry.Reference.IsAlive)
            {
                // The GC already collected it — settle the account.
                _entries.RemoveAt(i);
                continue;
            }

            live[(int)entry.Kind]++;
            if (entry.Disposed)
                disposed[(int)entry.Kind]++;

            // Allocated lazily, so a census with no live entries returns an empty array instead of
            // a dictionary.
            types ??= new Dictionary<string, (int, int)>();
            var count = types.GetValueOrDefault(entry.TypeName);
            // Disposed yet still live per type is the signal of an object kept reachable after
            // Dispose.
            types[entry.TypeName] = (count.Live + 1, count.Disposed + (entry.Disposed ? 1 : 0));
        }

        List<MemoryKindCount> kindCounts = new(kinds);
        for (int i = 0; i < kinds; i++)
            kindCounts.Add(new MemoryKindCount((MemoryObjectKind)i, live[i], disposed[i], _allocated[i]));

        IReadOnlyList<MemoryLiveType> liveTypes = types == null
            ? Array.Empty<MemoryLiveType>()
            : types.OrderByDescending(x => x.Value.Live).ThenBy(x => x.Key, StringComparer.Ordinal)
                   .Select(x => new MemoryLiveType(x.Key, x.Value.Live, x.Value.Disposed)).ToList();

        return new MemoryCensus(kindCounts, liveTypes);
    }

    /// <summary>Forgets everything — a new measurement window.</summary>
    public void Clear()
    {
        using var scope = _sync.EnterScope();
        _entries.Clear();
        // Resets the monotonic totals too, so allocations before Clear never show up afterwards.
        Array.Clear(_allocated);
    }

    private sealed class Entry(object instance, string typeName, MemoryObjectKind kind)
    {
        public WeakReference Reference { get; } = new(instance);
        public string TypeName { get; } = typeName;
        public MemoryObjectKind Kind { get; } = kind;
        public bool Disposed { get; set; }
    }
}
