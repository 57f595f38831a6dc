using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Dispatching;

namespace DraneTro.Lib.Extensions;

// https://learn.microsoft.com/en-us/dotnet/csharp/asynchronous-programming/async-scenarios

[SuppressMessage("Style", "IDE0130:Namespace does not match folder structure")]
public static class TasksExtensions
{
	#region InvokeOnNonUiThread

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static Task InvokeOnNonUiThread(this Action func)
	{
		// Off the main thread the action runs inline, so its exceptions reach the caller
		// synchronously instead of being stored in the returned task.
		if (MainThread.IsMainThread)
		{
			return Task.Run(func);
		}

		// invoke on same thread directly without Task.Factory.StartNew() overhead
		func.Invoke();
		return Task.CompletedTask;
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static Task InvokeOnNonUiThread(this Func<Task> func)
	{
		// Off the main thread, everything up to the first await runs on the caller's thread, and
		// an exception thrown before that first await is raised directly rather than through the
		// returned task.
		if (!MainThread.IsMainThread)
		{
			// invoke on same thread directly without Task.Run() overhead

			// InvokeAsync invokes the function, unwraps the returned Task, and returns a Task representing the full async operation.
			// This is implemented by using Task.Run to invoke the function and then, if the returned task isn't already completed,
			// hooking up a continuation to it to asynchronously unwrap the result task and link its completion to that of
			// the operation it's wrapped in; if the function completes synchronously, the task isn't queued to Task.Run.

			return func.Invoke();
		}

		return Task.Run(func);
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static Task<T> InvokeOnNonUiThread<T>(this Func<T> func)
	{
		// The value is computed inline, so the returned task is already complete.
		if (!MainThread.IsMainThread)
		{
			// invoke on same thread directly without Task.Run() overhead
			return Task.FromResult(func.Invoke());
		}

		return Task.Run(func);
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static Task<T> InvokeOnNonUiThread<T>(this Func<Task<T>> func)
	{
		if (!MainThread.IsMainThread)
		{
			// invoke on same thread directly without Task.Run() overhead
			return func.Invoke();
		}

		return Task.Run(func);
	}

	#endregion InvokeOnNonUiThread

	#region SafeInvokeOnNonUiThread

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static Task SafeInvokeOnNonUiThread(this Action func)
	{
		// The wrapper swallows cancellations and logs other exceptions, so the returned task
		// always completes successfully.
		func = func.WrapActionWithExceptionHandlers();
		if (MainThread.IsMainThread)
		{
			return Task.Run(func);
		}

		// invoke on same thread directly without Task.Factory.StartNew() overhead
		func.Invoke();
		return Task.CompletedTask;
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static Task SafeInvokeOnNonUiThread(this Func<Task> func)
	{
		// This binds to the Func<T> wrapper with T = Task. It catches only exceptions thrown while
		// the task is being created. A fault that occurs later inside the returned task still
		// reaches whoever awaits it.
		var funcToInvoke = func.WrapActionWithExceptionHandlers(Task.CompletedTask);

		if (!MainThread.IsMainThread)
		{
			// invoke on same thread directly without Task.Run() overhead

			// InvokeAsync invokes the function, unwraps the returned Task, and returns a Task representing the full async operation.
			// This is implemented by using Task.Run to invoke the function and then, if the returned task isn't already completed,
			// hooking up a continuation to it to asynchronously unwrap the result task and link its completion to that of
			// the operation it's wrapped in; if the function completes synchronously, the task isn't queued to Task.Run.

			return funcToInvoke.Invoke();
		}

		return Task.Run(funcToInvoke);
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static Task<T> SafeInvokeOnNonUiThread<T>(this Func<T> func, T defaultVal)
	{
		// On an exception, defaultVal becomes the task's result.
		var funcToInvoke = func.WrapActionWithExceptionHandlers(defaultVal);

		if (!MainThread.IsMainThread)
		{
			// invoke on same thread directly without Task.Run() overhead
			return Task.FromResult(funcToInvoke.Invoke());
		}

		return Task.Run(funcToInvoke);
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static Task<T> SafeInvokeOnNonUiThread<T>(this Func<Task<T>> func, T defaultVal)
	{
		// As with the Func<Task> overload, only synchronous throws are replaced by the completed
		// default task. Faults that happen after the first await still propagate.
		var funcToInvoke = func.WrapActionWithExceptionHandlers(Task.FromResult(defaultVal));

		if (!MainThread.IsMainThread)
		{
			// invoke on same thread directly without Task.Run() overhead
			return funcToInvoke.Invoke();
		}

		return Task.Run(funcToInvoke);
	}

	#endregion SafeInvokeOnNonUiThread

	#region Task Error Tracking Extensions

	// don't wait for the task, but track any errors
	public static void Forget(this ValueTask task)
	{
		// With OnlyOnFaulted, canceled or successful tasks get no continuation. The ValueTask is
		// converted once here and must not be awaited again elsewhere.
		task.AsTask().ContinueWith(LogTaskExceptions, TaskContinuationOptions.OnlyOnFaulted);
	}

	// don't wait for the task, but track any errors
	public static void Forget(this Task task)
	{
		task.ContinueWith(LogTaskExceptions, TaskContinuationOptions.OnlyOnFaulted);
	}

	// don't wait for the task & ignore any errors
	public static void ForgetSilently(this Task task)
	{
		// The empty body means faults are never logged.
		task.ContinueWith(static _ =>
		{
		}, TaskContinuationOptions.OnlyOnFaulted);
	}

	public static void LogTaskExceptions(this Task task)
	{
		// Exception is null unless the task faulted, so calling this on a successful task does
		// nothing.
		task.Exception?.LogAggregatedExceptions();
	}

	public static void LogAggregatedExceptions(this AggregateException? aggregatedException)
	{
		if (aggregatedException is null)
		{
			return;
		}
		foreach (var e in aggregatedException.InnerExceptions)
		{
			// Cancellations inside an aggregate are skipped, so only real failures are tracked.
			if (e is OperationCanceledException)
			{
				continue;
			}
			e.TrackError();
		}
	}

	#endregion Task Error Tracking Extensions

	#region RunTaskSafe

	/// <summary>
	/// The method is async void so callers can fire it without awaiting. Every exception is caught
	/// inside, so none escapes to the synchronization context.
	/// </summary>
	public static async void RunTaskSafe(this Func<Task> action, CancellationToken ct = default)
	{
		ArgumentNullException.ThrowIfNull(action);

		try
		{
			// If ct is already canceled, Task.Run never starts the action and the await throws an
			// OperationCanceledException, which is ignored.
			await Task.Run(action, ct);
		}
		catch (OperationCanceledException)
		{
		}
		catch (AggregateException ax)
		{
			// Await unwraps a faulted task to its first inner exception. This branch is therefore
			// reached only when the action itself throws an AggregateException.
			ax.LogAggregatedExceptions();
		}
		catch (Exception e)
		{
			e.TrackError();
		}
	}

	// You can't await on methods from Main Thread, use this extension to handle that.
	public static async Task<T> RunTaskSafe<T>(this Func<Task<T>> action, T defaultVal, CancellationToken ct = default)
	{
		ArgumentNullException.ThrowIfNull(action);

		try
		{
			return await Task.Run(action, ct);
		}
		catch (OperationCanceledException)
		{ }
		catch (AggregateException ax)
		{
			ax.LogAggregatedExceptions();
		}
		catch (Exception e)
		{
			e.TrackError();
		}

		// Reached after a cancellation or a logged error, so the caller gets defaultVal instead of
		// an exception.
		return defaultVal;
	}

	#endregion RunTaskSafe

	#region Dispatcher

	// Execute an action on the main thread: Thread-safe, exception-safe & non-blocking
	public static void BeginSafeInvokeOnMainThread(this Action action)
	{
		ArgumentNullException.ThrowIfNull(action);

		MainThread.BeginInvokeOnMainThread(action.WrapActionWithExceptionHandlers());
	}

	public static void BeginSafeInvokeOnMainThread(this Func<Task> action)
	{
		ArgumentNullException.ThrowIfNull(action);

		// The async lambda becomes an async void Action. The whole body sits inside try, so no
		// exception escapes onto the main thread's context.
		MainThread.BeginInvokeOnMainThread(new Action(async () =>
		{
			try
			{
				await action.Invoke();
			}
			catch (OperationCanceledException)
			{ }
			catch (AggregateException ax)
			{
				ax.LogAggregatedExceptions();
			}
			catch (Exception e)
			{
				e.TrackError();
			}
		}));
	}

	// Execute an action on the main thread: Thread-safe, exception-safe & awaitable
	public static Task SafeInvokeOnMainThread(this Func<Task> action)
	{
		ArgumentNullException.ThrowIfNull(action);

		// MAUI runs the delegate inline when it is already on the main thread and queues it
		// otherwise. The returned task completes once the delegate's own task completes.
		return MainThread.InvokeOnMainThreadAsync(action.WrapActionWithExceptionHandlers(Task.CompletedTask));
	}

	// Execute an action on the main thread: Thread-safe, exception-safe & awaitable
	public static Task SafeInvokeOnMainThread(this Action action)
	{
		ArgumentNullException.ThrowIfNull(action);

		return MainThread.InvokeOnMainThreadAsync(action.WrapActionWithExceptionHandlers());
	}

	public static void SafeDispatchToMainThread(this Action action)
	{
		ArgumentNullException.ThrowIfNull(action);

		// Dispatch only queues the action and does not wait. It throws through
		// GetMainThreadDispatcher when no Application exists.
		GetMainThreadDispatcher().Dispatch(action.WrapActionWithExceptionHandlers());
	}

	public static Task SafeDispatchToMainThread(this Func<Task> action)
	{
		ArgumentNullException.ThrowIfNull(action);

		return GetMainThreadDispatcher().DispatchAsync(action.WrapActionWithExceptionHandlers(Task.CompletedTask));
	}

	public static void SafeDispatchToMainThread(this Action action, uint delayMs)
	{
		ArgumentNullException.ThrowIfNull(action);

		// Because delayMs is a uint it cannot be negative. For example, 1500 schedules the action
		// 1.5 seconds later.
		GetMainThreadDispatcher().DispatchDelayed(TimeSpan.FromMilliseconds(delayMs), action.WrapActionWithExceptionHandlers());
	}

	public static Task WaitForMainThreadAsync()
	{
		var tcs = new TaskCompletionSource<bool>();
		// The task completes only after work already queued on the dispatcher has run. SetResult
		// runs awaiting continuations inline, so they may resume on the main thread.
		GetMainThreadDispatcher().Dispatch(() => tcs.SetResult(true));
		return tcs.Task;
	}

	public static IDispatcher GetMainThreadDispatcher()
	{
		// Throws before Application.Current is set, so callers of the dispatch helpers must run
		// after the app has started.
		return Application.Current?.Dispatcher ?? throw new SystemException("Cannot get a main thread dispatcher");
	}

	#endregion Dispatcher

	#region Action Exception Handler

	public static void SafeInvoke(this Action? action)
	{
		// A null action is a no-op, which suits event-style delegates that have no subscribers.
		action?.WrapActionWithExceptionHandlers().Invoke();
	}

	public static void SafeInvoke<TParam>(this Action<TParam>? action, TParam param)
	{
		action?.WrapActionWithExceptionHandlers().Invoke(param);
	}

	public static void SafeInvoke<TParam1, TParam2>(this Action<TParam1, TParam2>? action, TParam1 param1, TParam2 param2)
	{
		action?.WrapActionWithExceptionHandlers().Invoke(param1, param2);
	}

	/// <summary>
	/// The same policy applies to every wrapper: OperationCanceledException is ignored,
	/// AggregateException is split and each inner exception tracked, and any other exception is
	/// tracked once.
	/// </summary>
	public static Action WrapActionWithExceptionHandlers(this Action action) =>
		() =>
		{
			try
			{
				action();
			}
			catch (OperationCanceledException)
			{ }
			catch (AggregateException ax)
			{
				ax.LogAggregatedExceptions();
			}
			catch (Exception e)
			{
				e.TrackError();
			}
		};

	public static Action<TParam> WrapActionWithExceptionHandlers<TParam>(this Action<TParam> action) =>
		param =>
		{
			try
			{
				action(param);
			}
			catch (OperationCanceledException)
			{ }
			catch (AggregateException ax)
			{
				ax.LogAggregatedExceptions();
			}
			catch (Exception e)
			{
				e.TrackError();
			}
		};

	public static Action<TParam1, TParam2> WrapActionWithExceptionHandlers<TParam1, TParam2>(this Action<TParam1, TParam2> action) =>
		(param1, param2) =>
		{
			try
			{
				action(param1, param2);
			}
			catch (OperationCanceledException)
			{ }
			catch (AggregateException ax)
			{
				ax.LogAggregatedExceptions();
			}
			catch (Exception e)
			{
				e.TrackError();
			}
		};

	/// <summary>
	/// The wrapper returns defaultVal on any caught exception, including a cancellation.
	/// </summary>
	public static Func<T> WrapActionWithExceptionHandlers<T>(this Func<T> action, T defaultVal) =>
		() =>
		{
			try
			{
				return action();
			}
			catch (OperationCanceledException)
			{ }
			catch (AggregateException ax)
			{
				ax.LogAggregatedExceptions();
			}
			catch (Exception e)
			{
				e.TrackError();
			}

			return defaultVal;
		};

	[System.Diagnostics.Conditional("DEBUG")]
	static void LogExceptionAt(Exception e, string action, string member, string file, int line)
	{
	}

	#endregion Action Exception Handler

	/// <summary>
	/// Checks if the current thread is a main thread and breaks execution if true
	/// </summary>
	/// <remarks>
	/// This method is conditionally compiled and only active in debug mode.
	/// It uses the caller's information to provide context in case the thread is found to be a main thread.
	/// </remarks>
	/// <param name="member">The name of the member that called this method. Automatically populated by the compiler.</param>
	/// <param name="file">The file path of the source file that called this method. Automatically populated by the compiler.</param>
	/// <param name="line">The line number in the source file at which this method was called. Automatically populated by the compiler.</param>
	[System.Diagnostics.Conditional("DEBUG")]
	public static void WarnIfOnMainThread([CallerMemberName] string member = null, [CallerFilePath] string file = null, [CallerLineNumber] int line = 0)
	{
		// Because of the Conditional attribute, calls to this method are removed entirely from
		// non-DEBUG builds.
		if (!MainThread.IsMainThread)
		{
			return;
		}

		// Without an attached debugger, a main-thread call passes silently.
		if (System.Diagnostics.Debugger.IsAttached)
		{
			System.Diagnostics.Debugger.Break();
		}
	}

	#region WhenAll

	/// <summary>
	/// The delegates are invoked in order on the caller's thread. If one throws synchronously, the
	/// delegates after it never start. An empty span yields a completed task.
	/// </summary>
	public static Task WhenAll(params ReadOnlySpan<Func<Task>> methods)
	{
		var tasks = new Task[methods.Length];

		for (var i = 0; i < methods.Length; ++i)
		{
			tasks[i] = methods[i].Invoke();
		}

		return Task.WhenAll(tasks);
	}

	public static Task WhenAll(this IEnumerable<Func<Task>> methods)
	{
		// Task.WhenAll enumerates the sequence once, and each delegate is invoked during that
		// enumeration.
		return Task.WhenAll(methods.Select(method => method.Invoke()));
	}

	/// <summary>
	/// Creates a Task that will complete when all of the supplied tasks have completed.
	/// </summary>
	/// <param name="task1">One of the tasks that will be complete when this task completes.</param>
	/// <param name="task2">One of the tasks that will be complete when this task completes.</param>
	public static async Task<(TV1, TV2)> WhenAll<TV1, TV2>(Task<TV1> task1, Task<TV2> task2)
	{
		// The tasks are passed in already started, so this method only waits for them and does not
		// start them.
		ReadOnlySpan<Task> tasks = [task1, task2];

		await Task.WhenAll(tasks);

		// Every task has finished by this point, so Result does not block. If any task faulted or
		// was canceled, the await above has already thrown and this line is not reached.
		return (task1.Result, task2.Result);
	}

	/// <summary>
	/// Creates a Task that will complete when all of the supplied tasks have completed.
	/// </summary>
	/// <param name="task1">One of the tasks that will be complete when this task completes.</param>
	/// <param name="task2">One of the tasks that will be complete when this task completes.</param>
	/// <param name="task3">One of the tasks that will be complete when this task completes.</param>
	public static async Task<(TV1, TV2, TV3)> WhenAll<TV1, TV2, TV3>(Task<TV1> task1, Task<TV2> task2, Task<TV3> task3)
	{
		ReadOnlySpan<Task> tasks = [task1, task2, task3];

		await Task.WhenAll(tasks);

		// Result does not block here because all three tasks have already completed.
		return (task1.Result, task2.Result, task3.Result);
	}

	/// <summary>
	/// Creates a Task that will complete when all of the supplied tasks have completed.
	/// </summary>
	/// <param name="task1">One of the tasks that will be complete when this task completes.</param>
	/// <param name="task2">One of the tasks that will be complete when this task completes.</param>
	/// <param name="task3">One of the tasks that will be complete when this task completes.</param>
	/// <param name="task4">One of the tasks that will be complete when this task completes.</param>
	public static async Task<(TV1, TV2, TV3, TV4)> WhenAll<TV1, TV2, TV3, TV4>(Task<TV1> task1, Task<TV2> task2, Task<TV3> task3, Task<TV4> task4)
	{
		ReadOnlySpan<Task> tasks = [task1, task2, task3, task4];

		await Task.WhenAll(tasks);

		// Result does not block here because all four tasks have already completed.
		return (task1.Result, task2.Result, task3.Result, task4.Result);
	}

	/// <summary>
	/// Creates a Task that will complete when all of the supplied tasks have completed.
	/// </summary>
	/// <param name="task1">One of the tasks that will be complete when this task completes.</param>
	/// <param name="task2">One of the tasks that will be complete when this task completes.</param>
	/// <param name="task3">One of the tasks that will be complete when this task completes.</param>
	/// <param name="task4">One of the tasks that will be complete when this task completes.</param>
	/// <param name="task5">One of the tasks that will be complete when this task completes.</param>
	public static async Task<(TV1, TV2, TV3, TV4, TV5)> WhenAll<TV1, TV2, TV3, TV4, TV5>(Task<TV1> task1, Task<TV2> task2, Task<TV3> task3, Task<TV4> task4, Task<TV5> task5)
	{
		ReadOnlySpan<Task> tasks = [task1, task2, task3, task4, task5];

		await Task.WhenAll(tasks);

		// Result does not block here because all five tasks have already completed.
		return (task1.Result, task2.Result, task3.Result, task4.Result, task5.Result);
	}

	/// <summary>
	/// Creates a Task that will complete when all of the supplied tasks have completed.
	/// </summary>
	/// <param name="task1">One of the tasks that will be complete when this task completes.</param>
	/// <param name="task2">One of the tasks that will be complete when this task completes.</param>
	/// <param name="task3">One of the tasks that will be complete when this task completes.</param>
	/// <param name="task4">One of the tasks that will be complete when this task completes.</param>
	/// <param name="task5">One of the tasks that will be complete when this task completes.</param>
	/// <param name="task6">One of the tasks that will be complete when this task completes.</param>
	public static async Task<(TV1, TV2, TV3, TV4, TV5, TV6)> WhenAll<TV1, TV2, TV3, TV4, TV5, TV6>(Task<TV1> task1, Task<TV2> task2, Task<TV3> task3, Task<TV4> task4, Task<TV5> task5, Task<TV6> task6)
	{
		ReadOnlySpan<Task> tasks = [task1, task2, task3, task4, task5, task6];

		await Task.WhenAll(tasks);

		// Result does not block here because all six tasks have already completed.
		return (task1.Result, task2.Result, task3.Result, task4.Result, task5.Result, task6.Result);
	}

	/// <summary>
	/// Creates a Task that will complete when all of the supplied tasks have completed.
	/// </summary>
	/// <param name="task1">One of the tasks that will be complete when this task completes.</param>
	/// <param name="task2">One of the tasks that will be complete when this task completes.</param>
	/// <param name="task3">One of the tasks that will be complete when this task completes.</param>
	/// <param name="task4">One of the tasks that will be complete when this task completes.</param>
	/// <param name="task5">One of the tasks that will be complete when this task completes.</param>
	/// <param name="task6">One of the tasks that will be complete when this task completes.</param>
	/// <param name="task7">One of the tasks that will be complete when this task completes.</param>
	public static async Task<(TV1, TV2, TV3, TV4, TV5, TV6, TV7)> WhenAll<TV1, TV2, TV3, TV4, TV5, TV6, TV7>(Task<TV1> task1, Task<TV2> task2, Task<TV3> task3, Task<TV4> task4, Task<TV5> task5, Task<TV6> task6, Task<TV7> task7)
	{
		ReadOnlySpan<Task> tasks = [task1, task2, task3, task4, task5, task6, task7];

		await Task.WhenAll(tasks);

		// Result does not block here because all seven tasks have already completed.
		return (task1.Result, task2.Result, task3.Result, task4.Result, task5.Result, task6.Result, task7.Result);
	}

	/// <summary>
	/// Creates a Task that will complete when all of the supplied tasks have completed.
	/// </summary>
	/// <param name="task1">One of the tasks that will be complete when this task completes.</param>
	/// <param name="task2">One of the tasks that will be complete when this task completes.</param>
	/// <param name="task3">One of the tasks that will be complete when this task completes.</param>
	/// <param name="task4">One of the tasks that will be complete when this task completes.</param>
	/// <param name="task5">One of the tasks that will be complete when this task completes.</param>
	/// <param name="task6">One of the tasks that will be complete when this task completes.</param>
	/// <param name="task7">One of the tasks that will be complete when this task completes.</param>
	/// <param name="task8">One of the tasks that will be complete when this task completes.</param>
	public static async Task<(TV1, TV2, TV3, TV4, TV5, TV6, TV7, TV8)> WhenAll<TV1, TV2, TV3, TV4, TV5, TV6, TV7, TV8>(Task<TV1> task1, Task<TV2> task2, Task<TV3> task3, Task<TV4> task4, Task<TV5> task5, Task<TV6> task6, Task<TV7> task7, Task<TV8> task8)
	{
		ReadOnlySpan<Task> tasks = [task1, task2, task3, task4, task5, task6, task7, task8];

		await Task.WhenAll(tasks);

		// Result does not block here because all eight tasks have already completed.
		return (task1.Result, task2.Result, task3.Result, task4.Result, task5.Result, task6.Result, task7.Result, task8.Result);
	}

	#endregion WhenAll
}
