using System.Diagnostics.CodeAnalysis;
using System.Timers;
using DraneTro.Lib.Extensions;
using Microsoft.Maui.ApplicationModel;
using Timer = System.Timers.Timer;

namespace DraneTro.Core.Helpers;

/// <summary>
/// Helper para ejecutar una acción con un pequeño retardo y obtener automáticamente
/// una coalescencia. Si la acción se lleva a cabo nuevamente antes de que se de el tiempo de retardo,
/// entonces el tiempo de retardo desde la última vez que se pidió ejecutar la acción se reinicia desde cero,
/// y la acción de ejecuta una vez pasado el nuevo tiempo de retardo. Así no se sobre ejecuta la acción y
/// se obtiene coalescencia natural.
/// </summary>
[ExcludeFromCodeCoverage]
public abstract class DelayedRunner : IDisposable
{
    private Timer? _timer;
    private bool _active;

    /// <summary>
    /// Se ejecuta cuando se completa una secuencia de reinicios. Única persona que
    /// debe ejecutar la acción descendiente.
    /// </summary>
    protected abstract void Run();

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="msDelay">Tiempo de coalescencia en milisegundos.</param>
    /// <param name="invokeOnMainThread">Indica si la acción de coalescencia se ejecuta en el subproceso principal de UI.</param>
    protected DelayedRunner(int msDelay, bool invokeOnMainThread)
    {
        // The delay must be positive. Zero or a negative value throws.
        if (msDelay <= 0)
            throw new ArgumentOutOfRangeException(nameof(msDelay));

        // AutoReset is false, so each Restart fires at most once.
        _timer = new Timer(msDelay)
        {
            AutoReset = false,
            Enabled = false
        };
        _timer.Elapsed += invokeOnMainThread ? TimerOnElapsedOnMainThread : TimerOnElapsed;
    }

    /// <summary>
    /// Restart the execution of the action, but we'll delay
    /// for a little again (again)
    /// </summary>
    public void Restart()
    {
        // Clears the flag before restarting, so an Elapsed already queued from the previous cycle
        // does not run the action early.
        _active = false;

        Timer? timer = _timer;
        if (timer == null) return;

        lock (timer)
        {
            timer.Stop();
            timer.Start();

            _active = true;
        }
    }

    /// <summary>
    /// Stop the timer
    /// </summary>
    public void Cancel()
    {
        _active = false;

        Timer? timer = _timer;
        if (timer == null) return;

        lock (timer)
        {
            timer.Stop();
        }
    }

    private void TimerOnElapsedOnMainThread(object? sender, ElapsedEventArgs e)
    {
        MainThread.BeginInvokeOnMainThread(InvokeRun);
    }

    private void TimerOnElapsed(object? sender, ElapsedEventArgs e)
    {
        InvokeRun();
    }

    private void InvokeRun()
    {
        if (_active)
        {
            // Cleared before Run, so a Restart made inside Run arms a new cycle instead of being
            // lost.
            _active = false; // Lo marco inactivo antes de disparar en caso de que bajo el Run(), se lo active nuevamente

            Run();
        }
    }

    /// <inheritdoc />
    protected virtual void Dispose(bool disposing)
    {
        if (!disposing) return;

        // The timer is cancelled before it is disposed, so a pending Elapsed finds _active false
        // and does nothing.
        Cancel();

        DisposeExtensions.SafeDisposeField(ref _timer);
    }

    /// <inheritdoc />
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}
