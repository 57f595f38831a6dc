using System;
using System.Collections.Generic;

namespace DraneTro.Lib.Services.Memory;

/// <summary>
/// The memory change between two snapshots — what a scenario cost, computed by subtraction.
/// </summary>
public readonly record struct MemoryDelta
{
    /// <summary>
    /// Measured from the first snapshot's timestamp to the second's; a zero duration marks the
    /// empty delta, so two snapshots taken at the same instant also read as empty.
    /// </summary>
    public TimeSpan Duration { get; init; }

    /// <summary>
    /// Each byte field is second minus first, so a negative value means memory was released between
    /// the snapshots, for example 40,000,000 to 32,000,000 gives -8,000,000.
    /// </summary>
    public long ManagedBytes { get; init; }

    public long CommittedBytes { get; init; }

    public long AllocatedBytes { get; init; }

    public long NativeBytes { get; init; }

    public long ProcessBytes { get; init; }

    /// <summary>
    /// Collection counts only grow within a process, so these are the number of collections that
    /// ran during the interval.
    /// </summary>
    public int Gen0Collections { get; init; }

    public int Gen1Collections { get; init; }

    public int Gen2Collections { get; init; }

    /// <summary>True for the default delta returned when either snapshot was empty.</summary>
    public bool IsEmpty => Duration == default;

    /// <summary>
    /// Subtracts <paramref name="from"/> from <paramref name="to"/>. If either is empty the
    /// result is empty.
    /// </summary>
    public static MemoryDelta Between(in MemorySnapshot from, in MemorySnapshot to)
    {
        // An empty snapshot has no baseline, so subtracting would report its full values as a
        // change; returning the default keeps IsEmpty true instead.
        if (from.IsEmpty || to.IsEmpty)
        {
            return default;
        }

        return new MemoryDelta
        {
            Duration = to.Timestamp - from.Timestamp,
            ManagedBytes = to.ManagedBytes - from.ManagedBytes,
            CommittedBytes = to.CommittedBytes - from.CommittedBytes,
            AllocatedBytes = to.AllocatedBytes - from.AllocatedBytes,
            NativeBytes = to.NativeBytes - from.NativeBytes,
            ProcessBytes = to.ProcessBytes - from.ProcessBytes,
            Gen0Collections = to.Gen0Collections - from.Gen0Collections,
            Gen1Collections = to.Gen1Collections - from.Gen1Collections,
            Gen2Collections = to.Gen2Collections - from.Gen2Collections,
        };
    }
}

/// <summary>
/// A census line for one <see cref="MemoryObjectKind"/>: how many are alive, how many of those
/// had already been disposed, and the lifetime allocation total.
/// </summary>
public readonly record struct MemoryKindCount(MemoryObjectKind Kind, int Alive, int DisposedAlive, long Allocated);

/// <summary>
/// One per-<c>Type</c> line of the diagnostic.
/// </summary>
public sealed record MemoryLiveType(string Name, int Count, int Disposed);

/// <summary>
/// The ledger reduced for a report: counts per kind and the per-<c>Type</c> census.
/// </summary>
public sealed record MemoryCensus(
    IReadOnlyList<MemoryKindCount> Kinds,
    IReadOnlyList<MemoryLiveType> LiveTypes);

/// <summary>
/// A tagged object suspected of leaking, with the number of sweeps it survived.
/// </summary>
/// <param name="AliveFor">
/// How long ago it was tagged — a lower bound on its age.
/// </param>
public sealed record MemoryLeakSuspect(string Name, int SurvivedSweeps, TimeSpan AliveFor);
