using System.Diagnostics.CodeAnalysis;

namespace DraneTro.Core.Helpers;

/// <summary>
/// Helper estático para ejecutar el Garbage Collector de una manera facil
/// </summary>
[ExcludeFromCodeCoverage]
public static class GcHelper
{
    /// <summary>
    /// Calls made within 500 ms of each other coalesce into a single GC.Collect.
    /// </summary>
    private static readonly DelayedAction CollectDelayedAction = new(() => GC.Collect(), 500);

    /// <summary>
    /// Indica al recolector de elementos no utilizados del subproceso que intente recuperar memoria.
    /// </summary>
    public static void Collect() => CollectDelayedAction.Restart();

    /// <summary>
    /// Indica al recolector de elementos no utilizados del subproceso que intente recuperar memoria.
    /// </summary>
    /// <param name="generation">Número de generación más antigua sobre la que se va a realizar la recolección. </param>
    /// <param name="mode">Uno de los valores de enumeración que indica la operación de recolección que debe iniciar.</param>
    public static void Collect(int generation, GCCollectionMode mode) => GC.Collect(generation, mode);

    /// <summary>
    /// Indica al recolector de elementos no utilizados del subproceso que intente recuperar memoria.
    /// </summary>
    public static void ForceCollect()
    {
        // A blocking, compacting full collection, followed by waiting for finalizers. The second
        // pass frees what those finalizers released.
        GC.Collect(GC.MaxGeneration, GCCollectionMode.Forced, true, true);
        GC.WaitForPendingFinalizers();
        GC.Collect(GC.MaxGeneration, GCCollectionMode.Forced, true, true);
        GC.WaitForPendingFinalizers();
    }
}
