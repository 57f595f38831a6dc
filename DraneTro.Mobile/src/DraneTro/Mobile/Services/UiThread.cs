using Microsoft.Maui.ApplicationModel;
using DraneTro.Core.Services;

namespace DraneTro.Mobile.Services;

/// <summary>
/// <see cref="IUiThread"/> over the MAUI dispatcher.
/// </summary>
public sealed class UiThread : IUiThread
{
    /// <inheritdoc />
    public bool IsMainThread => MainThread.IsMainThread;

    /// <inheritdoc />
    public void BeginInvoke(Action action) => MainThread.BeginInvokeOnMainThread(action);
}
