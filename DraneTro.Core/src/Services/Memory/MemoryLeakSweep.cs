using DraneTro.Lib.Services.Memory;

namespace DraneTro.Core.Services.Memory;

/// <summary>
/// One sweep's outcome: the watches that survived treatment, how many watches are still alive in
/// total, and how many were confirmed released so far.
/// </summary>
internal readonly record struct MemoryLeakSweep(
    IReadOnlyList<MemoryLeakSuspect> Suspects,
    int Alive,
    long Released);
