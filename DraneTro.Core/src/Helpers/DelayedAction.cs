using System.Diagnostics.CodeAnalysis;
using DraneTro.Lib.Extensions;

namespace DraneTro.Core.Helpers;

/// <summary>
/// Helper para ejecutar una acción con un pequeño retardo y obtener automáticamente
/// una coalescencia. Si la acción se lleva a cabo nuevamente antes de que se de el tiempo de retardo,
/// entonces el tiempo de retardo desde la última vez que se pidió ejecutar la acción se reinicia desde cero,
/// y la acción de ejecuta una vez pasado el nuevo tiempo de retardo. Así no se sobre ejecuta la acción y
/// se obtiene coalescencia natural.
/// </summary>
[ExcludeFromCodeCoverage]
public class DelayedAction : DelayedRunner
{
    private Action? _action;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="action">Acción a ejecutar</param>
    /// <param name="msDelay">Tiempo de coalescencia en milisegundos.</param>
    /// <param name="invokeOnMainThread">Indica si la acción de coalescencia se ejecuta en el subproceso principal de UI.</param>
    public DelayedAction(Action action, int msDelay, bool invokeOnMainThread = false)
        : base(msDelay, invokeOnMainThread)
    {
        _action = action;
    }

    /// <inheritdoc />
    protected override void Run()
    {
        try
        {
            // The null-forgiving operator assumes Run never happens after Dispose. The _active
            // flag cleared by Cancel keeps that true.
            _action!.Invoke();
        }
        catch (OperationCanceledException)
        {
            // Ignore, nothing to do.
        }
        catch (Exception ex)
        {
            // Track and report because it's a bug that we catch most than likely in production
            ex.TrackError();
        }
    }

    /// <inheritdoc />
    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        // Dropping the delegate releases whatever it captured.
        _action = null;
    }
}
