using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace DraneTro.Lib.Extensions;

/// <summary>
/// Each field swap uses Interlocked.Exchange, so when two threads replace the same field at once,
/// each old value is disposed exactly once and none is lost.
/// </summary>
public static class DisposeExtensions
{
    /// <summary>
    /// Replaces the field's disposable value and disposes the previous one.
    /// </summary>
    /// <typeparam name="T">The disposable reference type assigned to <paramref name="field"/>.</typeparam>
    /// <param name="field">The field to replace and clean up.</param>
    /// <param name="newVal">The replacement value stored in <paramref name="field"/>.</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void SetFieldAndDisposeOld<T>(ref T field, T newVal)
        where T : class, IDisposable =>
        Interlocked.Exchange(ref field, newVal)?.Dispose();

    /// <summary>
    /// Replaces the field's async-disposable value and disposes the previous one.
    /// </summary>
    /// <typeparam name="T">The async-disposable reference type assigned to <paramref name="field"/>.</typeparam>
    /// <param name="field">The field to replace and clean up.</param>
    /// <param name="newVal">The replacement value stored in <paramref name="field"/>.</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static ValueTask SetFieldAndDisposeOldAsync<T>(ref T field, T newVal)
        where T : class, IAsyncDisposable => Interlocked.Exchange(ref field, newVal)?.DisposeAsync() ?? ValueTask.CompletedTask;

    /// <summary>
    /// Creates a new disposable instance, assigns it to the field, and disposes the previous value.
    /// </summary>
    /// <typeparam name="T">The disposable type that must support parameterless construction.</typeparam>
    /// <param name="field">The field to replace and clean up.</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void SetNewInstanceAndDisposeOld<T>(ref T field) where T : class, IDisposable, new() =>
        SetFieldAndDisposeOld(ref field, Activator.CreateInstance<T>());

    /// <summary>
    /// Cancels and disposes the current <see cref="CancellationTokenSource"/> assigned to the field.
    /// </summary>
    /// <param name="field">The cancellation source field to clear.</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void SafeDisposeField(ref CancellationTokenSource field) =>
        CancelAndDispose(Interlocked.Exchange(ref field, null));

    /// <summary>
    /// Disposes the current disposable assigned to the field.
    /// </summary>
    /// <typeparam name="T">The disposable reference type assigned to <paramref name="field"/>.</typeparam>
    /// <param name="field">The field to clear after disposal.</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void SafeDisposeField<T>(ref T field)
        where T : class, IDisposable =>
        SetFieldAndDisposeOld(ref field, null);

    /// <summary>
    /// Disposes the current async-disposable assigned to the field.
    /// </summary>
    /// <typeparam name="T">The async-disposable reference type assigned to <paramref name="field"/>.</typeparam>
    /// <param name="field">The field to clear after disposal.</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static ValueTask SafeDisposeFieldAsync<T>(ref T field)
        where T : class, IAsyncDisposable => SetFieldAndDisposeOldAsync(ref field, null);

    /// <summary>
    /// Cancels and disposes this cancellation source when present.
    /// </summary>
    /// <param name="cts">The cancellation source to cancel and dispose.</param>
    public static void CancelAndDispose(this CancellationTokenSource cts)
    {
        // Cancel runs before Dispose because a disposed source throws on Cancel; a callback that
        // throws during Cancel skips Dispose.
        cts?.Cancel();
        cts?.Dispose();
    }
}
