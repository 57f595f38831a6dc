using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Microsoft.Maui.ApplicationModel;
using DraneTro.Lib.Extensions;

namespace DraneTro.Lib.Helpers;

/// <summary>
/// Marshals work onto a captured action: runs it immediately when already on the main thread,
/// otherwise queues params and schedules a single main-thread drain via
/// <see cref="MainThread.BeginInvokeOnMainThread(Action)"/>.
/// </summary>
/// <typeparam name="TParam">Parameter passed to the captured action.</typeparam>
public class MainThreadDispatcher<TParam>
{
    /// <summary>
    /// The action is called on the main thread only; exceptions from it are caught per call, so one
    /// failing parameter never stops the rest of a drain.
    /// </summary>
    public MainThreadDispatcher(Action<TParam> action, int initialCapacity = 16)
    {
        _action = action;
        _initialCapacity = initialCapacity;

        _locker = new object();
    }

    /// <summary>
    /// Runs <paramref name="param"/> synchronously when on the main thread; otherwise enqueues it for
    /// the next main-thread drain dispatched via MainThread.BeginInvokeOnMainThread.
    /// </summary>
    /// <param name="param">The parameter to forward to the captured action.</param>
    public void InvokeOrDispatch(TParam param)
    {
        // Queued parameters are drained before this one so calls still run in the order they
        // arrived across threads.
        if (MainThread.IsMainThread)
        {
            SafeInvokeQueuedMethods();
            SafeInvoke(param);
            return;
        }

        lock (_locker)
        {
            _queue ??= new List<TParam>(_initialCapacity);
            _queue.Add(param);

            // A drain is already scheduled and will pick up this parameter, so only one
            // BeginInvokeOnMainThread call is pending at a time.
            if (_isQueued)
            {
                return;
            }

            MainThread.BeginInvokeOnMainThread(SafeInvokeQueuedMethods);
            _isQueued = true;
        }
    }

    private void SafeInvokeQueuedMethods()
    {
        List<TParam> toInvoke;

        lock (_locker)
        {
            // A synchronous main-thread call may have drained the queue before the scheduled drain
            // runs; this makes the late drain a no-op.
            if (!_isQueued || _queue == null)
            {
                return;
            }

            // The list is swapped out under the lock and run outside it, so the action can
            // re-enter InvokeOrDispatch without deadlocking and new items go to a fresh list.
            toInvoke = _queue;
            _queue = null;

            _isQueued = false;
        }

        foreach (TParam param in toInvoke)
        {
            SafeInvoke(param);
        }
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private void SafeInvoke(TParam param)
    {
        try
        {
            _action(param);
        }
        catch (Exception ex)
        {
            // Cancellation is treated as an expected outcome and is swallowed without being
            // reported.
            if (ex is not OperationCanceledException)
            {
                ex.TrackError();
            }
        }
    }

    private readonly object _locker;
    private List<TParam> _queue;
    private bool _isQueued;
    private readonly Action<TParam> _action;
    private readonly int _initialCapacity;
}
